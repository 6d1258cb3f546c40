using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Menhir.Base;
using Alrivel.Palantir;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Palantir.Tests
{
    /// <summary>
    /// Drives Palantir's MainForm as Program creates it (behind the licence check, private use
    /// accepted) on the pty pair of <see cref="SerialStandIn"/>.
    /// </summary>
    public class MainFormTests : IClassFixture<SerialStandIn>
    {
        private readonly SerialStandIn _port;

        public MainFormTests(SerialStandIn port)
        {
            _port = port;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void PumpUntil(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>The start of Program.Main after the user's private-use answer is in the settings.</summary>
        private static MainForm CreateMainForm()
        {
            Assembly palantir = typeof(MainForm).Assembly;
            Type settingsType = palantir.GetType("Alrivel.Palantir.Properties.Settings");
            object settings = settingsType.GetProperty("Default").GetValue(null);
            settingsType.GetProperty("AgreementAccepted").SetValue(settings, true);
            settingsType.GetProperty("IsCommercialUse").SetValue(settings, false);
            Type program = palantir.GetType("Alrivel.Palantir.Program");
            Assert.True((bool)program.GetMethod("CheckLicence", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));

            var form = new MainForm();
            AlrivelLicenseManager.CheckExpirationPeriode(form, (AlrivelLicense)program.GetField("CurrentLicense", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null), 60);
            form.Show();
            return form;
        }

        private static MainForm OpenPort(Action<MainForm> configure = null)
        {
            MainForm form = CreateMainForm();
            Field<NumericUpDown>(form, "comPortNumeric").Value = SerialStandIn.PortNumber;
            configure?.Invoke(form);
            Field<Button>(form, "connectButton").PerformClick();
            Assert.True(Field<SerialPort>(form, "_serialPort").IsOpen, Log(form));
            return form;
        }

        private static string Log(MainForm form)
        {
            return Field<TextBox>(form, "dataBox").Text;
        }

        private static string LastEntry(MainForm form)
        {
            return Log(form).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)[0];
        }

        [Fact]
        public void PortOpensWithTheFormSettingsAndLocksThemWhileOpen()
        {
            SerialStandIn.Run(() =>
            {
                MainForm form = OpenPort(f =>
                {
                    Field<ComboBox>(f, "baudRateCombo").Text = "19200";
                    Field<NumericUpDown>(f, "dataBitsNumeric").Value = 7;
                    Field<ComboBox>(f, "parityCombo").Text = "Even";
                    Field<ComboBox>(f, "stopBitsCombo").Text = "Two";
                    Field<ComboBox>(f, "handshakeCombo").Text = "None";
                    Field<CheckBox>(f, "rtsEnableCheck").Checked = false;
                    Field<TextBox>(f, "newLineBox").Text = @"\n";
                });
                try
                {
                    SerialPort port = Field<SerialPort>(form, "_serialPort");
                    Assert.Equal("COM7", port.PortName);
                    Assert.Equal(Handshake.None, port.Handshake);
                    Assert.False(port.RtsEnable);
                    Assert.Equal("\n", port.NewLine);
                    Assert.Equal(Encoding.ASCII.WebName, port.Encoding.WebName);
                    string[] device = _port.DeviceSettings().Split(new[] { ' ', ';', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    Assert.Contains("19200", device);
                    Assert.Contains("cstopb", device);
                    Assert.Contains("-crtscts", device);
                    // A pty keeps 8 bits without parity whatever it is told.
                    Assert.Equal(7, port.DataBits);
                    Assert.Equal(Parity.Even, port.Parity);
                    Assert.StartsWith(DateTime.Now.ToString("HH:"), LastEntry(form));
                    Assert.EndsWith("-> Opening serial port COM7", LastEntry(form));

                    Button connect = Field<Button>(form, "connectButton");
                    Control page = Field<Control>(form, "connectionPage");
                    Assert.Equal("Close", connect.Text);
                    Assert.All(page.Controls.Cast<Control>(), c => Assert.False(c.Enabled));

                    connect.PerformClick();
                    Assert.False(port.IsOpen);
                    Assert.Equal("Open", connect.Text);
                    Assert.All(page.Controls.Cast<Control>(), c => Assert.True(c.Enabled));
                    Assert.EndsWith("-> Closing serial port COM7", LastEntry(form));
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void TextValuesAndNewLineSentFromTheFormArriveAtTheFarEnd()
        {
            SerialStandIn.Run(() =>
            {
                MainForm form = OpenPort();
                try
                {
                    _port.FarEnd.DiscardInBuffer();
                    Field<TabControl>(form, "connectionTab").SelectedTab = Field<TabPage>(form, "sendingPage");
                    Field<TextBox>(form, "sendTextDataBox").Text = "Hi";
                    Field<CheckBox>(form, "autoNewLineCheckBox").Checked = true;
                    Field<Button>(form, "sendTextButton").PerformClick();
                    Assert.Equal(new byte[] { 0x48, 0x69, 0x0D, 0x0A }, _port.ReadFar(4));
                    Assert.EndsWith("Sending data: Hi.. (48 69 0D 0A)", LastEntry(form));

                    // Hex fields keep the low byte of a 16-bit number; the newline follows as bytes.
                    Field<TextBox>(form, "sendValuesDataBox").Text = "41, 1A2,0d";
                    Field<CheckBox>(form, "hexValuesCheckBox").Checked = true;
                    Field<Button>(form, "sendValuesButton").PerformClick();
                    Assert.Equal(new byte[] { 0x41, 0xA2, 0x0D, 0x0D, 0x0A }, _port.ReadFar(5));

                    Field<CheckBox>(form, "hexValuesCheckBox").Checked = false;
                    Field<CheckBox>(form, "autoNewLineCheckBox").Checked = false;
                    Field<TextBox>(form, "sendValuesDataBox").Text = "65,255";
                    Field<Button>(form, "sendValuesButton").PerformClick();
                    Assert.Equal(new byte[] { 65, 255 }, _port.ReadFar(2));

                    // A field that does not parse sends nothing and only logs the error.
                    Field<TextBox>(form, "sendValuesDataBox").Text = "1,,2";
                    Field<Button>(form, "sendValuesButton").PerformClick();
                    Assert.Contains("! Exception: ", LastEntry(form));

                    Field<Button>(form, "sendNewLineButton").PerformClick();
                    Assert.Equal(new byte[] { 0x0D, 0x0A }, _port.ReadFar(2));
                    Assert.Equal(0, _port.FarEnd.BytesToRead);
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void BytesFromTheFarEndAreLoggedAsCharactersAndHex()
        {
            SerialStandIn.Run(() =>
            {
                MainForm form = OpenPort();
                try
                {
                    _port.FarEnd.Write(new byte[] { 0x4F, 0x4B, 0x20, 0x0D, 0x0A }, 0, 5);
                    PumpUntil(() => Log(form).Contains("Received data"));
                    Assert.EndsWith("Received data: OK... (4F 4B 20 0D 0A)", LastEntry(form));

                    // The next bytes make one new entry; the first ones are not logged again.
                    _port.FarEnd.Write("AB");
                    PumpUntil(() => LastEntry(form).Contains("Received data: AB"));
                    Assert.EndsWith("Received data: AB (41 42)", LastEntry(form));
                    Assert.Equal(2, Log(form).Split(new[] { "Received data" }, StringSplitOptions.None).Length - 1);
                    Assert.Equal(0, Field<SerialPort>(form, "_serialPort").BytesToRead);
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void LineStateTimerShowsDsrCtsAndDcd()
        {
            SerialStandIn.Run(() =>
            {
                File.WriteAllText(_port.LinesFile, "DSR DCD");
                MainForm form = OpenPort();
                try
                {
                    ToolStripItem dsr = Field<ToolStripItem>(form, "dsrStatusLabel");
                    ToolStripItem cts = Field<ToolStripItem>(form, "ctsStatusLabel");
                    ToolStripItem dcd = Field<ToolStripItem>(form, "dcdStatusLabel");
                    Assert.Equal("DSR:?", dsr.Text);
                    PumpUntil(() => dsr.Text != "DSR:?");
                    Assert.Equal(new[] { "DSR:Yes", "CTS:No", "DCD:Yes" }, new[] { dsr.Text, cts.Text, dcd.Text });

                    File.WriteAllText(_port.LinesFile, "CTS");
                    PumpUntil(() => cts.Text == "CTS:Yes");
                    Assert.Equal(new[] { "DSR:No", "CTS:Yes", "DCD:No" }, new[] { dsr.Text, cts.Text, dcd.Text });
                }
                finally
                {
                    form.Close();
                    File.Delete(_port.LinesFile);
                }
            });
        }

        [Fact]
        public void OpeningAMissingPortLogsTheErrorAndKeepsTheSettingsEditable()
        {
            SerialStandIn.Run(() =>
            {
                MainForm form = CreateMainForm();
                try
                {
                    Field<NumericUpDown>(form, "comPortNumeric").Value = SerialStandIn.PortNumber + 1;
                    Button connect = Field<Button>(form, "connectButton");
                    connect.PerformClick();

                    Assert.Contains("! Exception: ", LastEntry(form));
                    Assert.Contains("-> Opening serial port COM8", Log(form));
                    Assert.False(Field<SerialPort>(form, "_serialPort").IsOpen);
                    Assert.False(Field<System.Windows.Forms.Timer>(form, "serialStateTimer").Enabled);
                    Assert.Equal("Open", connect.Text);
                    Assert.All(Field<Control>(form, "connectionPage").Controls.Cast<Control>(), c => Assert.True(c.Enabled));
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void NewRestoresTheDefaults()
        {
            SerialStandIn.Run(() =>
            {
                MainForm form = CreateMainForm();
                try
                {
                    Field<NumericUpDown>(form, "comPortNumeric").Value = 5;
                    Field<NumericUpDown>(form, "readTimeoutNumeric").Value = 500;
                    Field<ComboBox>(form, "baudRateCombo").Text = "115200";
                    Field<ComboBox>(form, "parityCombo").Text = "Odd";
                    Field<ComboBox>(form, "encodingCombo").Text = "utf-8";
                    Field<CheckBox>(form, "dtrEnableCheck").Checked = false;
                    Field<TextBox>(form, "newLineBox").Text = "x";
                    Field<TextBox>(form, "sendTextDataBox").Text = "text";
                    Field<ToolStripMenuItem>(form, "newToolStripMenuItem").PerformClick();

                    Assert.Equal(1, Field<NumericUpDown>(form, "comPortNumeric").Value);
                    Assert.Equal(-1, Field<NumericUpDown>(form, "readTimeoutNumeric").Value);
                    Assert.Equal("9600", Field<ComboBox>(form, "baudRateCombo").Text);
                    Assert.Equal("None", Field<ComboBox>(form, "parityCombo").Text);
                    Assert.True(Field<CheckBox>(form, "dtrEnableCheck").Checked);
                    Assert.Equal(@"\r\n", Field<TextBox>(form, "newLineBox").Text);
                    Assert.Equal("", Field<TextBox>(form, "sendTextDataBox").Text);

                    // The defaults open the port: ASCII with a CR LF newline.
                    Field<NumericUpDown>(form, "comPortNumeric").Value = SerialStandIn.PortNumber;
                    Field<Button>(form, "connectButton").PerformClick();
                    SerialPort port = Field<SerialPort>(form, "_serialPort");
                    Assert.True(port.IsOpen, Log(form));
                    Assert.Equal(Encoding.ASCII.WebName, port.Encoding.WebName);
                    Assert.Equal("\r\n", port.NewLine);
                }
                finally
                {
                    form.Close();
                }
            });
        }
    }
}
