using System.Reflection;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The gain bar of an EQ band (part 005), built by a designer as in the band dialog.
    /// </summary>
    public class UserControlsBaseTests
    {
        [Fact]
        public void DesignerBuiltGainBarMovesOnTabAndStepsDownWhenAttenuationOnly()
        {
            using (var bar = new SingleEQ())
            {
                var scrollBar = (CustomVScrollBar)typeof(SingleEQ).GetField("scrollBar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);

                // an area delegate set later takes Tab and Shift+Tab from the bar
                Direction moved = Direction.None;
                bar.SetNextAreaDelegate((dir, index, pos) => moved = dir);
                MethodInfo processDialogKey = typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.True((bool)processDialogKey.Invoke(scrollBar, new object[] { Keys.Shift | Keys.Tab }));
                Assert.Equal(Direction.Back, moved);

                // a bar for attenuation only starts at 0 dB and steps down by 1 dB
                bar.EnableNegativeOnly();
                bar.ChangeValue(ValueSet.Down);
                var data = new DataSingleEQ();
                bar.GetData(ref data);
                Assert.Equal(-1f, data.fGain);
            }
        }
    }
}
