/*
 * Provides the code-behind for a preset copy selection control. It takes its data object from the
 * DataContext once at construction. Clicking the help image opens a modal picture window owned by
 * the hosting window.
 */
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.WPFDialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace Braletra.Six2Eight.WPFUserControls
{
    /// <summary>
    /// Interaction logic for CopyPresetSelection.xaml
    /// </summary>
    public partial class CopyPresetSelection : UserControl
    {
        public PresetCopySelection PresetSectionData { get; set; }

        public CopyPresetSelection()
        {
            InitializeComponent();
            // DataContext is read only here, so a later DataContext change does not update
            // PresetSectionData. A context of another type makes the cast throw.
            this.PresetSectionData = (PresetCopySelection)this.DataContext;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HelpPictureWindow helpPictureWindow = new HelpPictureWindow();
            // The cast and Handle need the control to be displayed inside a window. Setting the
            // Win32 owner keeps the help dialog tied to that window.
            HwndSource source = (HwndSource)PresentationSource.FromVisual(this);
            new WindowInteropHelper(helpPictureWindow).Owner = source.Handle;
            helpPictureWindow.SetImage("/Rensazo;component/Resources/selective_copy.png");
            helpPictureWindow.ShowDialog();
        }
    }
}
