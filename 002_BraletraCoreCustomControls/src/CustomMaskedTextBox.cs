/*
 * A MaskedTextBox, visible only inside this assembly, that sends chosen keys to a caller's
 * callback during dialog-key processing and at KeyDown. Each stage has its own registered array
 * and OnProcessKey delegate, and keys not listed get normal MaskedTextBox handling.
 */
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    class CustomMaskedTextBox : MaskedTextBox
    {
        OnProcessKey _delegateOnProcessKey = null;
        OnProcessKey _delegateOnKeyDown = null;


        Keys[] _keysOnProcessKey = null;
        Keys[] _keysOnKeyDown = null;

        /// <summary>
        /// A null delegate or array keeps the current registration. Otherwise the caller's array
        /// object itself is stored, so the caller can change the matched keys later by editing it.
        /// </summary>
        public void RegisterKeys(OnProcessKey myDelegate, Keys[] keys)
        {
            if (myDelegate != null && keys != null)
            {
                int size = keys.Length;

                _keysOnProcessKey = new Keys[size];
                _keysOnProcessKey = keys;
                _delegateOnProcessKey = myDelegate;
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
        /// Matches the full keyData, modifiers included, and calls the delegate once per equal
        /// entry. Returning true keeps the base class from using the key for dialog navigation.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool bHandled = false;

            if (_keysOnProcessKey != null)
            {
                foreach (var key in _keysOnProcessKey)
                {
                    if (keyData == key)
                    {
                        if (_delegateOnProcessKey != null)
                        {
                            _delegateOnProcessKey(this, keyData);
                            bHandled = true;
                        }
                    }
                }
            }

            return bHandled || base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Compares KeyCode without modifiers. When matched, the base handler and KeyDown
        /// subscribers are skipped, and Handled is set.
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
