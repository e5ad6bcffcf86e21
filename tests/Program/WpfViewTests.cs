using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The WPF views of the preset selection (J19, J20) and of the device information (J23) do
    /// not run under Mono, so their markup is read: each binding names a public property of the
    /// view's DataContext, and what the user chooses or the device reports is bound.
    /// </summary>
    [Collection("Program")]
    public class WpfViewTests
    {
        private static readonly Regex BindingPattern = new Regex(@"^\{Binding\s+(?:Path=)?([\w.\[\]]+)(.*)\}$");

        /// <summary>
        /// The binding paths of a view of 008's WPFUserControls with their modes ("" for the
        /// default); each must resolve on the DataContext type, and each caption must have a
        /// neutral and a German text.
        /// </summary>
        private static Dictionary<string, string> BoundPaths(string view, Type dataContext, [CallerFilePath] string here = "")
        {
            XDocument xaml = XDocument.Load(Path.Combine(Path.GetDirectoryName(here), "../../008_BraletraSix2Eight/src/WPFUserControls", view + ".xaml"));
            Assert.Contains(xaml.Descendants(), e => e.Name.LocalName == dataContext.Name && e.Parent.Name.LocalName.EndsWith(".DataContext"));
            var paths = new Dictionary<string, string>();
            foreach (string value in xaml.Descendants().SelectMany(e => e.Attributes()).Select(a => a.Value))
            {
                Match binding = BindingPattern.Match(value);
                if (binding.Success)
                {
                    string path = binding.Groups[1].Value;
                    Type type = dataContext;
                    foreach (string part in path.Split('.'))
                    {
                        PropertyInfo property = type.GetProperty(Regex.Replace(part, @"\[\d+\]$", ""), BindingFlags.Public | BindingFlags.Instance);
                        Assert.True(property != null, view + ": " + path + " is no property of " + dataContext.Name);
                        type = property.PropertyType;
                    }
                    Match mode = Regex.Match(binding.Groups[2].Value, @"Mode=(\w+)");
                    paths[path] = mode.Success ? mode.Groups[1].Value : "";
                }
                foreach (Match caption in Regex.Matches(value, @"x:Static loc:Resources\.(\w+)"))
                    foreach (CultureInfo culture in new[] { CultureInfo.InvariantCulture, new CultureInfo("de") })
                        Assert.True(Resources.ResourceManager.GetResourceSet(culture, true, false).GetString(caption.Groups[1].Value) != null,
                            view + ": no " + culture.Name + " text for " + caption.Value);
            }
            return paths;
        }

        [Fact]
        public void TheViewsBindWhatTheUserChoosesAndTheDeviceReports()
        {
            // each part of a preset copy or load, and the view's own Ok/Cancel
            Dictionary<string, string> selection = BoundPaths("CopyPresetSelection", typeof(PresetCopySelection));
            foreach (string part in new[] { "Out", "MainEQ", "InputDelay", "InputEQ", "MixerSettings", "GlobalMixerIndependantSettings" })
                Assert.True(selection.ContainsKey(part) && selection[part] == "TwoWay", part + " is not chosen in the view");
            Assert.All(new[] { "ShowButtons", "OKClick", "CancelClick" }, path => Assert.Contains(path, selection.Keys));

            // each value that the info and VU-meter replies fill, and the switch of the meter session
            Dictionary<string, string> info = BoundPaths("DeviceInformation", typeof(DeviceInformationData));
            Braletra.Six2Eight.Program.InitLogging();
            var data = new DeviceInformationData();
            var filled = new HashSet<string>();
            data.PropertyChanged += (sender, e) => filled.Add(e.PropertyName);
            data.DeviceInformation.PropertyChanged += (sender, e) => filled.Add("DeviceInformation." + e.PropertyName);
            data.InChannels.CollectionChanged += (sender, e) => filled.Add("InChannels[" + e.NewStartingIndex + "]");
            data.OutChannels.CollectionChanged += (sender, e) => filled.Add("OutChannels[" + e.NewStartingIndex + "]");
            data.SetRawInfoData(new byte[20]);
            data.SetRawVUMeterData(Enumerable.Repeat((byte)100, 22).ToArray());
            Assert.Contains("DeviceInformation.CanBusVolume", filled);
            Assert.Contains("OutChannels[11]", filled);
            Assert.All(filled, path => Assert.True(info.ContainsKey(path), path + " is not shown"));
            Assert.Equal("TwoWay", info["VUMeterActivation"]);
        }
    }
}
