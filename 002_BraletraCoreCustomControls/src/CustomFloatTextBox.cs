/*
 * A TextBox that filters typed characters down to numeric input and also sends registered keys to
 * callbacks. OnKeyDown classes each keystroke into nonNumberEnteredOnFC. OnKeyPress for the same
 * keystroke reads that flag, may clear it for a minus sign or the culture's currency decimal
 * separator, and then drops the character if the flag is still set. The flag is the only state the
 * two handlers share, so the filter depends on KeyDown running before KeyPress. Dialog-key and
 * KeyDown callbacks are registered separately, and each has its own array.
 */
using System.Globalization;
using System.Windows.Forms;


namespace Braletra.Core.CustomControls
{
    public class CustomFloatTextBox : TextBox
    {
        OnProcessKey _delegateOnProcessKey = null;
        OnProcessKey _delegateOnKeyDown = null;
        bool nonNumberEnteredOnFC = false;
        /// <summary>
        /// Subclasses set this. When true, the decimal separator is refused and only digits,
        /// Backspace and minus remain.
        /// </summary>
        protected bool allowNumericOnly = false;

        Keys[] _keysOnProcessKey = null;
        Keys[] _keysOnKeyDown = null;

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

        protected override void OnKeyDown(KeyEventArgs e)
        {

            // Reset on every keystroke so that a refused key does not block the next one.
            nonNumberEnteredOnFC = false;
            // Main-row or number-pad digits, Backspace and numpad Subtract pass. Every other key
            // code is flagged, including OemMinus and the period key, which OnKeyPress can let
            // back in.
            if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                    if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Subtract)
                    {
                        nonNumberEnteredOnFC = true;
                    }
            // An equality test, not a bit test: Shift held alone flags any key, so Shift+2 on the
            // main row is refused.
            if (ModifierKeys == Keys.Shift)
                nonNumberEnteredOnFC = true;

            
            bool bHandled = false;

            if (_keysOnKeyDown != null)
            {
                foreach (var key in _keysOnKeyDown)
                {
                    if (e.KeyCode == key)
                    {
                        if (_delegateOnKeyDown != null)
                        {
                            _delegateOnKeyDown(this, e.KeyCode);
                            bHandled = true;
                        }
                    }
                }
            }

            // Registered keys skip the base handler but have already set the filter flag above.
            if (bHandled == false)
            {
                base.OnKeyDown(e); // call baseclass to process unhandled keys
            }
            else
            {
                e.Handled = true; // handled keys should stop bubbling
            }
          
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {

            NumberFormatInfo cultInfo = CultureInfo.CurrentCulture.NumberFormat;
            
            // Example: under a culture whose currency separator is ".", the period key is flagged
            // in OnKeyDown, then its "." character matches here and is accepted.
            if (!allowNumericOnly)
            {
                if (cultInfo.CurrencyDecimalSeparator == e.KeyChar.ToString())
                    nonNumberEnteredOnFC = false;
            }

            // Minus is accepted whichever key produced it.
            if (e.KeyChar == '-')
                nonNumberEnteredOnFC = false;

            // Marking the event handled before base.OnKeyPress keeps the character out of the
            // text.
            if (nonNumberEnteredOnFC)
                e.Handled = true;

            base.OnKeyPress(e);
        }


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
    }
}
