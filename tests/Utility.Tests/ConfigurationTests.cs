/*
 * Tests the configuration library. It covers the INI profile and its static section helpers, the
 * compressed typed Settings store, and the XML-backed Serialize and CustomSerialize settings with
 * their first-run defaults. It also covers property-grid descriptors with Chinese and English
 * names, the Configurator copies between objects, controls and settings, the type converters and
 * editors, and change reporting. MachineSettings, StationSettings and Wiring are sample types
 * whose defaults and attributes the tests read back. TempFile gives each call a fresh directory,
 * so tests never share files. Only the tests that show a form or dialog use Ui.Run's STA thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tests;
using Utility.Configuration;
using Utility.Files;
using Xunit;

namespace Utility.Tests
{
    /// <summary>
    /// The path constructor binds the file that the argument-free Load&lt;T&gt;() and Save() use.
    /// The empty constructor is used with ReadFrom and Load(path), which take the file as an
    /// argument. The defaults are what a first run writes out, for example Port 502.
    /// </summary>
    public class MachineSettings : Serialize
    {
        public MachineSettings() { }
        public MachineSettings(string path) : base(path) { }
        public int Port { get; set; } = 502;
        public string Host { get; set; } = "localhost";
        public double Gain { get; set; } = 1.5;
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// CustomAttibute supplies a Chinese and an English display name, description and category, and
    /// UserDisplayName supplies a Chinese and an English name. The test switches between them with
    /// PropertyStub.IsEN.
    /// </summary>
    public class StationSettings : CustomSerialize
    {
        public StationSettings() { }
        public StationSettings(string path) : base(path) { }
        [CustomAttibute("速度", "电机速度", "运动", "Speed", "Motor speed", "Motion")]
        public int Speed { get; set; } = 100;
        [UserDisplayName("名称", "Name")]
        public string Title { get; set; } = "A";
    }

    /// <summary>
    /// A plain class with no base, used to test Configurator reflection. Only Gain carries a
    /// Description attribute, so GetProperties&lt;DescriptionAttribute&gt; returns Gain alone.
    /// </summary>
    public class Wiring
    {
        public int Port { get; set; }
        public string Host { get; set; }
        public bool Enabled { get; set; }
        [Description("增益")]
        public double Gain { get; set; }
    }

    public class ConfigurationTests
    {
        /// <summary>
        /// Each call makes a new directory named from a hyphen-free GUID and returns a path inside
        /// it. The directory is created but the file is not.
        /// </summary>
        static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "utility-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// The values go to the [Base] section, as the final line check shows. Setting Count a
        /// second time replaces its line rather than adding another.
        /// </summary>
        [Fact]
        public void ProfileWritesAndReadsBaseSectionValues()
        {
            Profile p = new Profile();
            p.Load(TempFile("app.ini"));
            Assert.True(p.SetStringValue("Name", "Ab~c"));
            Assert.True(p.SetIntValue("Count", 42));
            Assert.True(p.SetDoubleValue("Rate", 1.5));
            Assert.True(p.SetBoolValue("On", true));
            Assert.True(p.SetIntValue("Count", 43));

            Profile q = new Profile();
            q.Load(p.FileName);
            Assert.Equal("Ab~c", q.GetStringValue("Name"));
            Assert.Equal(43, q.GetIntValue("Count"));
            Assert.Equal(1.5, q.GetDoubleValue("Rate"));
            Assert.True(q.GetBoolValue("On"));
            Assert.Equal(0, q.GetIntValue("Missing"));
            // The "~" in the stored value is written to the file as "#" and read back as "~". The
            // bool is written in lower case, and a missing int key reads as 0.
            Assert.Equal(new[] { "[Base]", "Name=Ab#c", "Count=43", "Rate=1.5", "On=true" }, File.ReadAllLines(p.FileName));

            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE uses a comma as its decimal separator. The stored "1.5" must still read as
                // 1.5, so parsing does not depend on the current culture. The finally block puts
                // the culture back for later code on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                Assert.Equal(1.5, q.GetDoubleValue("Rate"));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            // Saving with null, with the current file and with a new path all succeed, and the
            // copy is expected to match line for line.
            Assert.True(q.Save(null));
            Assert.True(q.Save(q.FileName));
            string copy = TempFile("copy.ini");
            Assert.True(q.Save(copy));
            Assert.Equal(File.ReadAllLines(q.FileName), File.ReadAllLines(copy));
        }

        [Fact]
        public void IniSectionsKeepTheirOwnKeys()
        {
            string file = TempFile("two.ini");
            File.WriteAllLines(file, new[] { "[A]", "k=1", "", "[B]", "k=2" });
            Assert.True(BaseProfile.WriteProfile("A", "j", "3", file));
            // Section "b" matches "[B]" regardless of case. Key "K" replaces "k" and keeps the new
            // casing, while the new key "j" goes at the end of section A, before the blank line.
            Assert.True(BaseProfile.WriteProfile("b", "K", "4", file));
            Assert.Equal(new[] { "[A]", "k=1", "j=3", "", "[B]", "K=4" }, File.ReadAllLines(file));
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // GetProfile returns the number of characters put into the buffer. A missing section
            // yields the default. With a size of 3, only 2 characters of "def" fit, so 2 is
            // returned.
            Assert.Equal(1, BaseProfile.GetProfile("A", "k", "d", sb, 256, file));
            Assert.Equal("1", sb.ToString());
            Assert.Equal(3, BaseProfile.GetProfile("C", "k", "def", sb, 256, file));
            Assert.Equal("def", sb.ToString());
            Assert.Equal(2, BaseProfile.GetProfile("C", "k", "def", sb, 3, file));
        }

        [Fact]
        public void SettingsStoreSavesCompressedAndLoadsTypedValues()
        {
            string file = TempFile("store.ini");
            // Each Settings instance gets a different name, and loads still work, so the name does
            // not have to match the file.
            Settings s = new Settings("store");
            s.SetIntValue("count", 3);
            s.SetStringValue("name", "abc");
            s.SetBoolValue("on", true);
            s.SetDoubleValue("rate", 0.25);
            Assert.True(s.Save(file));
            // Path.ChangeExtension swaps ".ini" for "Cache", so saving is expected to write that
            // companion file as well.
            Assert.True(File.Exists(Path.ChangeExtension(file, "Cache")));

            Settings t = new Settings("other");
            t.Load(file);
            Assert.Equal(3, t.GetIntValue("count"));
            Assert.Equal("abc", t.GetStringValue("name"));
            Assert.True(t.GetBoolValue("on"));
            Assert.Equal(0.25, t.GetDoubleValue("rate"));
            // Missing keys come back as null rather than 0, unlike Profile. GetKeys lists only the
            // keys stored under the given type.
            Assert.Null(t.GetIntValue("missing"));
            Assert.Equal(new[] { "count" }, t.GetKeys(typeof(int)));
            t.RemoveIntValue("count");
            Assert.True(t.Save(file));
            Settings u = new Settings("third");
            u.Load(file);
            Assert.Null(u.GetIntValue("count"));
            Assert.Equal("abc", u.GetStringValue("name"));

            // Overwriting the Cache file with text that is not gzip makes Load return false, so
            // loading depends on that compressed file.
            File.WriteAllText(Path.ChangeExtension(file, "Cache"), "not gzip");
            Assert.False(new Settings("bad").Load(file));
        }

        [Fact]
        public void XmlSettingsFirstRunSavesDefaultsThenReadsChanges()
        {
            // Neither the "x" directory nor "sub" exists yet. A first Load is expected to create
            // them and write the file with the object's current values.
            string file = Path.Combine(TempFile("x"), "sub", "machine.xml");
            MachineSettings first = new MachineSettings(file);
            first.Port = 600;
            MachineSettings loaded = first.Load<MachineSettings>();
            Assert.True(File.Exists(file));
            // The first run saves Port 600, set before Load, and returns it. The original object
            // keeps its own values too.
            Assert.Equal(600, loaded.Port);
            Assert.Equal(600, first.Port);
            Assert.Equal("localhost", first.Host);

            loaded.Host = "plc1";
            Assert.Equal(true, loaded.Save());
            MachineSettings again = new MachineSettings(file).Load<MachineSettings>();
            Assert.Equal("plc1", again.Host);
            Assert.Equal(file, again.FilePath);
            Assert.Equal("plc1", new MachineSettings().ReadFrom<MachineSettings>(file).Host);
            // The directory part of this path is an existing file, so no file can be written
            // there, and Load is expected to return null.
            Assert.Null(new MachineSettings().Load(Path.Combine(file, "nested")));

            string other = Path.Combine(Path.GetDirectoryName(file), "other.xml");
            // A new instance loading a file that does not exist writes and returns its defaults,
            // so Port is 502.
            Assert.Equal(502, new MachineSettings().Load<MachineSettings>(other).Port);
            Assert.True(File.Exists(other));
        }

        [Fact]
        public void CustomSerializeFirstRunAndPropertyGridNames()
        {
            string file = Path.Combine(TempFile("x"), "station.xml");
            StationSettings s = new StationSettings(file) { Speed = 7 };
            StationSettings loaded = s.Load<StationSettings>();
            Assert.Equal(7, loaded.Speed);
            Assert.Equal(7, s.Speed);
            loaded.Title = "B";
            loaded.Save();
            Assert.Equal("B", new StationSettings(file).Load<StationSettings>().Title);
            string other = Path.Combine(Path.GetDirectoryName(file), "other.xml");
            Assert.Equal(100, new StationSettings().Load<StationSettings>(other).Speed);
            Assert.True(File.Exists(other));
            // ReadFrom does not create files, so a path under an existing file gives null.
            Assert.Null(new StationSettings().ReadFrom<StationSettings>(Path.Combine(file, "nested")));

            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(s);
            // The descriptors list only the two declared properties, Speed and Title. The ordering
            // makes the comparison independent of descriptor order.
            Assert.Equal(new[] { "Speed", "Title" }, props.Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n));
            try
            {
                // IsEN is static and read each time a descriptor property is fetched, so one
                // descriptor collection gives Chinese or English text depending on when it is
                // read. The finally block resets it so later tests see the Chinese names.
                PropertyStub.IsEN = false;
                Assert.Equal("速度", props["Speed"].DisplayName);
                Assert.Equal("名称", props["Title"].DisplayName);
                Assert.Equal("运动", props["Speed"].Category);
                PropertyStub.IsEN = true;
                Assert.Equal("Speed", props["Speed"].DisplayName);
                Assert.Equal("Name", props["Title"].DisplayName);
                Assert.Equal("Motor speed", props["Speed"].Description);
            }
            finally { PropertyStub.IsEN = false; }
            // Setting a value through the descriptor writes it to the object, so s.Speed becomes
            // 9.
            props["Speed"].SetValue(s, 9);
            Assert.Equal(9, s.Speed);
        }

        /// <summary>
        /// The collection exposes one property descriptor per element. The display name is the
        /// element's FilePath, and the description starts with "System To Delete". Setting through
        /// a descriptor replaces the element, and getting returns the same instance.
        /// </summary>
        [Fact]
        public void CustomCollectionListsEachElementInAPropertyGrid()
        {
            CustomCollection<DeleteFileArge> list = new CustomCollection<DeleteFileArge>();
            list.Add(new DeleteFileArge { FilePath = "/data/a" });
            list.Add(new DeleteFileArge { FilePath = "/data/b" });
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(list);
            Assert.Equal(2, props.Count);
            Assert.Equal("/data/b", props[1].DisplayName);
            Assert.StartsWith("System To Delete /data/b", props[1].Description);
            props[0].SetValue(list, new DeleteFileArge { FilePath = "/data/c" });
            Assert.Equal("/data/c", list[0].FilePath);
            Assert.Same(list[1], props[1].GetValue(list));
            Assert.Equal("文件路径", TypeDescriptor.GetProperties(list[0])["FilePath"].DisplayName);

            Ui.Run(() =>
            {
                using (Form f = new Form())
                {
                    PropertyGrid grid = new PropertyGrid { SelectedObject = list, Dock = DockStyle.Fill };
                    f.Controls.Add(grid);
                    f.Show();
                    Application.DoEvents();
                    // The selected item may sit deep in the tree, so the loop climbs to the root
                    // before the whole tree is searched for the "/data/b" label.
                    GridItem root = grid.SelectedGridItem;
                    while (root.Parent != null) root = root.Parent;
                    Assert.Contains(AllItems(root), i => i.Label == "/data/b");
                }
            });
        }

        /// <summary>
        /// Yields every grid item depth-first, each parent before its children, by recursing into
        /// GridItems.
        /// </summary>
        static IEnumerable<GridItem> AllItems(GridItem item)
        {
            yield return item;
            foreach (GridItem child in item.GridItems)
                foreach (GridItem g in AllItems(child)) yield return g;
        }

        [Fact]
        public void ConfiguratorCopiesBetweenPropertiesControlsAndSettings()
        {
            Ui.Run(() =>
            {
                using (Form f = new Form())
                {
                    Panel panel = new Panel();
                    // Each control is named with a leading dot and the property name, and three of
                    // them sit inside a panel. The test expects PropertiesToControls to find
                    // controls in nested containers as well.
                    TextBox port = new TextBox { Name = ".Port" };
                    ComboBox host = new ComboBox { Name = ".Host" };
                    CheckBox enabled = new CheckBox { Name = ".Enabled" };
                    TextBox gain = new TextBox { Name = ".Gain" };
                    panel.Controls.AddRange(new Control[] { port, host, enabled });
                    f.Controls.Add(panel);
                    f.Controls.Add(gain);
                    f.Show();

                    Wiring w = new Wiring { Port = 502, Host = "plc", Enabled = true, Gain = 2.5 };
                    Assert.True(Configurator.PropertiesToControls(w, f));
                    Assert.Equal("502", port.Text);
                    Assert.Equal("plc", host.Text);
                    Assert.True(enabled.Checked);

                    port.Text = "503";
                    // "x" cannot be parsed as a double, so ControlsToProperties returns false.
                    // Port and Enabled are still copied, while Gain keeps 2.5.
                    gain.Text = "x";
                    enabled.Checked = false;
                    Assert.False(Configurator.ControlsToProperties(f, w));
                    Assert.Equal(503, w.Port);
                    Assert.False(w.Enabled);
                    Assert.Equal(2.5, w.Gain);
                }
            });

            Settings store = new Settings("wiring");
            Wiring a = new Wiring { Port = 1, Host = "h", Gain = 0.5, Enabled = true };
            // Values are stored under the prefix "W". Reading with the prefix "Other" finds
            // nothing and returns false.
            Assert.True(Configurator.PropertiesToSettings(a, store, "W"));
            Wiring b = new Wiring();
            Assert.True(Configurator.SettingsToProperties(store, b, "W"));
            Assert.Equal(new object[] { 1, "h", 0.5, true }, new object[] { b.Port, b.Host, b.Gain, b.Enabled });
            Assert.False(Configurator.SettingsToProperties(store, b, "Other"));
            Assert.Equal(new[] { "Gain" }, Configurator.GetProperties<DescriptionAttribute>(b).Select(p => p.Name));
        }

        /// <summary>
        /// PropertySorter is expected to list A, which has no order attribute, first, then Z (order
        /// 1) and B (order 2).
        /// </summary>
        public class Ordered
        {
            [Editor.PropertyOrder(2)] public int B { get; set; }
            [Editor.PropertyOrder(1)] public int Z { get; set; }
            public int A { get; set; }
        }

        [Fact]
        public void ConvertersAndEditorsShapePropertyGridValues()
        {
            var endPoint = new TypeConvert.IPEndPointConverter();
            // The endpoint string round-trips unchanged. Port 70000 is above 65535 and throws, and
            // converting something that is not an endpoint gives "?".
            TypeConvert.PGIPEndPoint ep = (TypeConvert.PGIPEndPoint)endPoint.ConvertFrom("192.168.1.5:502");
            Assert.Equal("192.168.1.5:502", endPoint.ConvertTo(ep, typeof(string)));
            Assert.ThrowsAny<Exception>(() => endPoint.ConvertFrom("10.0.0.1:70000"));
            Assert.Equal("?", endPoint.ConvertTo("x", typeof(string)));
            Assert.Equal("10.0.0.1", new TypeConvert.IPConverter().ConvertFrom("10.0.0.1"));
            Assert.ThrowsAny<Exception>(() => new TypeConvert.ZeroTo65535Converter().ConvertFrom("65536"));
            // OneTo256Converter clamps rather than throws: 300 comes back as 255 and -4 as 1. The
            // double variant throws for 256.5.
            Assert.Equal(255, new TypeConvert.OneTo256Converter().ConvertFrom("300"));
            Assert.Equal(1, new TypeConvert.OneTo256Converter().ConvertFrom("-4"));
            Assert.ThrowsAny<Exception>(() => new TypeConvert.OneTo256DoubleConverter().ConvertFrom("256.5"));
            // Colours use the "NamedColor:name" and "ArgbColor:a:r:g:b" forms, and SerializeColor
            // writes the named form for a named colour.
            Assert.Equal(System.Drawing.Color.Red, new TypeConvert.ColorConverter().ConvertFrom("NamedColor:Red"));
            Assert.Equal(System.Drawing.Color.FromArgb(255, 1, 2, 3), new TypeConvert.ColorConverter().ConvertFrom("ArgbColor:255:1:2:3"));
            Assert.Equal("NamedColor:Blue", new Serialize().SerializeColor(System.Drawing.Color.Blue));
            Assert.Equal(3, new TypeConvert.FileNameConverter().GetStandardValues(null).Count);

            Assert.Equal(new[] { "A", "Z", "B" }, new Editor.PropertySorter().GetProperties(null, new Ordered(), null).Cast<PropertyDescriptor>().Select(p => p.Name));
            DeleteFileArge arge = new DeleteFileArge { FilePath = "/d" };
            Assert.StartsWith("System To Delete /d", (string)new CustomConverter().ConvertTo(arge, typeof(string)));
            Assert.Equal("/d", new CustomCollectionConverter().ConvertTo(arge, typeof(string)));

            Ui.Run(() =>
            {
                object edited = null;
                // AnswerDialog cancels the editor's modal dialog, and the editor is expected to
                // return the value it was given, unchanged.
                Ui.AnswerDialog(() => edited = new Editor.UIOpenTypeEidtor().EditValue(null, null, "keep.txt"), DialogResult.Cancel);
                Assert.Equal("keep.txt", edited);
            });
        }

        /// <summary>
        /// Equal profiles report no changes. A differing Extension gives exactly one message naming
        /// it. After the call, saved holds the current value "now", so the comparison also copies
        /// current values onto saved.
        /// </summary>
        [Fact]
        public void ConfiguratorReportsChangedSettings()
        {
            Profile current = new Profile(), saved = new Profile();
            current.Extension = "now";
            saved.Extension = "now";
            List<string> changes = Configurator.GetSettingChangeParameter(current, saved);
            Assert.Empty(changes);
            saved.Extension = "old";
            changes = Configurator.GetSettingChangeParameter(current, saved);
            Assert.Contains("参数：Extension已变更", Assert.Single(changes));
            Assert.Equal("now", saved.Extension);
        }
    }
}
