/*
 * A CustomButton that carries an integer index and passes it to a ButtonClicked callback on each
 * click, so several buttons can share one handler that tells them apart by number.
 */
using System;
using System.Windows.Forms;


namespace Braletra.Core.CustomControls
{
    public delegate void ButtonClicked(int index);

    public class CustomIndexedButton : CustomButton
    {
        private int _index;
        private ButtonClicked _btnClicked;

        public CustomIndexedButton(int index, ButtonClicked btnClicked)
        {
            SetIndexAndClickHandler(index, btnClicked);
        }

        /// <summary>
        /// Subscribes btn_Click on every call, so a second call makes each click report twice.
        /// </summary>
        protected void SetIndexAndClickHandler(int index, ButtonClicked btnClicked)
        {
            _index = index;
            _btnClicked = btnClicked;

            this.Click += new System.EventHandler(this.btn_Click);
        }

        public int GetIndex()
        {
            return _index;
        }

        public void SetIndex(int index)
        {
            _index = index;
        }

        private void btn_Click(object sender, EventArgs e)
        {
            if (_btnClicked != null)
            { _btnClicked(_index); }
        }

        /// <summary>
        /// Does not hook Click, so clicks report nothing until SetIndexAndClickHandler is called.
        /// </summary>
        public CustomIndexedButton() { }
    }
}
