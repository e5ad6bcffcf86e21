/*
 * Extends the Telerik open-file dialog and keeps two user settings in a current-user registry
 * subkey: the last folder used and a flag for showing extended copy information. On construction
 * the stored folder becomes the initial directory. On load the stored flag is read and a checkbox
 * bound to it is added to the dialog's operations pane. On unload the flag and the chosen file's
 * folder are written back. Every registry access looks up the subkey path from a resource string
 * under the "en" culture, so all four helpers use the same key whatever the interface language.
 */
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.Localization;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Braletra.Six2Eight.WPFUserControls
{
    /// <summary>
    /// Interaktionslogik für BraletraOpenFileDialog.xaml
    /// </summary>
    public partial class BraletraOpenFileDialog : Telerik.Windows.Controls.RadOpenFileDialog, INotifyPropertyChanged
    {
        #region Private members

        /// <summary>
        /// Stays false until RestorePreselectedUserInformation runs during load, which sets it to
        /// the stored value or to true.
        /// </summary>
        private bool _showExtendedCopyInformation;

        #endregion Private members

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setter below raises the
        /// change under "ShowExtendedCopyInformation", the path the checkbox binding watches.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged

        /// <summary>
        /// flag to define if extended copy information is shown
        /// </summary>
        public bool ShowExtendedCopyInformation
        {
            get { return _showExtendedCopyInformation; }
            set
            {
                // The notification is raised on every assignment, even when the value is
                // unchanged. That is how the value restored during load reaches the checkbox.
                _showExtendedCopyInformation = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public BraletraOpenFileDialog()
        {
            // init layout
            InitializeComponent();

            // restore directory selection
            RestorePathSettings();
        }

        /// <summary>
        /// add the checkbox for the extended copy information
        /// </summary>
        private void AddShowExtendedCopyInformationCheckBox()
        {
            // Looks for a Grid named PART_OperationsPane in the dialog's template. If no such grid
            // exists, no checkbox is added, but the flag is still restored here and saved on
            // unload.
            Grid grid = UIHelper.FindChild<Grid>(this, "PART_OperationsPane");
            // Restoring before the binding is created means the checkbox starts out showing the
            // stored value.
            RestorePreselectedUserInformation();

            if (grid != null)
            {
                // The two-way binding with a PropertyChanged trigger writes the flag back as soon
                // as the box is toggled. The flag is persisted later, on unload.
                Binding binding = new Binding();
                binding.Source = this;
                binding.Path =  new PropertyPath(nameof(ShowExtendedCopyInformation));
                binding.Mode = BindingMode.TwoWay;
                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                CheckBox checkbox = new CheckBox();
                // The checkbox label uses the current UI culture, unlike the registry path, which
                // is fixed to "en".
                checkbox.Content = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("ShowExtendedCopyInformation");
                checkbox.HorizontalAlignment = HorizontalAlignment.Left;
                checkbox.VerticalAlignment = VerticalAlignment.Center;
                checkbox.DataContext = this;

                // Places the checkbox in row 1 of the operations pane grid.
                Grid.SetRow(checkbox, 1);

                grid.Children.Add(checkbox);
                checkbox.SetBinding(CheckBox.IsCheckedProperty, binding);
            }
        }

        /// <summary>
        /// save the current cd and selected path
        /// </summary>
        private void SavePathSettings()
        {
            var currentUser = Registry.CurrentUser;
            string currentUserPath = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("RegistryCurrentUserPath", new System.Globalization.CultureInfo("en"));
            // Opens the subkey writable. The result is null when the subkey does not exist yet.
            currentUser = currentUser.OpenSubKey(currentUserPath, true);

            //If key not exist then create
            if (currentUser == null)
            {
                Program.Log.Info($"Looks like first start of the app, no registry keys found...");

                currentUser = Registry.CurrentUser;
                // The key returned by CreateSubKey is not kept, so the new subkey is opened again
                // for writing on the next line.
                currentUser.CreateSubKey(currentUserPath);
                currentUser = currentUser.OpenSubKey(currentUserPath, true);
            }

            // The folder is saved only when a file was chosen. For example, "C:\data\a.txt" stores
            // "C:\data", which RestorePathSettings later uses as InitialDirectory.
            if (!String.IsNullOrEmpty(FileName))
            {
                //save lastused folder path
                string lastFolderName = System.IO.Path.GetDirectoryName(FileName);
                currentUser.SetValue("FolderSelection", lastFolderName, RegistryValueKind.String);
            }

            currentUser.Close();
        }

        /// <summary>
        /// restore the user settings from the registry
        /// </summary>
        private void RestorePathSettings()
        {
            var currentUser = Registry.CurrentUser;
            // Opened read-only, since this helper only reads.
            currentUser = currentUser.OpenSubKey(Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("RegistryCurrentUserPath", new System.Globalization.CultureInfo("en")));

            //If key not exist then nothing to restore
            if (currentUser == null)
            {
                Program.Log.Info($"Looks like first start of the app, no registry keys found for device type...");
                return;
            }

            //restore folder selection
            object lastFolderSelection = currentUser.GetValue("FolderSelection");
            if (lastFolderSelection != null)
            {
                // The stored value is cast to string, matching the String kind SavePathSettings
                // writes.
                InitialDirectory = (string)lastFolderSelection;
            }
            currentUser.Close();
        }

        /// <summary>
        /// restore current information which contraints we use
        /// </summary>
        private void RestorePreselectedUserInformation()
        {
            var currentUser = Registry.CurrentUser;
            currentUser = currentUser.OpenSubKey(Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("RegistryCurrentUserPath", new System.Globalization.CultureInfo("en")));

            //If key not exist then nothing to restore
            if (currentUser == null)
            {
                Program.Log.Info($"Looks like first start of the app, no registry keys found for copy extended information activation...");
                return;
            }

            //restore extended copy information flag
            object showExtendedCopyInformation = currentUser.GetValue("ShowExtendedCopyInformation");
            // The key is closed before the property is set, because the value has already been
            // read.
            currentUser.Close();
            if (showExtendedCopyInformation == null)
            {
                // default is true
                ShowExtendedCopyInformation = true;
                return;
            }
            // set
            ShowExtendedCopyInformation = Convert.ToBoolean((int)showExtendedCopyInformation); ;
        }

        /// <summary>
        /// save current information which contraints we use
        /// </summary>
        private void SavePreselectedUserInformation()
        {
            var currentUser = Registry.CurrentUser;
            string currentUserPath = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("RegistryCurrentUserPath", new System.Globalization.CultureInfo("en"));
            currentUser = currentUser.OpenSubKey(currentUserPath, true);

            //If key not exist then create
            if (currentUser == null)
            {
                Program.Log.Info($"Looks like first start of the app, no registry keys found...");

                currentUser = Registry.CurrentUser;
                currentUser.CreateSubKey(currentUserPath);
                currentUser = currentUser.OpenSubKey(currentUserPath, true);
            }
            // A DWORD write turns the bool into 1 or 0, the form RestorePreselectedUserInformation
            // reads back through its int cast.
            currentUser.SetValue("ShowExtendedCopyInformation", ShowExtendedCopyInformation, RegistryValueKind.DWord);
            currentUser.Close();
        }

        /// <summary>
        /// radopenfiledialog is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadOpenFileDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the dialog's template is in place, so the operations pane part can be
            // found.
            AddShowExtendedCopyInformationCheckBox();
        }

        /// <summary>
        /// Is called if the openfiledialog is unloaded/closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadOpenFileDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            // Each save opens, and if needed creates, the subkey on its own, so their order does
            // not matter to either one.
            SavePreselectedUserInformation();
            SavePathSettings();
        }
    }
}
