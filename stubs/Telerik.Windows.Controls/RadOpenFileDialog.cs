// Stand-in for Telerik's RadOpenFileDialog (commercial, not served): a plain WPF window that lists
// the files of a folder that match the filter and lets the user pick one.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadOpenFileDialog : Window
    {
        private readonly TextBox _folder = new TextBox();
        private readonly ListBox _files = new ListBox();
        private readonly TextBox _fileName = new TextBox();

        public RadOpenFileDialog()
        {
            Width = 640;
            Height = 480;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            _folder.KeyDown += (s, e) => { if (e.Key == System.Windows.Input.Key.Enter) { ListFiles(); } };
            root.Children.Add(_folder);

            _files.SelectionChanged += (s, e) => { if (_files.SelectedItem != null) { _fileName.Text = (string)_files.SelectedItem; } };
            _files.MouseDoubleClick += (s, e) => Accept();
            Grid.SetRow(_files, 1);
            root.Children.Add(_files);

            // row 0: file name and buttons, row 1: free for the caller's own controls
            var operations = new Grid { Name = "PART_OperationsPane" };
            operations.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            operations.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            _fileName.Width = 400;
            buttons.Children.Add(_fileName);
            var ok = new Button { Content = "Open", IsDefault = true, MinWidth = 80 };
            ok.Click += (s, e) => Accept();
            buttons.Children.Add(ok);
            buttons.Children.Add(new Button { Content = "Cancel", IsCancel = true, MinWidth = 80 });
            operations.Children.Add(buttons);
            Grid.SetRow(operations, 2);
            // found by its Name in the visual tree (no name scope exists while this constructor runs)
            root.Children.Add(operations);

            Content = root;
            Loaded += (s, e) => { _folder.Text = InitialDirectory ?? Directory.GetCurrentDirectory(); ListFiles(); };
        }

        /// <summary>
        /// filter as in "Text|*.txt|All|*.*"
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// 1-based index of the pattern of Filter in use
        /// </summary>
        public int FilterIndex { get; set; }

        public string FileName { get; set; }

        public string InitialDirectory { get; set; }

        private void ListFiles()
        {
            _files.Items.Clear();
            if (!Directory.Exists(_folder.Text))
            {
                return;
            }

            string[] parts = (Filter ?? "*.*|*.*").Split('|');
            int index = Math.Max(FilterIndex, 1) * 2 - 1;
            string patterns = index < parts.Length ? parts[index] : "*.*";
            foreach (var file in patterns.Split(';').SelectMany(p => Directory.GetFiles(_folder.Text, p.Trim())).Distinct())
            {
                _files.Items.Add(file);
            }
        }

        private void Accept()
        {
            // a typed name is taken relative to the listed folder
            string file = Path.Combine(_folder.Text, _fileName.Text);
            if (File.Exists(file))
            {
                FileName = file;
                DialogResult = true;
            }
        }
    }
}
