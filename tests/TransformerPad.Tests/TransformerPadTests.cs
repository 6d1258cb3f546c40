using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Menhir.Utils;
using Alrivel.TransformerPad;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TransformerPad.Tests
{
    /// <summary>
    /// A temp folder for the tests' files, the settings that CheckLicence saves (Mono keeps their
    /// path for the whole run) and the desktop that Mono's file dialog opens on.
    /// </summary>
    public sealed class TempHome : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "tpad-" + Guid.NewGuid().ToString("N"));

        public TempHome()
        {
            Directory.CreateDirectory(Folder);
            foreach (string name in new[] { "XDG_CONFIG_HOME", "XDG_DATA_HOME", "XDG_DESKTOP_DIR" })
                Environment.SetEnvironmentVariable(name, Folder);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Drives the main form as a user does: choose the method, load the example, execute, read the
    /// result. The form is created behind the licence check, after the private-use answer.
    /// </summary>
    public class TransformerPadTests : IClassFixture<TempHome>, IDisposable
    {
        private static readonly Assembly Pad = typeof(MainForm).Assembly;
        private readonly string _temp;
        private readonly MainForm _form;

        public TransformerPadTests(TempHome home)
        {
            _temp = home.Folder;
            object settings = Pad.GetType("Alrivel.TransformerPad.Properties.Settings").GetProperty("Default").GetValue(null);
            settings.GetType().GetProperty("AgreementAccepted").SetValue(settings, true);
            settings.GetType().GetProperty("IsCommercialUse").SetValue(settings, false);
            Assert.True((bool)typeof(Program).GetMethod("CheckLicence", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));

            _form = new MainForm();
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            _form.Close();
            _form.Dispose();
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private T Get<T>(string name) { return Field<T>(_form, name); }

        /// <summary>
        /// Runs the action on the first other visible form that matches, polled from the message
        /// loop, so that a modal dialog can be filled and closed. After 20 s every other open form
        /// is closed instead.
        /// </summary>
        private void WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != _form && f.Visible && match(f));
                if (form == null && DateTime.Now < until) return;
                timer.Stop();
                if (form != null)
                    action(form);
                else
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != _form).ToList()) open.Close();
            };
            timer.Start();
        }

        private Control Options { get { return Get<Control>("optionPanel").Controls[0]; } }

        private void Choose(Processor.ProcessorType type)
        {
            ToolStripComboBox combo = Get<ToolStripComboBox>("methodCombo");
            combo.SelectedItem = combo.Items.Cast<TextValueTagItem>().Single(i => (Processor.ProcessorType)i.Value == type);
            Get<ToolStripButton>("helpToolStripButton").PerformClick();
        }

        private string Execute(string expression = null)
        {
            if (expression != null)
                Get<RichTextBox>("expressionBox").Text = expression;
            Get<ToolStripButton>("executeToolStripButton").PerformClick();
            return Get<RichTextBox>("sinkBox").Text;
        }

        private string ExampleRun(Processor.ProcessorType type, string expression = null)
        {
            Choose(type);
            return Execute(expression);
        }

        [Fact]
        public void XPathGivesTheNodeSetAndAScalar()
        {
            Assert.Equal("<price>39.95</price>", ExampleRun(Processor.ProcessorType.XPath));
            string scalar = Execute("count(/bookstore/book)");
            Assert.Equal(new[] { "Type:\tDouble", "Value:\t2" }, scalar.Split('\n').Select(l => l.TrimEnd('\r')));
        }

        [Fact]
        public void XslTransformsTheSource()
        {
            // The html output method indents; the lines are joined without their indent.
            string html = string.Concat(ExampleRun(Processor.ProcessorType.XSL).Split('\n').Select(l => l.Trim()));
            Assert.Contains("<td>Harry Potter</td><td>2005</td>", html);
            Assert.Contains("<td>Learning XML</td><td>2003</td>", html);
        }

        [Fact]
        public void XslWithTextOutputGivesPlainText()
        {
            Choose(Processor.ProcessorType.XSL);
            string text = Execute("<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output method=\"text\"/>"
                + "<xsl:template match=\"/\"><xsl:for-each select=\"bookstore/book\"><xsl:value-of select=\"title\"/>; </xsl:for-each></xsl:template></xsl:stylesheet>");
            Assert.Equal("Harry Potter; Learning XML; ", text);
        }

        [Fact]
        public void XsdValidatesAndReportsTheErrorOfAnInvalidDocument()
        {
            Assert.Equal("The source is valid.", ExampleRun(Processor.ProcessorType.XSD));

            RichTextBox source = Field<RichTextBox>(Options, "sourceBox");
            source.Text = source.Text.Replace("<year>2003</year>", "<year>soon</year>");
            string result = Execute();
            Assert.StartsWith("The source is not valid.", result);
            Assert.Contains("(12:", result);
            Assert.Contains("soon", result);
        }

        [Fact]
        public void RegExListsMatchesWithPositionAndLength()
        {
            string result = ExampleRun(Processor.ProcessorType.RegEx);
            string source = Field<RichTextBox>(Options, "sourceBox").Text;
            string match = "<title>Learning XML</title>";
            Assert.Equal(string.Format("'{0}'\t\t(Position:{1}\tLength:{2})\n", match, source.IndexOf(match), match.Length), result);
        }

        [Fact]
        public void LinqAndLambdaBodiesCompileAndReturnTheirItems()
        {
            Assert.Equal("<title>Harry Potter</title><title>Learning XML</title>", ExampleRun(Processor.ProcessorType.LinqToXml));

            string lambda = ExampleRun(Processor.ProcessorType.LambdaExpression);
            Assert.StartsWith("<bookstore>", lambda);
            Assert.Contains("<author>Erik T. Ray</author>", lambda);

            string error = Execute("return xdocument.Elements().Where(e => e.Nme == null);");
            Assert.Contains("CS1061", error);
            Assert.Contains("Nme", error);
        }

        [Fact]
        public void HugeFileTabFeedsTheFileToTheProcessor()
        {
            string file = Path.Combine(_temp, "store.xml");
            File.WriteAllText(file, "<bookstore><book><title>Big</title></book><book><title>Bigger</title></book></bookstore>");
            Choose(Processor.ProcessorType.XPath);
            TabControl tabs = Field<TabControl>(Options, "sourceTabControl");
            tabs.SelectedTab = Field<TabPage>(Options, "hugeSourcePage");

            // The open dialog gets the path typed into its file name box and is confirmed.
            WhenShown(f => true, dialog =>
            {
                var all = new List<Control>();
                var stack = new Stack<Control>(new[] { (Control)dialog });
                while (stack.Count > 0) { var c = stack.Pop(); all.Add(c); foreach (Control k in c.Controls) stack.Push(k); }
                all.Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            });
            Field<Button>(Options, "hugeSourceOpenBtn").PerformClick();

            Assert.Equal("<title>Big</title><title>Bigger</title>", Execute("/bookstore/book/title"));
        }

        [Fact]
        public void CancelledOpenKeepsTheExpression()
        {
            Get<RichTextBox>("expressionBox").Text = "/bookstore/book";
            // The open dialog is closed without a choice, which cancels it.
            WhenShown(f => true, dialog => dialog.Close());
            Get<ToolStripButton>("openToolStripButton").PerformClick();

            Assert.Equal("/bookstore/book", Get<RichTextBox>("expressionBox").Text);
        }

        [Fact]
        public void LetsPlayOpensTheGame()
        {
            bool shown = false;
            WhenShown(f => f is GameForm, game =>
            {
                shown = true;
                game.Close();
            });
            Execute("Lets Play!");
            Assert.True(shown);
        }

        [Fact]
        public void WqlShowsThePlatformError()
        {
            string result = ExampleRun(Processor.ProcessorType.WQL);
            Assert.IsType<WqlOptionControl>(Options);
            Assert.Contains("FROM Win32_Service", Get<RichTextBox>("expressionBox").Text);
            Assert.Equal(new NotImplementedException().Message, result.TrimEnd());
        }
    }
}
