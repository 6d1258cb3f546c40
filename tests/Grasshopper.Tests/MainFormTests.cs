using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Grasshopper;
using Alrivel.Grasshopper.Forms;
using Alrivel.Grasshopper.Properties;
using Alrivel.Jade.Pebbles.Object;
using Security.Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Grasshopper.Tests
{
    /// <summary>
    /// Keeps the user settings (the private-use answer, the options) in a temp folder; Mono
    /// fixes their path on first use.
    /// </summary>
    public sealed class SettingsFolder : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "grasshopper-settings-" + Guid.NewGuid().ToString("N"));
        private readonly string _dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public SettingsFolder()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }
    }

    public class JavaPropertyTests
    {
        [Fact]
        public void SavedPropertiesKeepTheirComments()
        {
            var document = new JavaPropertyDocument(new MemoryStream(Encoding.UTF8.GetBytes("!Greetings\nhello=Hallo\n")));
            var saved = new MemoryStream();
            document.Save(saved);

            Assert.Equal(new[] { "!Greetings", "hello = Hallo" }, Encoding.UTF8.GetString(saved.ToArray()).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>
    /// Drives MainForm as Program starts it, behind the licence check with the private-use answer.
    /// Modal dialogs (file dialogs, options, exception form) are answered once the loop is idle.
    /// </summary>
    public class MainFormTests : IClassFixture<SettingsFolder>, IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "grasshopper-" + Guid.NewGuid().ToString("N"));
        private readonly MainForm _form;
        private readonly List<string> _exceptions = new List<string>();
        private readonly List<EventHandler> _waiting = new List<EventHandler>();

        public MainFormTests()
        {
            Directory.CreateDirectory(_dir);
            Settings.Default.AgreementAccepted = true;
            Settings.Default.IsCommercialUse = false;
            Settings.Default.ShowFormTab = Settings.Default.ShowImageTab = Settings.Default.ShowOtherTab = true;
            Settings.Default.SaveWarningOnProblems = true;
            Assert.True(Program.CheckLicence());
            _form = new MainForm();
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            foreach (EventHandler handler in _waiting)
                Application.Idle -= handler;
            _form.Dispose();
            Directory.Delete(_dir, true);
        }

        private static T Get<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, Private) == null)
                type = type.BaseType;
            return (T)type.GetField(name, Private).GetValue(owner);
        }

        private T Field<T>(string name)
        {
            return Get<T>(_form, name);
        }

        private DataGridView Strings
        {
            get { return Field<DataGridView>("stringsDataGrid"); }
        }

        /// <summary>
        /// Runs the action on the first visible form that matches once the loop is idle; after
        /// 20 s every other open form is closed so that no dialog hangs the run.
        /// </summary>
        private void WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            EventHandler handler = null;
            handler = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null || DateTime.Now > until)
                {
                    Application.Idle -= handler;
                    _waiting.Remove(handler);
                    if (form != null)
                        action(form);
                    else
                        foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).ToList()) open.Close();
                }
            };
            Application.Idle += handler;
            _waiting.Add(handler);
        }

        /// <summary>
        /// Clicks a menu item; an exception dialog it leads to is noted and closed.
        /// </summary>
        private void Click(string menuItem)
        {
            WatchExceptions();
            Field<ToolStripMenuItem>(menuItem).PerformClick();
            Application.DoEvents();
        }

        private void WatchExceptions()
        {
            WhenShown(f => f is ExceptionForm, f =>
            {
                _exceptions.Add(Get<ExceptionInspector>(f, "inspector").Exception.Message);
                f.Close();
            });
        }

        /// <summary>
        /// Clicks a menu item that shows the given file dialog and answers it with the path.
        /// </summary>
        private void ClickWithFile(string menuItem, string dialogField, string path)
        {
            var dialog = Field<FileDialog>(dialogField);
            WhenShown(f => f.GetType().Name == "DialogForm", f =>
            {
                // Goes to the folder first: Mono's dialog takes no full path while it shows its
                // virtual Desktop folder, which it falls back to when the last folder is gone.
                foreach (string text in new[] { Path.GetDirectoryName(path), path })
                {
                    Get<ComboBox>(dialog, "fileNameComboBox").Text = text;
                    Get<Button>(dialog, "openSaveButton").PerformClick();
                }
            });
            Click(menuItem);
        }

        private void Select(params string[] path)
        {
            var nodes = Field<TreeView>("resourceViewTree").Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
                nodes = node.Nodes;
            }
            WatchExceptions();
            Field<TreeView>("resourceViewTree").SelectedNode = node;
            Application.DoEvents();
        }

        private static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n.Text }.Concat(Texts(n.Nodes).Select(t => n.Text + "/" + t))).ToArray();
        }

        private static List<string> Column(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
        }

        private static void WriteResx(string file, bool broken, params object[] namesAndValues)
        {
            using (var writer = new ResXResourceWriter(file))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    writer.AddResource(new ResXDataNode((string)namesAndValues[i], namesAndValues[i + 1]) { Comment = i == 0 ? "first" : null });
            }
            if (broken)
                File.WriteAllText(file, File.ReadAllText(file).Replace("</root>",
                    "<data name=\"Broken\" type=\"No.Such.Type, No.Such.Assembly\"><value>1</value></data></root>"));
        }

        /// <summary>
        /// Strings.resx with a neutral and two culture files; the de-CH column is named
        /// "German (Switzerland)".
        /// </summary>
        private string WriteResources(bool broken)
        {
            string file = Path.Combine(_dir, "Strings.resx");
            WriteResx(file, broken, "Greeting", "Hello", "Farewell", "Goodbye", ">>okButton.Name", "okButton",
                      "Logo", new Bitmap(4, 4), "Margin", new Size(3, 4));
            WriteResx(Path.Combine(_dir, "Strings.de-CH.resx"), false, "Greeting", "Hallo", "Farewell", "Tschau");
            WriteResx(Path.Combine(_dir, "Strings.fr.resx"), false, "Greeting", "Bonjour");
            return file;
        }

        private string OpenResources(bool broken)
        {
            string file = WriteResources(broken);
            ClickWithFile("openToolStripMenuItem", "openFileDialog", file);
            Select("Single Resource Files", "Strings.resx");
            return file;
        }

        private static Dictionary<string, string> ReadResx(string file)
        {
            using (var reader = new ResXResourceReader(file))
                return reader.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => Convert.ToString(e.Value));
        }

        [Fact]
        public void OpeningAResxFillsTheGridsWithDefaultAndCultureColumns()
        {
            OpenResources(true);

            Assert.Empty(_exceptions);
            var grid = Strings;
            Assert.Equal(new[] { "Name", "Comment", "Default", "German (Switzerland)", "French" },
                         grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            Assert.False(grid.Columns["Comment"].Visible);
            Assert.Equal(new[] { "Farewell", "Greeting" }, Column(grid, "Name"));
            Assert.Equal(new[] { "Goodbye", "Hello" }, Column(grid, "Default"));
            Assert.Equal(new[] { "Tschau", "Hallo" }, Column(grid, "German (Switzerland)"));
            Assert.Equal(new[] { "", "Bonjour" }, Column(grid, "French"));
            Assert.Equal(new[] { "okButton" }, Column(Field<DataGridView>("formDataGrid"), "Value"));
            Assert.Equal(new[] { "Margin" }, Column(Field<DataGridView>("othersDataGrid"), "Name"));
            Assert.Equal(new[] { "Logo" }, Field<ListView>("imagesListView").Items.Cast<ListViewItem>().Select(i => i.Text));
            // The problems tab is shown for this resource; its grid fills once it is selected.
            Assert.Contains(Field<TabPage>("problemPage"), Field<TabControl>("contentTabControl").TabPages.Cast<TabPage>());
            Field<TabControl>("contentTabControl").SelectedTab = Field<TabPage>("problemPage");
            Application.DoEvents();
            Assert.Equal(new[] { "Broken" }, Column(Field<DataGridView>("problemDataGrid"), "Name"));
        }

        [Fact]
        public void AnEditedValueIsSavedIntoItsCultureFile()
        {
            // The Italian greeting fails to load, so its cell shows the error.
            string italian = Path.Combine(_dir, "Strings.it.resx");
            WriteResx(italian, false, "Greeting", "Ciao");
            File.WriteAllText(italian, File.ReadAllText(italian).Replace("<data name=\"Greeting\"", "<data name=\"Greeting\" type=\"No.Such.Type, No.Such.Assembly\""));
            string file = OpenResources(false);
            Strings.CurrentCell = Strings["German (Switzerland)", 1];
            Field<TextBoxBase>("stringsItemBox").Text = "Grüezi";
            Click("saveToolStripMenuItem");

            Assert.Empty(_exceptions);
            var german = ReadResx(Path.Combine(_dir, "Strings.de-CH.resx"));
            Assert.Equal("Grüezi", german["Greeting"]);
            Assert.Equal("Tschau", german["Farewell"]);
            Assert.Equal("Bonjour", ReadResx(Path.Combine(_dir, "Strings.fr.resx"))["Greeting"]);
            Assert.Equal("Hello", ReadResx(file)["Greeting"]);
            Assert.Contains("type=\"No.Such.Type, No.Such.Assembly\"", File.ReadAllText(italian));
            using (var reader = new ResXResourceReader(file) { UseResXDataNodes = true })
                Assert.Equal("first", reader.Cast<DictionaryEntry>().Select(e => (ResXDataNode)e.Value).Single(n => n.Name == "Greeting").Comment);
        }

        [Fact]
        public void ExportedCsvEditedAndImportedChangesTheValues()
        {
            OpenResources(false);
            string csv = Path.Combine(_dir, "strings.csv");
            ClickWithFile("toCSVToolStripMenuItem", "saveFileDialog", csv);
            File.WriteAllText(csv, File.ReadAllText(csv).Replace("Tschau", "Ciao"));
            ClickWithFile("fromCSVToolStripMenuItem", "openFileDialog", csv);

            Assert.Empty(_exceptions);
            Assert.Equal(new[] { "Ciao", "Hallo" }, Column(Strings, "German (Switzerland)"));
            Assert.Equal(new[] { "Goodbye", "Hello" }, Column(Strings, "Default"));
        }

        [Fact]
        public void SearchFilterKeepsTheMatchingRows()
        {
            OpenResources(false);
            var box = Field<ToolStripTextBox>("searchStripBox");
            box.Text = "hall";
            typeof(ToolStripControlHost).GetMethod("OnKeyDown", Private).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });

            Assert.Empty(_exceptions);
            Assert.Equal(new[] { "Greeting" }, Column(Strings, "Name"));
        }

        private string WriteProject()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "Demo", "Forms"));
            WriteResx(Path.Combine(_dir, "Demo", "Forms", "MainForm.resx"), false, "$this.Text", "Demo");
            WriteResx(Path.Combine(_dir, "Demo", "Forms", "MainForm.de.resx"), false, "$this.Text", "Vorführung");
            WriteResx(Path.Combine(_dir, "Demo", "Texts.resx"), false, "Title", "Demo");
            string project = Path.Combine(_dir, "Demo", "Demo.csproj");
            File.WriteAllText(project, @"<?xml version=""1.0"" encoding=""utf-8""?>
<Project ToolsVersion=""3.5"" DefaultTargets=""Build"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup><OutputType>WinExe</OutputType><AssemblyName>Demo</AssemblyName><OutputPath>bin\Release\</OutputPath></PropertyGroup>
  <ItemGroup><Reference Include=""System.Windows.Forms"" /></ItemGroup>
  <ItemGroup>
    <EmbeddedResource Include=""Forms\MainForm.resx"" />
    <EmbeddedResource Include=""Forms\MainForm.de.resx"" />
    <EmbeddedResource Include=""Texts.resx"" />
  </ItemGroup>
  <Import Project=""$(MSBuildToolsPath)\Microsoft.CSharp.targets"" />
</Project>");
            return project;
        }

        [Fact]
        public void OldStyleProjectOpensWithItsEmbeddedResources()
        {
            ClickWithFile("openToolStripMenuItem", "openFileDialog", WriteProject());
            Select("Demo", "Forms", "MainForm.resx");

            Assert.Empty(_exceptions);
            Assert.Equal(new[] { "Demo", "Demo/Forms", "Demo/Forms/MainForm.resx", "Demo/Texts.resx" }, Texts(Field<TreeView>("resourceViewTree").Nodes));
            Assert.Equal(new[] { "Vorführung" }, Column(Strings, "German"));
        }

        [Fact]
        public void SavedProjectOpensAgainWithTheSameFiles()
        {
            OpenResources(false);
            string other = Path.Combine(_dir, "Other.resx");
            WriteResx(other, false, "Key", "Value");
            ClickWithFile("addToolStripMenuItem", "openFileDialog", other);
            ClickWithFile("addToolStripMenuItem", "openFileDialog", WriteProject());
            string[] before = Texts(Field<TreeView>("resourceViewTree").Nodes);
            string project = Path.Combine(_dir, "saved.ghproj");
            ClickWithFile("saveAsProjectToolStripMenuItem", "saveFileDialog", project);
            Click("closeToolStripMenuItem");
            Assert.Empty(Field<TreeView>("resourceViewTree").Nodes);

            ClickWithFile("openToolStripMenuItem", "openFileDialog", project);

            Assert.Empty(_exceptions);
            Assert.Equal(7, before.Length);
            Assert.Equal(before.OrderBy(t => t), Texts(Field<TreeView>("resourceViewTree").Nodes).OrderBy(t => t));
        }

        [Fact]
        public void OptionsAreSaved()
        {
            WhenShown(f => f is SettingsForm, f =>
            {
                ((CheckBox)f.Controls.Find("showOtherTabCheck", true).Single()).Checked = false;
                ((CheckBox)f.Controls.Find("autoSizeColumnsCheck", true).Single()).Checked = true;
                ((Button)f.Controls.Find("okBtn", true).Single()).PerformClick();
            });
            Click("optionsToolStripMenuItem");

            Settings.Default.Reload();
            Assert.False(Settings.Default.ShowOtherTab);
            Assert.True(Settings.Default.AutoSizeColumns);
            Assert.DoesNotContain(Field<TabPage>("otherPage"), Field<TabControl>("contentTabControl").TabPages.Cast<TabPage>());
        }

        [Fact]
        public void OptionsClosedWithoutOkAreDiscarded()
        {
            // Stored first, so that the discarded edit falls back to the tab being shown.
            Settings.Default.Save();
            WhenShown(f => f is SettingsForm, f =>
            {
                ((CheckBox)f.Controls.Find("showOtherTabCheck", true).Single()).Checked = false;
                f.Close(); // the window's close box, not Cancel
            });
            Click("optionsToolStripMenuItem");

            Assert.True(Settings.Default.ShowOtherTab);
        }

        [Fact]
        public void PrintPreviewBuildsItsDocument()
        {
            OpenResources(false);
            using (new PrivateCups())
            {
                PreviewPageInfo[] pages = null;
                WhenShown(f => f is PrintPreviewDialog, f =>
                {
                    var controller = new PreviewPrintController();
                    ((PrintPreviewDialog)f).Document.PrintController = controller;
                    ((PrintPreviewDialog)f).Document.Print();
                    pages = controller.GetPreviewPageInfo();
                    f.Close();
                });
                Click("printPreviewToolStripMenuItem");

                Assert.Empty(_exceptions);
                Assert.Single(pages);
            }
        }

        [Fact]
        public void AddingAFileThatIsNoResourceLeavesTheTree()
        {
            OpenResources(false);
            string[] before = Texts(Field<TreeView>("resourceViewTree").Nodes);
            string notes = Path.Combine(_dir, "notes.txt");
            File.WriteAllText(notes, "no resources");
            ClickWithFile("addToolStripMenuItem", "openFileDialog", notes);

            Assert.Empty(_exceptions);
            Assert.Equal(before, Texts(Field<TreeView>("resourceViewTree").Nodes));
        }

        [Fact]
        public void UnreadableFileEndsInTheExceptionDialog()
        {
            string file = Path.Combine(_dir, "Unreadable.resx");
            File.WriteAllText(file, "no resx");
            ClickWithFile("openToolStripMenuItem", "openFileDialog", file);
            Select("Single Resource Files", "Unreadable.resx");

            Assert.Single(_exceptions);
            Assert.True(_form.Visible);
            Assert.Equal(0, Strings.Rows.Count);
        }
    }
}
