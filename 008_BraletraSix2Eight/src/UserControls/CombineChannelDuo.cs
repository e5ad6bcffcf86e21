/*
 * Builds a panel that groups channels onto two shared edit controls, a left one and a right one,
 * so that one change reaches every channel checked in that column. The parent TimeDelay supplies
 * the panel size, the display mode, the close callback and, for each channel index, the
 * value-change delegates. Each checkbox is named "l" or "r" plus its zero-based index, and
 * checking or clearing it registers or deregisters those delegates with its column's
 * CombinedChange. In Delay mode a second pair of CombinedChange controls also receives the
 * parent's big-value delegates, and Small and Large labels sit between the columns. Layout is set
 * at construction and refined on the first Paint after construction or LocalizeControls, using
 * measured text widths.
 */
using Braletra.Core.CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Braletra.Six2Eight.UserControls
{
    public class CombineChannelDuo : UserControl
    {
        /// <summary>
        /// Left and right column controls of the first row, created in CreateChildControls and
        /// given the parent's GetChangeValueDelegate for each checked channel.
        /// </summary>
        private CombinedChange _combinedChangeLeftSmall;
        private CombinedChange _combinedChangeRightSmall;
        /// <summary>
        /// Second-row pair, created only when the display mode passed to the constructor is Delay;
        /// otherwise they stay null, which is why the checkbox handlers test them before use.
        /// </summary>
        private CombinedChange _combinedChangeLeftBig;
        private CombinedChange _combinedChangeRightBig;
        /// <summary>
        /// False until Paint has re-laid out labels and checkboxes from measured text;
        /// LocalizeControls clears it so that new strings are measured again.
        /// </summary>
        private bool _positionCalculated;
        private Label _lblSmall;
        private Label _lblBig;

        /// <summary>
        /// Owning TimeDelay: source of the size, display mode, close callback and per-channel
        /// delegates, and receiver of navigation that leaves the pair of small boxes.
        /// </summary>
        private TimeDelay _ourParent;
        private SingleTimeDelay.DisplayMode _displayMode;
        private IContainer components;
        private Label lblCaption;
        /// <summary>
        /// Set by the parent through SetLastControlActivated and cleared to None on Enter;
        /// GetCalculatedControlPosition turns it into the group box position reported when
        /// navigation leaves the pair.
        /// </summary>
        private ControlPosition _lastControlActivated = ControlPosition.None;
       
        /// <summary>
        /// InitializeComponent must run first because CreateChildControls places the boxes below
        /// lblCaption. The parent's panel size is applied before the children are created, since
        /// every horizontal position is computed from ClientRectangle.Width.
        /// </summary>
        public CombineChannelDuo(TimeDelay ourParent, SingleTimeDelay.DisplayMode mode)
        {
            this._ourParent = ourParent;
            this._displayMode = mode;
            InitializeComponent();

            this.Size = ourParent.GetPanel3ClientSize();

            CreateChildControls();
        }

        public void SetLastControlActivated(ControlPosition lastControl)
        {
            _lastControlActivated = lastControl;
        }

        /// <summary>
        /// Reapplies localized strings and recenters controls by looking up the checkboxes by name,
        /// so it relies on the constructor having built them. Clearing _positionCalculated at the
        /// end makes the next Paint measure the new texts.
        /// </summary>
        public void LocalizeControls()
        {
            string chanelDescription = "";
            string captionText = "";
            int top = 0;

            chanelDescription = Braletra.Six2Eight.Localization.Resources.ChannelGroupDescription;
            // The caption follows the parent's display mode, as in CreateChildControls.
            SingleTimeDelay.DisplayMode mode = this._ourParent != null ? this._ourParent.GetDisplayMode() : SingleTimeDelay.DisplayMode.Delay;
            // Modes other than Delay, Level and Phase leave the caption empty.
            if (mode == SingleTimeDelay.DisplayMode.Delay)
                captionText = Braletra.Six2Eight.Localization.Resources.GroupDelayCaption;
            else if (mode == SingleTimeDelay.DisplayMode.Level || mode == SingleTimeDelay.DisplayMode.Phase)
                captionText = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString(mode == SingleTimeDelay.DisplayMode.Level ? "ChannelGroupLevelDescription" : "ChannelGroupPhaseDescription");
            lblCaption.Text = captionText;

            // Button captions are the GroupButton format filled with 1 and 2, one per column.
            _combinedChangeLeftSmall.SetButtonText(  String.Format(Braletra.Six2Eight.Localization.Resources.GroupButton,1));
            _combinedChangeRightSmall.SetButtonText(  String.Format(Braletra.Six2Eight.Localization.Resources.GroupButton,2));
            // Gives three equal gaps around two boxes of equal width. With a 288-pixel width and
            // 100-pixel boxes, left is (288-200)/3 = 29 and the right box starts at 58+100 = 158,
            // leaving 29 pixels at each side and between the boxes.
            int left = (this.ClientRectangle.Width - (2 * _combinedChangeLeftSmall.Width)) / 3;
            _combinedChangeLeftSmall.Left = left;
            _combinedChangeRightSmall.Left = (2 * left) + _combinedChangeLeftSmall.Width;

            // Runs to 12, the largest channel count; in 8-channel modes the names l8 to l11 do not
            // exist, so Controls returns null and the null check skips them.
            for (int i = 0; i < 12; i++)
            {
                CheckBox cbLeft = (CheckBox)this.Controls["l" + i.ToString()];
                if (cbLeft != null)
                {
                    cbLeft.Text = String.Format(chanelDescription, i + 1);

                    if (top == 0)
                    {
                        top = this.ClientRectangle.Width - ((2 * cbLeft.Width) + 30);
                        top /= 2;
                    }

                    left = (this.ClientRectangle.Width - (2 * cbLeft.Width)) / 3;
                    // Centers the checkbox under its column box, then shifts it 21 pixels right;
                    // Paint later replaces this with a position based on measured text.
                    cbLeft.Left = 21 + _combinedChangeLeftSmall.Left + (_combinedChangeLeftSmall.Width - cbLeft.Width) / 2;

                    CheckBox cbRight = (CheckBox)this.Controls["r" + i.ToString()];
                    cbRight.Text = String.Format(chanelDescription, i + 1);
                    cbRight.Left = 21 + _combinedChangeRightSmall.Left + (_combinedChangeRightSmall.Width - cbRight.Width) / 2;
                }
            }
            this._positionCalculated = false;
        }

        private void CreateChildControls()
        {
            string chanelDescription = "";
            string captionText = "";
            int toOffset = 30;
            int top = 0;

            chanelDescription = Braletra.Six2Eight.Localization.Resources.ChannelGroupDescription;
            // The caption uses the parent's current mode and falls back to Delay without a parent,
            // whereas which boxes are built depends on _displayMode from the constructor.
            SingleTimeDelay.DisplayMode mode = SingleTimeDelay.DisplayMode.Delay;
            if (this._ourParent != null)
            {
                mode = this._ourParent.GetDisplayMode();
            }

            // Modes other than these three leave the caption empty.
            switch (mode)
            {
                case SingleTimeDelay.DisplayMode.Delay:
                    captionText = Braletra.Six2Eight.Localization.Resources.GroupDelayCaption;
                    break;
                case SingleTimeDelay.DisplayMode.Level:
                    captionText = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("ChannelGroupLevelDescription");
                    break;
                case SingleTimeDelay.DisplayMode.Phase:
                    captionText = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("ChannelGroupPhaseDescription");
                    break;
            }
            SetCaptionText(captionText);


            
            if (this._ourParent != null)
            {
                // Each box reports navigation to this control's OnMove2NextArea and closing to the
                // parent's CloseThisControl, and is given its own ControlPosition; OnMove2NextArea
                // switches on GroupSmallBox1 and GroupSmallBox2.
                this._combinedChangeLeftSmall = new CombinedChange(new OnMove2NextArea(this.OnMove2NextArea), new CloseDialogMessage(this._ourParent.CloseThisControl), ControlPosition.GroupSmallBox1);
                this._combinedChangeRightSmall = new CombinedChange(new OnMove2NextArea(OnMove2NextArea), new CloseDialogMessage(this._ourParent.CloseThisControl), ControlPosition.GroupSmallBox2);
                this._combinedChangeLeftSmall.HideButton();
                this._combinedChangeRightSmall.HideButton();

                if (this._displayMode == SingleTimeDelay.DisplayMode.Delay)
                {
                    this._combinedChangeLeftBig = new CombinedChange(new OnMove2NextArea(OnMove2NextArea), new CloseDialogMessage(this._ourParent.CloseThisControl), ControlPosition.GroupBigBox1);
                    this._combinedChangeRightBig = new CombinedChange(new OnMove2NextArea(OnMove2NextArea), new CloseDialogMessage(this._ourParent.CloseThisControl), ControlPosition.GroupBigBox2);
                    this._combinedChangeLeftBig.HideButton();
                    this._combinedChangeRightBig.HideButton();
                }
            }
            
            int left = (this.ClientRectangle.Width - (2 * this._combinedChangeLeftSmall.Width)) / 3;
            // The first row sits 5 pixels below the caption; from here top tracks the next free
            // row, 5 pixels below each row placed.
            this._combinedChangeLeftSmall.Top = lblCaption.Top + lblCaption.Height + 5;
            this._combinedChangeRightSmall.Top = this._combinedChangeLeftSmall.Top;
            this._combinedChangeLeftSmall.Left = left;
            this._combinedChangeRightSmall.Left = (2 * left) + _combinedChangeLeftSmall.Width;
            top = this._combinedChangeRightSmall.Top + 5 + this._combinedChangeRightSmall.Height;
#pragma warning disable CA1806 // Do not ignore method results
            this.Controls.Add(this._combinedChangeLeftSmall);
            this.Controls.Add(this._combinedChangeRightSmall);
#pragma warning restore CA1806 // Do not ignore method results

            // The big row uses the same left positions as the small row, and top then moves below
            // it, so the checkboxes start under the big row.
            if (this._displayMode == SingleTimeDelay.DisplayMode.Delay)
            {
                this._combinedChangeLeftBig.Top = top;
                this._combinedChangeRightBig.Top = top;
                this._combinedChangeLeftBig.Left = left;
                this._combinedChangeRightBig.Left = (2 * left) + _combinedChangeLeftBig.Width;
                top = this._combinedChangeRightBig.Top + 5 + this._combinedChangeRightBig.Height;
#pragma warning disable CA1806 // Do not ignore method results
                this.Controls.Add(this._combinedChangeLeftBig);
                this.Controls.Add(this._combinedChangeRightBig);
#pragma warning restore CA1806 // Do not ignore method results

                // Plain "Small" and bold "Large" labels are created here but positioned in Paint,
                // centered in the gap between the two columns.
                this._lblSmall = new Label();
                this._lblSmall.Text = "Small";
                this._lblSmall.AutoSize = true;
#pragma warning disable CA1806 // Do not ignore method results
                this.Controls.Add(this._lblSmall);
#pragma warning restore CA1806 // Do not ignore method results

                this._lblBig = new Label();
                this._lblBig.Text = "Large";
                this._lblBig.AutoSize = true;
#pragma warning disable CA1303 // Do not pass literals as localized parameters
                // A bold copy of the label's own font, applied only to the Large label.
                Font lblFont = new Font(_lblBig.Font, FontStyle.Bold);
#pragma warning restore CA1303 // Do not pass literals as localized parameters
                this._lblBig.Font = lblFont;
#pragma warning disable CA1806 // Do not ignore method results
                this.Controls.Add(this._lblBig);
#pragma warning restore CA1806 // Do not ignore method results
            }

            // channelCount checkboxes are built per column, and rows past channelActiveCount are
            // created but disabled. For example, a T102000Duo in InDelay mode gets 12 rows with
            // indices 6 to 11 disabled, since i+1 > 6.
            int channelCount = this.GetChannelCount();
            int channelActiveCount = GetChannelActiveCount();

            for (int i = 0; i < channelCount; i++)
            {
#pragma warning disable CA2000 // Dispose objects before losing scope
                CheckBox cbLeft = new CheckBox();
#pragma warning restore CA2000 // Dispose objects before losing scope
                cbLeft.Text = String.Format(chanelDescription, i + 1);

                if (top == 0)
                {
                    top = this.ClientRectangle.Width - ((2 * cbLeft.Width) + toOffset);
                    top /= 2;
                }

                left = (this.ClientRectangle.Width - (2 * cbLeft.Width)) / 3;
                cbLeft.Left = 21 + this._combinedChangeLeftSmall.Left + (this._combinedChangeLeftSmall.Width - cbLeft.Width) / 2;
                // The name carries the zero-based channel index: the CheckedChanged handlers parse
                // it back, and LocalizeControls and Paint look checkboxes up by it.
                cbLeft.Name = "l" + i.ToString();
                // Rows are 30 pixels apart starting at top; with top = 200, index 3 sits at 290.
                cbLeft.Top = top + (i * toOffset);
                cbLeft.CheckedChanged +=  new EventHandler(this.checkBoxLeft_CheckedChanged);
                cbLeft.Anchor = AnchorStyles.Left;
                if (this._ourParent != null)
                {
                    cbLeft.AutoSize = true;
                }
#pragma warning disable CA1806 // Do not ignore method results
                this.Controls.Add(cbLeft);
#pragma warning restore CA1806 // Do not ignore method results

#pragma warning disable CA2000 // Dispose objects before losing scope
                CheckBox cbRight = new CheckBox();
#pragma warning restore CA2000 // Dispose objects before losing scope
                cbRight.Text = String.Format(chanelDescription, i + 1);
                cbRight.Left = 21 + this._combinedChangeRightSmall.Left + (this._combinedChangeRightSmall.Width - cbRight.Width) / 2;
                cbRight.Name = "r" + i.ToString();
                cbRight.Top = top + (i * toOffset);
                cbRight.CheckedChanged += new EventHandler(checkBoxRight_CheckedChanged);

#pragma warning disable CA1806 // Do not ignore method results
                this.Controls.Add(cbRight);
#pragma warning restore CA1806 // Do not ignore method results

                if (i + 1 > channelActiveCount)
                {
                    cbLeft.Enabled = false;
                    cbRight.Enabled = false;
                }

            }
        }

        /// <summary>
        /// Active channels: 12 for the three listed running modes, reduced to 6 when the display
        /// mode is InDelay, and 8 for every other running mode.
        /// </summary>
        private int GetChannelActiveCount()
        {
            int count;
            var mode = Program.GetRunningMode();
            if( mode == RunningMode.T102000Duo || mode == RunningMode.T103000 || mode == RunningMode.T104000 )
            {
                if (_displayMode == SingleTimeDelay.DisplayMode.InDelay)
                {
                    count = 6;
                }
                else
                {
                    count = 12;
                }
            }
            else
                count = 8;

            return count;
        }

        /// <summary>
        /// Rows built per column: 12 for the same three running modes and 8 otherwise, so it is
        /// never below GetChannelActiveCount.
        /// </summary>
        private int GetChannelCount()
        {
            int count;
            var mode = Program.GetRunningMode();
            if (mode == RunningMode.T102000Duo || mode == RunningMode.T103000 || mode == RunningMode.T104000)
            {
                count = 12;
            }
            else
                count = 8;

            return count;
        }

        /// <summary>
        /// Stretches the caption across the full width near the top and anchors both sides so it
        /// resizes with the control; the centered text alignment set in InitializeComponent keeps
        /// the text in the middle.
        /// </summary>
        private void SetCaptionText(string captionText)
        {
            lblCaption.Text = captionText;
            lblCaption.Top = 5;
            lblCaption.Left = 0;
            lblCaption.Width = this.ClientRectangle.Width;
            lblCaption.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Handles only the two small boxes. Forward from the left box moves to the right box, and
        /// Backward from the right box returns to the left one. Backward from the left box or
        /// Forward from the right box leaves the pair and passes GetCalculatedControlPosition to
        /// the parent. Any other currentPosition, such as the big boxes, does nothing here.
        /// </summary>
        private void OnMove2NextArea(Direction dir, uint currentIndex, ControlPosition currentPosition)
        {
            switch (currentPosition)
            {
                case ControlPosition.GroupSmallBox1:
                    if (dir == Direction.Forward)
                    {
                        this._combinedChangeRightSmall.Activate();
                    }
                    else
                    {
                        this._ourParent.OnMove2NextArea(dir, currentIndex, GetCalculatedControlPosition());
                    }
                    break;
                case ControlPosition.GroupSmallBox2:
                    if (dir == Direction.Forward)
                    {
                        this._ourParent.OnMove2NextArea(dir, currentIndex, GetCalculatedControlPosition());
                    }
                    else
                    {
                        this._combinedChangeLeftSmall.Activate();
                    }
                    break;
            }    
        }

        /// <summary>
        /// Any position not listed, including None after Enter, maps to GroupSmallBox1.
        /// </summary>
        private ControlPosition GetCalculatedControlPosition()
        {
            // Positions ending in 2 map to the small row and those ending in 9 to the big row; for
            // example, Mute2 gives GroupSmallBox2 and Mute9 gives GroupBigBox1.
            switch (this._lastControlActivated)
            {
                case ControlPosition.From2:
                case ControlPosition.Repeat2:
                    return ControlPosition.GroupSmallBox1;
                case ControlPosition.To2:
                case ControlPosition.Mute2:
                    return ControlPosition.GroupSmallBox2;
                case ControlPosition.From9:
                case ControlPosition.Mute9:
                    return ControlPosition.GroupBigBox1;
                case ControlPosition.To9:
                case ControlPosition.Repeat9:
                    return ControlPosition.GroupBigBox2;

            }

            return ControlPosition.GroupSmallBox1;
        }

        /// <summary>
        /// Checking l5 registers the parent's delegates for index 5 with the left column's boxes,
        /// so a change made there reaches that channel; unchecking deregisters the same delegates.
        /// The big box is touched only when it exists, which is in Delay mode.
        /// </summary>
        private void checkBoxLeft_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // Strips the l prefix to recover the index, so l10 gives 10.
            int i = int.Parse(cb.Name.Replace("l", ""));

            if (cb.Checked)
            {
                this._combinedChangeLeftSmall.RegisterDelegates(this._ourParent.GetChangeValueDelegate(i));


                if (this._combinedChangeLeftBig != null)
                {
                    this._combinedChangeLeftBig.RegisterDelegates(this._ourParent.GetChangeBigValueDelegate(i));
                }
            }
            else
            {
                this._combinedChangeLeftSmall.DeregisterDelegates(this._ourParent.GetChangeValueDelegate(i));

                if (this._combinedChangeLeftBig != null)
                {
                    this._combinedChangeLeftBig.DeregisterDelegates(this._ourParent.GetChangeBigValueDelegate(i));
                }
            }
        }

        /// <summary>
        /// Mirrors the left handler for the right column, using the r prefix and the right-hand
        /// boxes.
        /// </summary>
        private void checkBoxRight_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            int i = int.Parse(cb.Name.Replace("r", ""));

            if (cb.Checked)
            {
                this._combinedChangeRightSmall.RegisterDelegates( this._ourParent.GetChangeValueDelegate(i));

                if (this._combinedChangeRightBig != null)
                {
                    this._combinedChangeRightBig.RegisterDelegates(this._ourParent.GetChangeBigValueDelegate(i));
                }
            }
            else
            {
                this._combinedChangeRightSmall.DeregisterDelegates(this._ourParent.GetChangeValueDelegate(i));

                if (this._combinedChangeRightBig != null)
                {
                    this._combinedChangeRightBig.DeregisterDelegates(this._ourParent.GetChangeBigValueDelegate(i));
                }
            }
        }

        /// <summary>
        /// Entering the control forgets the last activated position, so leaving the pair afterwards
        /// reports GroupSmallBox1 unless SetLastControlActivated is called again.
        /// </summary>
        private void CombineChannelDuo_Enter(object sender, EventArgs e)
        {
            this._lastControlActivated = ControlPosition.None;
        }

        /// <summary>
        /// Re-lays out controls here because a Graphics object is needed to measure strings; the
        /// flag limits this to one pass until LocalizeControls clears it.
        /// </summary>
        private void CombineChannelDuo_Paint(object sender, PaintEventArgs e)
        {
            
            if (this._positionCalculated == false)
            {
                this._positionCalculated = true;
                int left = 0;
                int right = 0;

                if ( _displayMode == SingleTimeDelay.DisplayMode.Delay)
                {
                    if (_lblSmall != null && _lblBig != null)
                    {
                        //we check the size of the big labels calculate the center and can adjust hte left of the two
                        //custom controls in the middle
                        int gapStart = this._combinedChangeLeftSmall.Left + this._combinedChangeLeftSmall.Width;
                        // Each label is centered horizontally in the gap between the small boxes
                        // and vertically on its row. With gapStart 129, the right box at 158 and a
                        // 24-pixel text, Left is 129 + (29-24)/2 = 131.
                        SizeF sf = e.Graphics.MeasureString(_lblSmall.Text, _lblSmall.Font);
                        _lblSmall.Left = 
                            gapStart + (int)((this._combinedChangeRightSmall.Left - gapStart) - sf.Width) /2;
                        _lblSmall.Top = this._combinedChangeLeftSmall.Top + (int)(this._combinedChangeLeftSmall.Height - sf.Height) / 2;

                        sf = e.Graphics.MeasureString(_lblBig.Text, _lblBig.Font);
                        _lblBig.Left= 
                            gapStart + (int)((this._combinedChangeRightSmall.Left - gapStart) - sf.Width) /2;
                        _lblBig.Top = this._combinedChangeLeftBig.Top + (int)(this._combinedChangeLeftBig.Height - sf.Height) / 2;
                    } 
                }
                // Recomputes the equal-gap column positions from the current client width before
                // the checkboxes are aligned to them.
                int px = (this.ClientRectangle.Width - (2 * this._combinedChangeLeftSmall.Width)) / 3;
                this._combinedChangeLeftSmall.Left = px;
                this._combinedChangeRightSmall.Left = (2 * px) + _combinedChangeLeftSmall.Width;

                // The width of the first row's text plus 10 pixels is centered under its box. For
                // a box at 29 that is 100 wide and a 50-pixel text, left is 29 - (60-100)/2 = 49;
                // that edge is then applied to every row of the column.
                CheckBox ucl = (CheckBox)this.Controls["l" + (0).ToString()];
                SizeF sf2 = e.Graphics.MeasureString(ucl.Text, ucl.Font);
                left = this._combinedChangeLeftSmall.Left - ((int)sf2.Width + 10 - this._combinedChangeLeftSmall.Width) / 2;

                CheckBox ucr = (CheckBox)this.Controls["r" + (0).ToString()];
                sf2 = e.Graphics.MeasureString(ucr.Text, ucr.Font);
                right = this._combinedChangeRightSmall.Left - ((int)sf2.Width + 10 - this._combinedChangeRightSmall.Width) / 2;

                // Loops to the maximum of 12 rows, skipping names that do not exist in 8-channel
                // modes, as in LocalizeControls.
                for (int i = 0; i < 12; i++)
                {
                    CheckBox cbLeft = (CheckBox)this.Controls["l" + i.ToString()];
                    if (cbLeft != null)
                    {
                        cbLeft.Left = left;
                        CheckBox cbRight = (CheckBox)this.Controls["r" + i.ToString()];
                        cbRight.Left = right;
                    }
                }
            }
        }    

        /// <summary>
        /// Disposes the component container; child controls in Controls are disposed by the base
        /// Control.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates lblCaption with a bold font and centered text, sets the design size, and wires
        /// the Paint and Enter handlers; SetCaptionText later overwrites the caption's position and
        /// width.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(288, 20);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "label1";
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CombineChannelDuo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblCaption);
            this.Name = "CombineChannelDuo";
            this.Size = new System.Drawing.Size(288, 467);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CombineChannelDuo_Paint);
            this.Enter += new System.EventHandler(this.CombineChannelDuo_Enter);
            this.ResumeLayout(false);
        }
    }
}
