/*
 * A Button that hands chosen keys to a caller's callback at two stages: dialog-key processing and
 * KeyDown. Each stage has its own key array and OnProcessKey delegate, filled by RegisterKeys or
 * RegisterKeys4KeyDown. A key not in the matching array goes on to normal Button handling.
 */
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    public class CustomButton : Button
    {

        OnProcessKey _delegate = null;
        OnProcessKey _delegateOnKeyDown = null;

        Keys[] _keys = null;
        Keys[] _keysOnKeyDown = null;

        public CustomButton()
        {}

        /// <summary>
        /// Replaces any earlier dialog-key registration, while a null delegate or null array leaves
        /// the earlier one in place. The field keeps the caller's array itself, so later edits to
        /// that array change which keys match.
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
        /// keyData includes modifier bits, so matching is exact: a registered Keys.Enter does not
        /// catch Shift+Enter. Each equal entry calls the delegate once, so a key listed twice fires
        /// twice. A true result skips base.ProcessDialogKey, so the key does no focus move.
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
        /// KeyCode carries no modifiers, so a registered Enter also fires for Ctrl+Enter. A matched
        /// key skips base.OnKeyDown, so subscribers to the KeyDown event never see it.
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
