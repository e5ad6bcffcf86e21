/*
 * A VScrollBar that sends chosen keys to a caller's callback during dialog-key processing and at
 * KeyDown. Each stage keeps its own key array and OnProcessKey delegate, and keys not listed get
 * normal scroll bar handling.
 */
using System.Windows.Forms;


namespace Braletra.Core.CustomControls
{
    public class CustomVScrollBar : VScrollBar
    {
        OnProcessKey _delegate = null;
        OnProcessKey _delegateOnKeyDown = null;

        Keys[] _keys = null;
        Keys[] _keysOnKeyDown = null;

        /// <summary>
        /// Ignored when either argument is null. Otherwise it replaces the earlier dialog-key
        /// registration with the caller's own array object.
        /// </summary>
        public void RegisterKeys(OnProcessKey myDelegate, Keys[] keys)
        {
            if (myDelegate != null && keys != null)
            {
                int size = keys.Length;

                _keys = new Keys[size];
                _keys = keys;
                _delegate = myDelegate;
            }
        }

        public void RegisterKeys4KeyDown(OnProcessKey myDelegate, Keys[] keys)
        {
            if (myDelegate != null && keys != null)
            {
                int size = keys.Length;

                _keysOnKeyDown = new Keys[size];
                _keysOnKeyDown = keys;
                _delegateOnKeyDown = myDelegate;
            }
        }

        /// <summary>
        /// Exact comparison, so Ctrl+Up does not match a registered Up. Duplicates in the array
        /// call the delegate once each.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool bHandled = false;

            if (_keys != null)
            {
                foreach (var key in _keys)
                {
                    if (keyData == key)
                    {
                        if (_delegate != null)
                        {
                            _delegate(this, keyData);
                            bHandled = true;
                        }
                    }
                }
            }

            return bHandled || base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// KeyCode drops modifiers, so any combination with a listed key matches. Matched keys
        /// never reach base.OnKeyDown.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs keyEvent)
        {
            bool bHandled = false;

            if (_keysOnKeyDown != null)
            {
                foreach (var key in _keysOnKeyDown)
                {
                    if (keyEvent.KeyCode == key)
                    {
                        if (_delegateOnKeyDown != null)
                        {
                            _delegateOnKeyDown(this, keyEvent.KeyCode);
                            bHandled = true;
                        }
                    }
                }
            }

            if (bHandled == false)
            {
                base.OnKeyDown(keyEvent); // call baseclass to process unhandled keys
            }
            else
            {
                keyEvent.Handled = true; // handled keys should stop bubbling
            }
        }
    }
}
