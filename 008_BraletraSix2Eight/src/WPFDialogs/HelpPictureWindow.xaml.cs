/*
 * Shows a help picture in a window. SetImage loads an image from a relative URI into the image
 * control and logs a failure instead of letting the exception escape.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Braletra.Six2Eight.WPFDialogs
{
    /// <summary>
    /// Interaktionslogik für HelpPictureWindow.xaml
    /// </summary>
    public partial class HelpPictureWindow : Window
    {
        /// <summary>
        /// constructor
        /// </summary>
        public HelpPictureWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// set the image
        /// </summary>
        /// <param name="imagename"></param>
        public void SetImage(string imagename)
        {
            try
            {
                // The name is treated as a relative URI. If building the URI or the bitmap throws,
                // the name and the exception are logged and the Source assignment is skipped.
                imageCtrl.Source = new BitmapImage(new Uri(imagename, UriKind.Relative));
            }
            catch (Exception e)
            {
                Program.Log.ErrorFormat("Failed to load picture with uri {0}", imagename);
                Program.Log.Error(e);
            }
        }
    }
}
