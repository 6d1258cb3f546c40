using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Internal.MessageBoxForms;
using Alrivel.Internal.Object;
using Alrivel.Menhir.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pebbles.Tests
{
    /// <summary>
    /// Drives the forms of the tests: modal dialogs, events, and the message loop.
    /// </summary>
    internal static class Gui
    {
        /// <summary>
        /// Runs the action on the first shown form of type T once the message loop is idle, so a
        /// modal dialog can be filled and closed. After 20 s every open form is closed instead.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            EventHandler handler = null;
            handler = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null || DateTime.Now > until)
                {
                    Application.Idle -= handler;
                    if (form != null)
                        action(form);
                    else
                        foreach (Form open in Application.OpenForms.Cast<Form>().ToList()) open.Close();
                }
            };
            Application.Idle += handler;
        }

        /// <summary>
        /// Calls a protected On... method of a control, as the window would on input.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        public static void PumpUntil(Func<bool> done, int seconds = 20)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }

    public class LicenceUiTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pebbles-licence-" + Guid.NewGuid().ToString("N"));

        public LicenceUiTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static bool AskOnConsole(string answers, out bool commercial, out string shown)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(answers));
                Console.SetOut(output);
                var agreement = new ConsoleLicenceAgreement();
                bool accepted = agreement.AskAcceptance();
                commercial = agreement.IsCommercialUse;
                return accepted;
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                shown = output.ToString();
            }
        }

        [Fact]
        public void ConsoleLicenceAgreementReadsTheAnswers()
        {
            Assert.True(AskOnConsole("y\nn\n", out bool commercial, out string shown));
            Assert.False(commercial);
            Assert.Contains("LICENCE AGREEMENT", shown);
            Assert.Contains("public purpose? [y/n]", shown);

            Assert.True(AskOnConsole(" YES \ny\n", out commercial, out shown));
            Assert.True(commercial);

            // A declined licence asks nothing more and is never commercial.
            Assert.False(AskOnConsole("n\ny\n", out commercial, out shown));
            Assert.False(commercial);
            Assert.DoesNotContain("public purpose", shown);
        }

        private static LicenceAgreementForm CreateForm()
        {
            return new LicenceAgreementForm(true)
            {
                AcceptCheckText = "I accept",
                PrivateUseRadioText = "Private",
                CommercialUseRadioText = "Commercial",
                LicenceTitleText = "Test licence",
                LicenceDescriptionText = "Free for private use.",
            };
        }

        [Fact]
        public void LicenceAgreementFormAcceptedForPrivateUsePassesTheLicenceCheck()
        {
            string title = null, text = null, acceptText = null;
            Gui.WhenShown<LicenceAgreementDialog>(dialog =>
            {
                title = dialog.Text;
                text = Gui.Find<TextBox>(dialog, "licenceTextBox").Text;
                acceptText = Gui.Find<CheckBox>(dialog, "acceptCheckBox").Text;
                Gui.Find<CheckBox>(dialog, "acceptCheckBox").Checked = true;
                Gui.Find<Button>(dialog, "okButton").PerformClick();
            });
            bool accepted = false, commercial = false;

            Assert.True(AlrivelLicenseManager.ExecuteValidation(typeof(LicenceUiTests), CreateForm(), ref accepted, ref commercial, false, out AlrivelLicense license, _dir));
            Assert.True(accepted);
            Assert.False(commercial);
            Assert.Null(license);
            Assert.Equal("Test licence", title);
            Assert.Equal("Free for private use.", text);
            Assert.Equal("I accept", acceptText);
        }

        [Fact]
        public void LicenceAgreementFormCommercialUseNeedsALicenceFile()
        {
            Gui.WhenShown<LicenceAgreementDialog>(dialog =>
            {
                Gui.Find<CheckBox>(dialog, "acceptCheckBox").Checked = true;
                Gui.Find<RadioButton>(dialog, "commercialUseRadioButton").Checked = true;
                Gui.Find<Button>(dialog, "okButton").PerformClick();
            });
            bool accepted = false, commercial = false;

            Assert.False(AlrivelLicenseManager.ExecuteValidation(typeof(LicenceUiTests), CreateForm(), ref accepted, ref commercial, false, out AlrivelLicense license, _dir));
            Assert.True(accepted);
            Assert.True(commercial);
        }

        [Fact]
        public void LicenceAgreementFormNotAcceptedReturnsFalse()
        {
            var form = CreateForm();
            bool okEnabled = true;
            Gui.WhenShown<LicenceAgreementDialog>(dialog =>
            {
                Gui.Find<RadioButton>(dialog, "commercialUseRadioButton").Checked = true;
                okEnabled = Gui.Find<Button>(dialog, "okButton").Enabled;
                Gui.Find<Button>(dialog, "cancelButton").PerformClick();
            });

            Assert.False(form.AskAcceptance());
            Assert.False(okEnabled);
            Assert.False(form.IsCommercialUse);
        }
    }
}
