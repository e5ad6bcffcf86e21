/*
 * Wraps a numeric text box with a percent label and reports checked values through a callback that
 * also receives the x and y given at construction. Input is committed when Enter is pressed or
 * when focus leaves. A value outside the min–max range (0 to 100 by default) shows an error and
 * keeps focus in the box. Only a value that differs from the last accepted one is reported, and
 * SetValue changes the shown value without calling the callback.
 */
using System;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Resources = Braletra.Six2Eight.Localization.Resources;

namespace Braletra.Six2Eight.UserControls
{
    public partial class NumBoxWithLabel : UserControl
    {
        public delegate void ValueChangedOnNumBox(int x, int y, int newValue);
        private int x_position = 0;
        private int y_position = 0;
        /// <summary>
        /// Stays null when the first constructor is used, so committed values are then only kept
        /// and never reported.
        /// </summary>
        private ValueChangedOnNumBox _dataChanged;
        private int _currentValue = 0;
        private int _minValue;
        private int _maxValue;
        private DateTime _lastLeave;

        public NumBoxWithLabel(int minValue = 0, int maxValue = 100)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            InitializeComponent();
        }

        public NumBoxWithLabel(int x, int y, ValueChangedOnNumBox valueChanged, int minValue = 0, int maxValue = 100)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            x_position = x;
            y_position = y;
            _dataChanged = valueChanged;
            InitializeComponent();
        }

        private void customNumericTextBox1_Leave(object sender, EventArgs e)
        {
            // A Leave that comes within 5 ms of the last handled one is skipped. _lastLeave starts
            // at DateTime.MinValue, so the first Leave is always handled.
            var timeSpan = DateTime.Now - _lastLeave;
            if (timeSpan.TotalMilliseconds > 5.0)
            {
                HandleInput();
                _lastLeave = DateTime.Now;
            }
        }

        private void HandleInput()
        {
            int val = 0;
            // When parsing fails, TryParse leaves val at 0, so text such as "abc" is shown as "0"
            // and checked as 0.
            if (!Int32.TryParse(customNumericTextBox1.Text, out val))
            {
                customNumericTextBox1.Text = "0";
            }

            if (!ValidateValue(val))
            {
                Program._mainForm.BringToFront();
                MessageBox.Show(this, string.Format(Resources.ResourceManager.GetString("ValidProcentage"), _minValue, _maxValue), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                customNumericTextBox1.Focus();
                customNumericTextBox1.SelectAll();
                return;
            }

            if (val != _currentValue)
            {
                _currentValue = val;
                _dataChanged?.Invoke(x_position, y_position, val);
            }
        }

        private bool ValidateValue(int value)
        {
            if (value < _minValue || value > _maxValue)
            {
                return false;
            }

            return true;
        }

        public void SetValue(int value)
        {
            if (!ValidateValue(value))
            {
                throw new InvalidOperationException(string.Format(Resources.ResourceManager.GetString("ValidProcentage"), _minValue, _maxValue));
            }

            // This also updates _currentValue, so a later commit of the same number is not
            // reported as a change.
            _currentValue = value;
            customNumericTextBox1.Text = value.ToString();
        }

        public void EnableNumBox(bool enabled)
        {
            customNumericTextBox1.Enabled = enabled;
        }

        public int GetValue()
        {
            int val = 0;
            // Text that cannot be parsed counts as 0 and is then range-checked like any other
            // value.
            Int32.TryParse(customNumericTextBox1.Text, out val);

            if (!ValidateValue(val))
            {
                throw new InvalidOperationException(string.Format(Resources.ResourceManager.GetString("ValidProcentage"), _minValue, _maxValue));
            }
            return val;
        }

        private void customNumericTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                HandleInput();
            }
        }
    }
}
