using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Alrivel.Jade;
using Alrivel.Jade.Pebbles.Object;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using Alrivel.Palantir.Properties;
using ToolStripItemDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle;

namespace Alrivel.Palantir
{
	/// <summary>
	/// Main window: it configures and opens one serial port, sends text, values or a newline, and
	/// logs traffic and line changes newest first.
	/// </summary>
	public class MainForm : JadeForm, ILicenceExpirationWarning
    {
        #region Form Control Event Handlers
        private void connectButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    WriteLog("-> Closing serial port " + _serialPort.PortName);
                    // Line-state polling stops before the port closes.
                    serialStateTimer.Stop();
                    _serialPort.Close();
                    connectButton.Text = "Open";

                    foreach (Control control in connectionPage.Controls)
                    {
                        control.Enabled = true;
                    }
                }
                else
                {
                    // The port number becomes the port name, e.g. 3 gives "COM3".
                    _serialPort.PortName = "COM" + Convert.ToInt32(comPortNumeric.Value);
                    _serialPort.BaudRate = Convert.ToInt32(baudRateCombo.Text);
                    _serialPort.DataBits = Convert.ToInt32(dataBitsNumeric.Value);
                    _serialPort.DtrEnable = dtrEnableCheck.Checked;
                    _serialPort.RtsEnable = rtsEnableCheck.Checked;
                    _serialPort.ReadBufferSize = Convert.ToInt32(readBufferSizeNumeric.Value);
                    _serialPort.ReadTimeout = Convert.ToInt32(readTimeoutNumeric.Value);
                    _serialPort.WriteBufferSize = Convert.ToInt32(writeBufferSizeNumeric.Value);
                    _serialPort.WriteTimeout = Convert.ToInt32(writeTimeoutNumeric.Value);
                    try
                    {
                        _serialPort.DiscardNull = discardNullCheck.Checked;
                        _serialPort.ParityReplace = Convert.ToByte(parityReplaceNumeric.Value);
                        _serialPort.ReceivedBytesThreshold = Convert.ToInt32(receivedBytesThresholNumeric.Value);
                    }
                    catch (NotImplementedException)
                    {
                        // Mono's SerialPort has none of these three settings (each setter throws);
                        // there the port opens without them.
                    }
                    // Enum.Parse needs the combo text to match an enum name exactly; the combos
                    // are filled from Enum.GetNames on load.
                    _serialPort.Handshake = (Handshake)Enum.Parse(typeof(Handshake), handshakeCombo.Text);
                    _serialPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), stopBitsCombo.Text);
                    _serialPort.Parity = (Parity)Enum.Parse(typeof(Parity), parityCombo.Text);
                    _serialPort.Encoding = Encoding.GetEncoding(encodingCombo.Text);
                    // Only the typed escapes \n and \r are turned into control characters. The
                    // four characters backslash r backslash n become CR LF; any other backslash
                    // sequence is sent as typed.
                    _serialPort.NewLine = newLineBox.Text.Replace(@"\n", "\n").Replace(@"\r", "\r");

                    // The log is cleared first so a new session starts with its "Opening" entry,
                    // and stale line states show "?" until the timer reads them.
                    dataBox.Clear();
                    dsrStatusLabel.Text = "DSR:?";
                    ctsStatusLabel.Text = "CTS:?";
                    dcdStatusLabel.Text = "DCD:?";

                    WriteLog("-> Opening serial port " + _serialPort.PortName);
                    // If Open throws, the lines below are skipped: the timer stays off, the button
                    // still reads "Open" and the settings stay editable.
                    _serialPort.Open();
                    serialStateTimer.Start();
                    connectButton.Text = "Close";

                    // Settings are only applied when the port opens, so they are locked while it
                    // is open and unlocked again on close.
                    foreach (Control control in connectionPage.Controls)
                    {
                        control.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // These defaults match the ones restored by the New menu item.
            FillComboBoxByEnum(handshakeCombo, typeof(Handshake), Handshake.RequestToSend);
            FillComboBoxByEnum(stopBitsCombo, typeof(StopBits), StopBits.One);
            FillComboBoxByEnum(parityCombo, typeof(Parity), Parity.None);
            FillEncodingsCombo();
        }

        private void FillEncodingsCombo()
        {
            encodingCombo.Items.Clear();

            foreach (EncodingInfo encodingInfo in Encoding.GetEncodings())
            {
                encodingCombo.Items.Add(encodingInfo.Name);
            }

            encodingCombo.Text = Encoding.ASCII.EncodingName;
        }

        private void FillComboBoxByEnum(ComboBox control, Type enumType, object defaultValue)
        {
            control.Items.Clear();

            foreach (string name in Enum.GetNames(enumType))
            {
                control.Items.Add(name);
            }

            control.Text = defaultValue.ToString();
        }

        private void WriteLog(string data)
        {
            // Newest entries go on top: each call rebuilds the whole text as time, message, two
            // newlines, then the old log, e.g. "14:03:07 -> Opening serial port COM3".
            dataBox.Text = String.Format("{0:HH:mm:ss} {1}{2}{2}{3}", DateTime.Now, data, Environment.NewLine, dataBox.Text);
        }

        private void WriteLog(Exception ex)
        {
            WriteLog("! Exception: " + ex.Message);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
            }
            catch (Exception ex)
            {
                // Close errors are reported but do not cancel closing, since e.Cancel is never
                // set.
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void clearLogButton_Click(object sender, EventArgs e)
        {
            dataBox.Clear();
        }

        private void sendTextButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    string newLine = autoNewLineCheckBox.Checked ? _serialPort.NewLine : String.Empty;
                    // Text and newline are encoded together with the port Encoding, so the byte
                    // count depends on the chosen encoding.
                    byte[] data = _serialPort.Encoding.GetBytes(sendTextDataBox.Text + newLine);
                    WriteLog(FormatDataForLog("Sending data", data));
                    _serialPort.Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex);
            }
        }

        private void sendValuesButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    List<byte> bytes = new List<byte>();
                    // Fields are split on commas only, so an empty box or a trailing comma yields
                    // an empty field that fails to parse. All parsing finishes before Write, so a
                    // bad field sends nothing and only logs the exception.
                    string[] values = sendValuesDataBox.Text.Split(',');

                    foreach (string value in values)
                    {
                        // Each field is parsed as a 16-bit hex number and then cast, so only the
                        // low byte is kept: "1A2" is sent as 0xA2 and "0D" as 0x0D. Decimal fields
                        // go through Convert.ToByte and must be 0 to 255.
                        byte item = hexValuesCheckBox.Checked ? (byte)Convert.ToUInt16(value.Trim(), 16) : Convert.ToByte(value.Trim());
                        bytes.Add(item);
                    }

                    if (autoNewLineCheckBox.Checked)
                    {
                        // Newline characters are added one byte per character, bypassing the port
                        // Encoding. A character above 255 makes Convert.ToByte throw, and then
                        // nothing is sent.
                        foreach (char newLineCharacter in _serialPort.NewLine)
                        {
                            bytes.Add(Convert.ToByte(newLineCharacter));
                        }
                    }

                    byte[] data = bytes.ToArray();
                    WriteLog(FormatDataForLog("Sending data", data));
                    _serialPort.Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex);
            }
        }

        private void sendNewLineButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    byte[] data = _serialPort.Encoding.GetBytes(_serialPort.NewLine);
                    WriteLog(FormatDataForLog("Sending data", data));
                    _serialPort.Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex);
            }
        }
        #endregion

        #region Tool Event Handlers
        private static string ByteArrayToHex(byte[] data)
        {
            string result = String.Empty;

            foreach (byte item in data)
            {
                // Two uppercase hex digits per byte, space-separated with the trailing space
                // trimmed, e.g. {13, 10} gives "0D 0A".
                result += item.ToString("X2") + " ";
            }

            return result.TrimEnd();
        }

        private static string ByteArrayToChar(byte[] data)
        {
            string result = String.Empty;

            foreach (byte item in data)
            {
                // The byte is cast straight to a char (0 to 255 maps to U+0000 to U+00FF), so this
                // view ignores the port Encoding. Spaces and control bytes show as ".", e.g.
                // "AB\r\n" shows as "AB..".
                char character = (char)item;

                if (Char.IsLetterOrDigit(character)
                    || Char.IsPunctuation(character)
                    || Char.IsSymbol(character))
                {
                    result += character;
                }
                else
                {
                    result += ".";
                }
            }

            return result;
        }

        private static string FormatDataForLog(string title, byte[] data)
        {
            string hex = ByteArrayToHex(data);
            string chars = ByteArrayToChar(data);
            // Example: "Sending data: AB.. (41 42 0D 0A)".
            return String.Format("{0}: {1} ({2})", title, chars, hex);
        }
        #endregion

        #region Controls
        private IContainer components;

        private JadeTextBox dataBox;
        private JadeButton connectButton;
        private JadeNumericUpDown comPortNumeric;
        private JadeNumericUpDown dataBitsNumeric;
        private JadeLabel comPortLabel;
        private JadeLabel baudRateLabel;
        private JadeLabel dataBitsLabel;
        private JadeCheckBox dtrEnableCheck;
        private JadeCheckBox rtsEnableCheck;
        private JadeComboBox baudRateCombo;
        private JadeTabControl connectionTab;
        private JadeTabPage connectionPage;
        private JadeTabControl logTab;
        private JadeTabPage logPage;
        private JadeButton clearLogButton;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem qToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ImageList tabImages;
        private JadeLabel flowControlLabel;
        private Timer serialStateTimer;
        private JadeStatusStrip serialStatusStrip;
        private ToolStripStatusLabel statesStatusLabel;
        private ToolStripStatusLabel ctsStatusLabel;
        private ToolStripStatusLabel dsrStatusLabel;
        private ToolStripStatusLabel dcdStatusLabel;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private WebBannerPictureBox webBanner;
        private ToolStripStatusLabel fillerStatusLabel;
        private ToolStripDropDownButton messageDropDownButton;
        private ToolStripMenuItem newUpdatesAvailableStatusItem;
        private ToolStripMenuItem expirationMessageStatusItem;
        private BackgroundWorker checkForUpdatesWorker;
        private ToolStripMenuItem manualToolStripMenuItem;
        private ToolStripMenuItem visitWebsiteToolStripMenuItem;
        private ToolStripMenuItem sendFeedbackToolStripMenuItem;
        private ToolStripMenuItem upgradeLicenceToolStripMenuItem;
        private JadeLabel encodingLabel;
        private JadeComboBox encodingCombo;
        private JadeLabel newLineLabel;
        private JadeTextBox newLineBox;
        private JadeCheckBox discardNullCheck;
        private JadeLabel receivedBytesThresholLabel;
        private JadeLabel writeTimeoutLabel;
        private JadeLabel writeBufferSizeLabel;
        private JadeLabel parityReplaceLabel;
        private JadeLabel readTimeoutLabel;
        private JadeLabel readBufferSizeLabel;
        private JadeNumericUpDown receivedBytesThresholNumeric;
        private JadeLabel handshakeLabel;
        private JadeNumericUpDown writeTimeoutNumeric;
        private JadeComboBox stopBitsCombo;
        private JadeNumericUpDown parityReplaceNumeric;
        private JadeLabel parityLabel;
        private JadeNumericUpDown readTimeoutNumeric;
        private JadeNumericUpDown writeBufferSizeNumeric;
        private JadeLabel stopBitsLabel;
        private JadeNumericUpDown readBufferSizeNumeric;
        private JadeComboBox parityCombo;
        private JadeComboBox handshakeCombo;
        private JadeTabPage sendingPage;
        private JadeCheckBox hexValuesCheckBox;
        private JadeCheckBox autoNewLineCheckBox;
        private JadeLabel sendValuesLabel;
        private JadeLabel sendTextDataLabel;
        private JadeButton sendNewLineButton;
        private JadeTextBox sendValuesDataBox;
        private JadeTextBox sendTextDataBox;
        private JadeButton sendValuesButton;
        private JadeButton sendTextButton;
        private JadeLabel valueHintLabel;

        #endregion

        /// <summary>
        /// A single port object is reused for the form's lifetime and reconfigured on each open.
        /// </summary>
        private readonly SerialPort _serialPort = new SerialPort();

        public MainForm()
        {
            InitializeComponent();
            InitializeForm();
        }

        private string UpdateApplicationPath
        {
            get
            {
                // The updater path is relative to the entry assembly folder: <app
                // folder>\Updater\Updater.exe.
                return IOManager.PathCombine(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Updater", "Updater.exe");
            }
        }

        private void InitializeForm()
        {
            newUpdatesAvailableStatusItem.Visible = false;
            expirationMessageStatusItem.Visible = false;
            messageDropDownButton.Visible = false;

            _serialPort.DataReceived += serialPort_DataReceived;
            _serialPort.ErrorReceived += serialPort_ErrorReceived;
            _serialPort.PinChanged += serialPort_PinChanged;

            // The banner starts hidden; only StartAdvertising shows it.
            StopAdvertising();

            // Starting the update check here keeps the blocking wait off the UI thread.
            checkForUpdatesWorker.RunWorkerAsync();
        }

        public void StopAdvertising()
        {
            webBanner.Visible = false;
            webBanner.Stop();
        }

        public void StartAdvertising()
        {
            try
            {
                webBanner.WebImages.Clear();
                webBanner.FillWebImages(new Uri("http://www.vendor.example/go.php?request=advdef"));
                webBanner.Visible = true;
                webBanner.IntervalSeconds = 60;
                webBanner.Start();
            }
            catch (Exception ex)
            {
                // Banner failures are swallowed so advertising problems never reach the user.
                TraceLog.IgnoreException(ex);
            }
        }

        public void ShowLicenceWarning(TimeSpan delta)
        {
            expirationMessageStatusItem.Visible = true;
            // TotalDays is truncated, so 2.9 days shows as "2 days".
            expirationMessageStatusItem.Text = String.Format("Your licence will expire in {0} days.", (int)delta.TotalDays);
            messageDropDownButton.Visible = true;
        }

        public void ShowNewUpdateAvailableWarning()
        {
            newUpdatesAvailableStatusItem.Visible = true;
            messageDropDownButton.Visible = true;
        }

        private bool HasNewUpdates()
        {
            if (File.Exists(UpdateApplicationPath))
            {
                Process process = Process.Start(UpdateApplicationPath, "-hasupdates -silent");
                // This waits for the updater to finish, which is why the check runs on the
                // background worker.
                process.WaitForExit();
                // Only exit code 2 counts as updates available. Any other code, or a missing
                // updater, gives false.
                return process.ExitCode == 2;
            }

            return false;
        }

        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Only character events are read; end-of-file events are ignored.
                if (e.EventType == SerialData.Chars)
                {
                    string received = ReadReceivedData();

                    if (received != null)
                    {
                        // The port raises this event on a worker thread, so the log write is
                        // marshalled to the UI thread. Invoke blocks until the entry is written.
                        Invoke(new WriteLogSafe(WriteLog), received);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the bytes waiting at the port as a "Received data" log entry, or null when none
        /// wait. The DataReceived handler and the serial state timer (Mono never raises
        /// DataReceived) both call it; the lock keeps one from reading what the other counted.
        /// </summary>
        private string ReadReceivedData()
        {
            lock (_serialPort)
            {
                // The buffer is sized from BytesToRead at this moment.
                if (!_serialPort.IsOpen || _serialPort.BytesToRead == 0)
                {
                    return null;
                }

                byte[] data = new byte[_serialPort.BytesToRead];
                _serialPort.Read(data, 0, data.Length);
                return FormatDataForLog("Received data", data);
            }
        }

        private void serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    Invoke(new WriteLogSafe(WriteLog), "! Error " + e.EventType);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void serialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    Invoke(new WriteLogSafe(WriteLog), "-> PinChanged " + e.EventType);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public delegate void WriteLogSafe(string data);

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataBox.Clear();

            comPortNumeric.Value = 1;
            dataBitsNumeric.Value = 8;
            handshakeCombo.Text = Handshake.RequestToSend.ToString();
            parityCombo.Text = Parity.None.ToString();
            stopBitsCombo.Text = StopBits.One.ToString();
            dtrEnableCheck.Checked = true;
            rtsEnableCheck.Checked = true;
            discardNullCheck.Checked = false;
            readBufferSizeNumeric.Value = 4096;
            writeBufferSizeNumeric.Value = 2048;
            // -1 is the value SerialPort uses for an infinite timeout.
            readTimeoutNumeric.Value = -1;
            writeTimeoutNumeric.Value = -1;
            parityReplaceNumeric.Value = 63;
            receivedBytesThresholNumeric.Value = 1;
            baudRateCombo.Text = @"9600";
            sendTextDataBox.Text = String.Empty;

            encodingCombo.Text = Encoding.ASCII.EncodingName;
            // This builds the literal four-character text backslash r backslash n, not CR LF. The
            // open handler converts it when the port is opened.
            newLineBox.Text = String.Format("{0}{1}", '\\', 'r') + String.Format("{0}{1}", '\\', 'n');
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        private void qToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        private void serialStateTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    dsrStatusLabel.Text = String.Format("DSR:{0}", ConvertBooleanToYesNo(_serialPort.DsrHolding)); 
                    ctsStatusLabel.Text = String.Format("CTS:{0}", ConvertBooleanToYesNo(_serialPort.CtsHolding));
                    // CDHolding reports the DCD line.
                    dcdStatusLabel.Text = String.Format("DCD:{0}", ConvertBooleanToYesNo(_serialPort.CDHolding));

                    string received = ReadReceivedData();

                    if (received != null)
                    {
                        WriteLog(received);
                    }
                }
                else
                {
                    dsrStatusLabel.Text = "DSR:?"; 
                    ctsStatusLabel.Text = "CTS:?";
                    dcdStatusLabel.Text = "DCD:?";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private static string ConvertBooleanToYesNo(bool value)
        {
            return value ? Resources.Yes : Resources.No;
        }

        private void checkForUpdatesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                e.Result = HasNewUpdates();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        private void checkForUpdatesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, where the warning may change the form's controls.
            if (e.Error == null && e.Result is true) ShowNewUpdateAvailableWarning();
        }

        private void newUpdatesAvailableStatusItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(UpdateApplicationPath))
                {
                    // This process id is passed to the updater, e.g. "-waitpid:4120". The form
                    // closes even when the updater is missing.
                    Process.Start(UpdateApplicationPath, "-waitpid:" + Process.GetCurrentProcess().Id);
                }

                Close();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        private void expirationMessageStatusItem_Click(object sender, EventArgs e)
        {
        }

        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Alrivel.Menhir.Utils.ProcessManager.Start(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Manual.pdf"));
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        private void visitWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Alrivel.Menhir.Utils.ProcessManager.Start("http://www.vendor.example/go.php?product=palantir");
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        private void sendFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                new FeedbackForm().ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        private void upgradeLicenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (Program.UpgradeLicence())
                {
                    StopAdvertising();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
            
        }

        #region IDisposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.dataBox = new JadeTextBox();
            this.connectButton = new JadeButton();
            this.comPortNumeric = new JadeNumericUpDown();
            this.dataBitsNumeric = new JadeNumericUpDown();
            this.comPortLabel = new JadeLabel();
            this.baudRateLabel = new JadeLabel();
            this.dataBitsLabel = new JadeLabel();
            this.dtrEnableCheck = new JadeCheckBox();
            this.rtsEnableCheck = new JadeCheckBox();
            this.baudRateCombo = new JadeComboBox();
            this.connectionTab = new JadeTabControl();
            this.connectionPage = new JadeTabPage();
            this.discardNullCheck = new JadeCheckBox();
            this.receivedBytesThresholLabel = new JadeLabel();
            this.writeTimeoutLabel = new JadeLabel();
            this.writeBufferSizeLabel = new JadeLabel();
            this.parityReplaceLabel = new JadeLabel();
            this.readTimeoutLabel = new JadeLabel();
            this.readBufferSizeLabel = new JadeLabel();
            this.receivedBytesThresholNumeric = new JadeNumericUpDown();
            this.handshakeLabel = new JadeLabel();
            this.writeTimeoutNumeric = new JadeNumericUpDown();
            this.stopBitsCombo = new JadeComboBox();
            this.parityReplaceNumeric = new JadeNumericUpDown();
            this.parityLabel = new JadeLabel();
            this.readTimeoutNumeric = new JadeNumericUpDown();
            this.writeBufferSizeNumeric = new JadeNumericUpDown();
            this.stopBitsLabel = new JadeLabel();
            this.readBufferSizeNumeric = new JadeNumericUpDown();
            this.parityCombo = new JadeComboBox();
            this.handshakeCombo = new JadeComboBox();
            this.encodingLabel = new JadeLabel();
            this.encodingCombo = new JadeComboBox();
            this.newLineLabel = new JadeLabel();
            this.newLineBox = new JadeTextBox();
            this.flowControlLabel = new JadeLabel();
            this.sendingPage = new JadeTabPage();
            this.hexValuesCheckBox = new JadeCheckBox();
            this.autoNewLineCheckBox = new JadeCheckBox();
            this.valueHintLabel = new JadeLabel();
            this.sendValuesLabel = new JadeLabel();
            this.sendTextDataLabel = new JadeLabel();
            this.sendNewLineButton = new JadeButton();
            this.sendValuesDataBox = new JadeTextBox();
            this.sendTextDataBox = new JadeTextBox();
            this.sendValuesButton = new JadeButton();
            this.sendTextButton = new JadeButton();
            this.tabImages = new ImageList(this.components);
            this.logTab = new JadeTabControl();
            this.logPage = new JadeTabPage();
            this.clearLogButton = new JadeButton();
            this.mainMenuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.newToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.qToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.manualToolStripMenuItem = new ToolStripMenuItem();
            this.upgradeLicenceToolStripMenuItem = new ToolStripMenuItem();
            this.sendFeedbackToolStripMenuItem = new ToolStripMenuItem();
            this.visitWebsiteToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.serialStateTimer = new Timer(this.components);
            this.serialStatusStrip = new JadeStatusStrip();
            this.statesStatusLabel = new ToolStripStatusLabel();
            this.ctsStatusLabel = new ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.dsrStatusLabel = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.dcdStatusLabel = new ToolStripStatusLabel();
            this.fillerStatusLabel = new ToolStripStatusLabel();
            this.messageDropDownButton = new ToolStripDropDownButton();
            this.newUpdatesAvailableStatusItem = new ToolStripMenuItem();
            this.expirationMessageStatusItem = new ToolStripMenuItem();
            this.webBanner = new WebBannerPictureBox();
            this.checkForUpdatesWorker = new BackgroundWorker();
            ((ISupportInitialize)(this.comPortNumeric)).BeginInit();
            ((ISupportInitialize)(this.dataBitsNumeric)).BeginInit();
            this.connectionTab.SuspendLayout();
            this.connectionPage.SuspendLayout();
            ((ISupportInitialize)(this.receivedBytesThresholNumeric)).BeginInit();
            ((ISupportInitialize)(this.writeTimeoutNumeric)).BeginInit();
            ((ISupportInitialize)(this.parityReplaceNumeric)).BeginInit();
            ((ISupportInitialize)(this.readTimeoutNumeric)).BeginInit();
            ((ISupportInitialize)(this.writeBufferSizeNumeric)).BeginInit();
            ((ISupportInitialize)(this.readBufferSizeNumeric)).BeginInit();
            this.sendingPage.SuspendLayout();
            this.logTab.SuspendLayout();
            this.logPage.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.serialStatusStrip.SuspendLayout();
            ((ISupportInitialize)(this.webBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // dataBox
            // 
            resources.ApplyResources(this.dataBox, "dataBox");
            this.dataBox.BackColor = SystemColors.Window;
            this.dataBox.BorderStyle = BorderStyle.None;
            this.dataBox.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.dataBox.Name = "dataBox";
            this.dataBox.ReadOnly = true;
            // 
            // connectButton
            // 
            resources.ApplyResources(this.connectButton, "connectButton");
            this.connectButton.Image = Resources.plug;
            this.connectButton.Name = "connectButton";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += this.connectButton_Click;
            // 
            // comPortNumeric
            // 
            resources.ApplyResources(this.comPortNumeric, "comPortNumeric");
            this.comPortNumeric.Name = "comPortNumeric";
            this.comPortNumeric.Value = new Decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // dataBitsNumeric
            // 
            resources.ApplyResources(this.dataBitsNumeric, "dataBitsNumeric");
            this.dataBitsNumeric.Maximum = new Decimal(new int[] {
            8,
            0,
            0,
            0});
            this.dataBitsNumeric.Minimum = new Decimal(new int[] {
            5,
            0,
            0,
            0});
            this.dataBitsNumeric.Name = "dataBitsNumeric";
            this.dataBitsNumeric.Value = new Decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // comPortLabel
            // 
            resources.ApplyResources(this.comPortLabel, "comPortLabel");
            this.comPortLabel.Name = "comPortLabel";
            // 
            // baudRateLabel
            // 
            resources.ApplyResources(this.baudRateLabel, "baudRateLabel");
            this.baudRateLabel.Name = "baudRateLabel";
            // 
            // dataBitsLabel
            // 
            resources.ApplyResources(this.dataBitsLabel, "dataBitsLabel");
            this.dataBitsLabel.Name = "dataBitsLabel";
            // 
            // dtrEnableCheck
            // 
            resources.ApplyResources(this.dtrEnableCheck, "dtrEnableCheck");
            this.dtrEnableCheck.Checked = true;
            this.dtrEnableCheck.CheckState = CheckState.Checked;
            this.dtrEnableCheck.Name = "dtrEnableCheck";
            this.dtrEnableCheck.UseVisualStyleBackColor = true;
            // 
            // rtsEnableCheck
            // 
            resources.ApplyResources(this.rtsEnableCheck, "rtsEnableCheck");
            this.rtsEnableCheck.Checked = true;
            this.rtsEnableCheck.CheckState = CheckState.Checked;
            this.rtsEnableCheck.Name = "rtsEnableCheck";
            this.rtsEnableCheck.UseVisualStyleBackColor = true;
            // 
            // baudRateCombo
            // 
            resources.ApplyResources(this.baudRateCombo, "baudRateCombo");
            this.baudRateCombo.AutoEnumFormat = JadeComboBox.AutoEnumFormatKind.UnderscoreToSpace;
            this.baudRateCombo.FormattingEnabled = true;
            this.baudRateCombo.Items.AddRange(new object[] {
            resources.GetString("baudRateCombo.Items"),
            resources.GetString("baudRateCombo.Items1"),
            resources.GetString("baudRateCombo.Items2"),
            resources.GetString("baudRateCombo.Items3"),
            resources.GetString("baudRateCombo.Items4"),
            resources.GetString("baudRateCombo.Items5"),
            resources.GetString("baudRateCombo.Items6"),
            resources.GetString("baudRateCombo.Items7"),
            resources.GetString("baudRateCombo.Items8"),
            resources.GetString("baudRateCombo.Items9"),
            resources.GetString("baudRateCombo.Items10"),
            resources.GetString("baudRateCombo.Items11"),
            resources.GetString("baudRateCombo.Items12"),
            resources.GetString("baudRateCombo.Items13")});
            this.baudRateCombo.Name = "baudRateCombo";
            // 
            // connectionTab
            // 
            resources.ApplyResources(this.connectionTab, "connectionTab");
            this.connectionTab.Controls.Add(this.connectionPage);
            this.connectionTab.Controls.Add(this.sendingPage);
            this.connectionTab.ImageList = this.tabImages;
            this.connectionTab.Name = "connectionTab";
            this.connectionTab.SelectedIndex = 0;
            // 
            // connectionPage
            // 
            resources.ApplyResources(this.connectionPage, "connectionPage");
            this.connectionPage.Controls.Add(this.discardNullCheck);
            this.connectionPage.Controls.Add(this.receivedBytesThresholLabel);
            this.connectionPage.Controls.Add(this.writeTimeoutLabel);
            this.connectionPage.Controls.Add(this.writeBufferSizeLabel);
            this.connectionPage.Controls.Add(this.parityReplaceLabel);
            this.connectionPage.Controls.Add(this.readTimeoutLabel);
            this.connectionPage.Controls.Add(this.readBufferSizeLabel);
            this.connectionPage.Controls.Add(this.receivedBytesThresholNumeric);
            this.connectionPage.Controls.Add(this.handshakeLabel);
            this.connectionPage.Controls.Add(this.writeTimeoutNumeric);
            this.connectionPage.Controls.Add(this.stopBitsCombo);
            this.connectionPage.Controls.Add(this.parityReplaceNumeric);
            this.connectionPage.Controls.Add(this.parityLabel);
            this.connectionPage.Controls.Add(this.readTimeoutNumeric);
            this.connectionPage.Controls.Add(this.writeBufferSizeNumeric);
            this.connectionPage.Controls.Add(this.stopBitsLabel);
            this.connectionPage.Controls.Add(this.readBufferSizeNumeric);
            this.connectionPage.Controls.Add(this.parityCombo);
            this.connectionPage.Controls.Add(this.handshakeCombo);
            this.connectionPage.Controls.Add(this.encodingLabel);
            this.connectionPage.Controls.Add(this.encodingCombo);
            this.connectionPage.Controls.Add(this.newLineLabel);
            this.connectionPage.Controls.Add(this.newLineBox);
            this.connectionPage.Controls.Add(this.flowControlLabel);
            this.connectionPage.Controls.Add(this.comPortLabel);
            this.connectionPage.Controls.Add(this.comPortNumeric);
            this.connectionPage.Controls.Add(this.rtsEnableCheck);
            this.connectionPage.Controls.Add(this.dataBitsNumeric);
            this.connectionPage.Controls.Add(this.dtrEnableCheck);
            this.connectionPage.Controls.Add(this.baudRateCombo);
            this.connectionPage.Controls.Add(this.baudRateLabel);
            this.connectionPage.Controls.Add(this.dataBitsLabel);
            this.connectionPage.Name = "connectionPage";
            // 
            // discardNullCheck
            // 
            resources.ApplyResources(this.discardNullCheck, "discardNullCheck");
            this.discardNullCheck.Name = "discardNullCheck";
            this.discardNullCheck.UseVisualStyleBackColor = true;
            // 
            // receivedBytesThresholLabel
            // 
            resources.ApplyResources(this.receivedBytesThresholLabel, "receivedBytesThresholLabel");
            this.receivedBytesThresholLabel.Name = "receivedBytesThresholLabel";
            // 
            // writeTimeoutLabel
            // 
            resources.ApplyResources(this.writeTimeoutLabel, "writeTimeoutLabel");
            this.writeTimeoutLabel.Name = "writeTimeoutLabel";
            // 
            // writeBufferSizeLabel
            // 
            resources.ApplyResources(this.writeBufferSizeLabel, "writeBufferSizeLabel");
            this.writeBufferSizeLabel.Name = "writeBufferSizeLabel";
            // 
            // parityReplaceLabel
            // 
            resources.ApplyResources(this.parityReplaceLabel, "parityReplaceLabel");
            this.parityReplaceLabel.Name = "parityReplaceLabel";
            // 
            // readTimeoutLabel
            // 
            resources.ApplyResources(this.readTimeoutLabel, "readTimeoutLabel");
            this.readTimeoutLabel.Name = "readTimeoutLabel";
            // 
            // readBufferSizeLabel
            // 
            resources.ApplyResources(this.readBufferSizeLabel, "readBufferSizeLabel");
            this.readBufferSizeLabel.Name = "readBufferSizeLabel";
            // 
            // receivedBytesThresholNumeric
            // 
            resources.ApplyResources(this.receivedBytesThresholNumeric, "receivedBytesThresholNumeric");
            this.receivedBytesThresholNumeric.Maximum = new Decimal(new int[] {
            Int32.MaxValue,
            0,
            0,
            0});
            this.receivedBytesThresholNumeric.Name = "receivedBytesThresholNumeric";
            this.receivedBytesThresholNumeric.Value = new Decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // handshakeLabel
            // 
            resources.ApplyResources(this.handshakeLabel, "handshakeLabel");
            this.handshakeLabel.Name = "handshakeLabel";
            // 
            // writeTimeoutNumeric
            // 
            resources.ApplyResources(this.writeTimeoutNumeric, "writeTimeoutNumeric");
            this.writeTimeoutNumeric.Maximum = new Decimal(new int[] {
            Int32.MaxValue,
            0,
            0,
            0});
            this.writeTimeoutNumeric.Minimum = new Decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.writeTimeoutNumeric.Name = "writeTimeoutNumeric";
            this.writeTimeoutNumeric.Value = new Decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            // 
            // stopBitsCombo
            // 
            resources.ApplyResources(this.stopBitsCombo, "stopBitsCombo");
            this.stopBitsCombo.AutoEnumFormat = JadeComboBox.AutoEnumFormatKind.UnderscoreToSpace;
            this.stopBitsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.stopBitsCombo.FormattingEnabled = true;
            this.stopBitsCombo.Name = "stopBitsCombo";
            // 
            // parityReplaceNumeric
            // 
            resources.ApplyResources(this.parityReplaceNumeric, "parityReplaceNumeric");
            this.parityReplaceNumeric.Maximum = new Decimal(new int[] {
            255,
            0,
            0,
            0});
            this.parityReplaceNumeric.Name = "parityReplaceNumeric";
            this.parityReplaceNumeric.Value = new Decimal(new int[] {
            63,
            0,
            0,
            0});
            // 
            // parityLabel
            // 
            resources.ApplyResources(this.parityLabel, "parityLabel");
            this.parityLabel.Name = "parityLabel";
            // 
            // readTimeoutNumeric
            // 
            resources.ApplyResources(this.readTimeoutNumeric, "readTimeoutNumeric");
            this.readTimeoutNumeric.Maximum = new Decimal(new int[] {
            Int32.MaxValue,
            0,
            0,
            0});
            this.readTimeoutNumeric.Minimum = new Decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.readTimeoutNumeric.Name = "readTimeoutNumeric";
            this.readTimeoutNumeric.Value = new Decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            // 
            // writeBufferSizeNumeric
            // 
            resources.ApplyResources(this.writeBufferSizeNumeric, "writeBufferSizeNumeric");
            this.writeBufferSizeNumeric.Maximum = new Decimal(new int[] {
            Int32.MaxValue,
            0,
            0,
            0});
            this.writeBufferSizeNumeric.Minimum = new Decimal(new int[] {
            1,
            0,
            0,
            0});
            this.writeBufferSizeNumeric.Name = "writeBufferSizeNumeric";
            this.writeBufferSizeNumeric.Value = new Decimal(new int[] {
            2048,
            0,
            0,
            0});
            // 
            // stopBitsLabel
            // 
            resources.ApplyResources(this.stopBitsLabel, "stopBitsLabel");
            this.stopBitsLabel.Name = "stopBitsLabel";
            // 
            // readBufferSizeNumeric
            // 
            resources.ApplyResources(this.readBufferSizeNumeric, "readBufferSizeNumeric");
            this.readBufferSizeNumeric.Maximum = new Decimal(new int[] {
            Int32.MaxValue,
            0,
            0,
            0});
            this.readBufferSizeNumeric.Minimum = new Decimal(new int[] {
            1,
            0,
            0,
            0});
            this.readBufferSizeNumeric.Name = "readBufferSizeNumeric";
            this.readBufferSizeNumeric.Value = new Decimal(new int[] {
            4096,
            0,
            0,
            0});
            // 
            // parityCombo
            // 
            resources.ApplyResources(this.parityCombo, "parityCombo");
            this.parityCombo.AutoEnumFormat = JadeComboBox.AutoEnumFormatKind.UnderscoreToSpace;
            this.parityCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.parityCombo.FormattingEnabled = true;
            this.parityCombo.Name = "parityCombo";
            // 
            // handshakeCombo
            // 
            resources.ApplyResources(this.handshakeCombo, "handshakeCombo");
            this.handshakeCombo.AutoEnumFormat = JadeComboBox.AutoEnumFormatKind.UnderscoreToSpace;
            this.handshakeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.handshakeCombo.FormattingEnabled = true;
            this.handshakeCombo.Name = "handshakeCombo";
            // 
            // encodingLabel
            // 
            resources.ApplyResources(this.encodingLabel, "encodingLabel");
            this.encodingLabel.Name = "encodingLabel";
            // 
            // encodingCombo
            // 
            resources.ApplyResources(this.encodingCombo, "encodingCombo");
            this.encodingCombo.AutoEnumFormat = JadeComboBox.AutoEnumFormatKind.UnderscoreToSpace;
            this.encodingCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.encodingCombo.FormattingEnabled = true;
            this.encodingCombo.Name = "encodingCombo";
            // 
            // newLineLabel
            // 
            resources.ApplyResources(this.newLineLabel, "newLineLabel");
            this.newLineLabel.Name = "newLineLabel";
            // 
            // newLineBox
            // 
            resources.ApplyResources(this.newLineBox, "newLineBox");
            this.newLineBox.BackColor = Color.White;
            this.newLineBox.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.newLineBox.Name = "newLineBox";
            // 
            // flowControlLabel
            // 
            resources.ApplyResources(this.flowControlLabel, "flowControlLabel");
            this.flowControlLabel.Name = "flowControlLabel";
            // 
            // sendingPage
            // 
            resources.ApplyResources(this.sendingPage, "sendingPage");
            this.sendingPage.Controls.Add(this.hexValuesCheckBox);
            this.sendingPage.Controls.Add(this.autoNewLineCheckBox);
            this.sendingPage.Controls.Add(this.valueHintLabel);
            this.sendingPage.Controls.Add(this.sendValuesLabel);
            this.sendingPage.Controls.Add(this.sendTextDataLabel);
            this.sendingPage.Controls.Add(this.sendNewLineButton);
            this.sendingPage.Controls.Add(this.sendValuesDataBox);
            this.sendingPage.Controls.Add(this.sendTextDataBox);
            this.sendingPage.Controls.Add(this.sendValuesButton);
            this.sendingPage.Controls.Add(this.sendTextButton);
            this.sendingPage.Name = "sendingPage";
            // 
            // hexValuesCheckBox
            // 
            resources.ApplyResources(this.hexValuesCheckBox, "hexValuesCheckBox");
            this.hexValuesCheckBox.Checked = true;
            this.hexValuesCheckBox.CheckState = CheckState.Checked;
            this.hexValuesCheckBox.Name = "hexValuesCheckBox";
            this.hexValuesCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoNewLineCheckBox
            // 
            resources.ApplyResources(this.autoNewLineCheckBox, "autoNewLineCheckBox");
            this.autoNewLineCheckBox.Checked = true;
            this.autoNewLineCheckBox.CheckState = CheckState.Checked;
            this.autoNewLineCheckBox.Name = "autoNewLineCheckBox";
            this.autoNewLineCheckBox.UseVisualStyleBackColor = true;
            // 
            // valueHintLabel
            // 
            resources.ApplyResources(this.valueHintLabel, "valueHintLabel");
            this.valueHintLabel.Name = "valueHintLabel";
            // 
            // sendValuesLabel
            // 
            resources.ApplyResources(this.sendValuesLabel, "sendValuesLabel");
            this.sendValuesLabel.Name = "sendValuesLabel";
            // 
            // sendTextDataLabel
            // 
            resources.ApplyResources(this.sendTextDataLabel, "sendTextDataLabel");
            this.sendTextDataLabel.Name = "sendTextDataLabel";
            // 
            // sendNewLineButton
            // 
            resources.ApplyResources(this.sendNewLineButton, "sendNewLineButton");
            this.sendNewLineButton.Name = "sendNewLineButton";
            this.sendNewLineButton.UseVisualStyleBackColor = true;
            this.sendNewLineButton.Click += this.sendNewLineButton_Click;
            // 
            // sendValuesDataBox
            // 
            resources.ApplyResources(this.sendValuesDataBox, "sendValuesDataBox");
            this.sendValuesDataBox.BackColor = Color.White;
            this.sendValuesDataBox.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.sendValuesDataBox.Name = "sendValuesDataBox";
            // 
            // sendTextDataBox
            // 
            resources.ApplyResources(this.sendTextDataBox, "sendTextDataBox");
            this.sendTextDataBox.BackColor = Color.White;
            this.sendTextDataBox.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.sendTextDataBox.Name = "sendTextDataBox";
            // 
            // sendValuesButton
            // 
            resources.ApplyResources(this.sendValuesButton, "sendValuesButton");
            this.sendValuesButton.Name = "sendValuesButton";
            this.sendValuesButton.UseVisualStyleBackColor = true;
            this.sendValuesButton.Click += this.sendValuesButton_Click;
            // 
            // sendTextButton
            // 
            resources.ApplyResources(this.sendTextButton, "sendTextButton");
            this.sendTextButton.Name = "sendTextButton";
            this.sendTextButton.UseVisualStyleBackColor = true;
            this.sendTextButton.Click += this.sendTextButton_Click;
            // 
            // tabImages
            // 
            this.tabImages.ImageStream = ((ImageListStreamer)(resources.GetObject("tabImages.ImageStream")));
            this.tabImages.TransparentColor = Color.Transparent;
            this.tabImages.Images.SetKeyName(0, "data_connection.png");
            this.tabImages.Images.SetKeyName(1, "signal_flag_blue.png");
            this.tabImages.Images.SetKeyName(2, "arrow_right_blue.png");
            this.tabImages.Images.SetKeyName(3, "document_notebook.png");
            // 
            // logTab
            // 
            resources.ApplyResources(this.logTab, "logTab");
            this.logTab.Controls.Add(this.logPage);
            this.logTab.ImageList = this.tabImages;
            this.logTab.Name = "logTab";
            this.logTab.SelectedIndex = 0;
            // 
            // logPage
            // 
            resources.ApplyResources(this.logPage, "logPage");
            this.logPage.Controls.Add(this.clearLogButton);
            this.logPage.Controls.Add(this.dataBox);
            this.logPage.Name = "logPage";
            // 
            // clearLogButton
            // 
            resources.ApplyResources(this.clearLogButton, "clearLogButton");
            this.clearLogButton.Image = Resources.eraser;
            this.clearLogButton.Name = "clearLogButton";
            this.clearLogButton.UseVisualStyleBackColor = true;
            this.clearLogButton.Click += this.clearLogButton_Click;
            // 
            // mainMenuStrip
            // 
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.qToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // newToolStripMenuItem
            // 
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Click += this.newToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // exitToolStripMenuItem
            // 
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += this.exitToolStripMenuItem_Click;
            // 
            // qToolStripMenuItem
            // 
            resources.ApplyResources(this.qToolStripMenuItem, "qToolStripMenuItem");
            this.qToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
            this.qToolStripMenuItem.Image = Resources.Q16x16;
            this.qToolStripMenuItem.Name = "qToolStripMenuItem";
            this.qToolStripMenuItem.Click += this.qToolStripMenuItem_Click;
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.manualToolStripMenuItem,
            this.upgradeLicenceToolStripMenuItem,
            this.sendFeedbackToolStripMenuItem,
            this.visitWebsiteToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // manualToolStripMenuItem
            // 
            resources.ApplyResources(this.manualToolStripMenuItem, "manualToolStripMenuItem");
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            this.manualToolStripMenuItem.Click += this.manualToolStripMenuItem_Click;
            // 
            // upgradeLicenceToolStripMenuItem
            // 
            resources.ApplyResources(this.upgradeLicenceToolStripMenuItem, "upgradeLicenceToolStripMenuItem");
            this.upgradeLicenceToolStripMenuItem.Name = "upgradeLicenceToolStripMenuItem";
            this.upgradeLicenceToolStripMenuItem.Click += this.upgradeLicenceToolStripMenuItem_Click;
            // 
            // sendFeedbackToolStripMenuItem
            // 
            resources.ApplyResources(this.sendFeedbackToolStripMenuItem, "sendFeedbackToolStripMenuItem");
            this.sendFeedbackToolStripMenuItem.Name = "sendFeedbackToolStripMenuItem";
            this.sendFeedbackToolStripMenuItem.Click += this.sendFeedbackToolStripMenuItem_Click;
            // 
            // visitWebsiteToolStripMenuItem
            // 
            resources.ApplyResources(this.visitWebsiteToolStripMenuItem, "visitWebsiteToolStripMenuItem");
            this.visitWebsiteToolStripMenuItem.Name = "visitWebsiteToolStripMenuItem";
            this.visitWebsiteToolStripMenuItem.Click += this.visitWebsiteToolStripMenuItem_Click;
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += this.aboutToolStripMenuItem_Click;
            // 
            // serialStateTimer
            // 
            this.serialStateTimer.Tick += this.serialStateTimer_Tick;
            // 
            // serialStatusStrip
            // 
            resources.ApplyResources(this.serialStatusStrip, "serialStatusStrip");
            this.serialStatusStrip.BackColor = Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.serialStatusStrip.Items.AddRange(new ToolStripItem[] {
            this.statesStatusLabel,
            this.ctsStatusLabel,
            this.toolStripStatusLabel1,
            this.dsrStatusLabel,
            this.toolStripStatusLabel2,
            this.dcdStatusLabel,
            this.fillerStatusLabel,
            this.messageDropDownButton});
            this.serialStatusStrip.Name = "serialStatusStrip";
            // 
            // statesStatusLabel
            // 
            resources.ApplyResources(this.statesStatusLabel, "statesStatusLabel");
            this.statesStatusLabel.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.statesStatusLabel.Name = "statesStatusLabel";
            // 
            // ctsStatusLabel
            // 
            resources.ApplyResources(this.ctsStatusLabel, "ctsStatusLabel");
            this.ctsStatusLabel.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.ctsStatusLabel.Name = "ctsStatusLabel";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // dsrStatusLabel
            // 
            resources.ApplyResources(this.dsrStatusLabel, "dsrStatusLabel");
            this.dsrStatusLabel.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.dsrStatusLabel.Name = "dsrStatusLabel";
            // 
            // toolStripStatusLabel2
            // 
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            this.toolStripStatusLabel2.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            // 
            // dcdStatusLabel
            // 
            resources.ApplyResources(this.dcdStatusLabel, "dcdStatusLabel");
            this.dcdStatusLabel.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.dcdStatusLabel.Name = "dcdStatusLabel";
            // 
            // fillerStatusLabel
            // 
            resources.ApplyResources(this.fillerStatusLabel, "fillerStatusLabel");
            this.fillerStatusLabel.ForeColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.fillerStatusLabel.Name = "fillerStatusLabel";
            this.fillerStatusLabel.Spring = true;
            // 
            // messageDropDownButton
            // 
            resources.ApplyResources(this.messageDropDownButton, "messageDropDownButton");
            this.messageDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.messageDropDownButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.newUpdatesAvailableStatusItem,
            this.expirationMessageStatusItem});
            this.messageDropDownButton.Name = "messageDropDownButton";
            // 
            // newUpdatesAvailableStatusItem
            // 
            resources.ApplyResources(this.newUpdatesAvailableStatusItem, "newUpdatesAvailableStatusItem");
            this.newUpdatesAvailableStatusItem.Name = "newUpdatesAvailableStatusItem";
            this.newUpdatesAvailableStatusItem.Click += this.newUpdatesAvailableStatusItem_Click;
            // 
            // expirationMessageStatusItem
            // 
            resources.ApplyResources(this.expirationMessageStatusItem, "expirationMessageStatusItem");
            this.expirationMessageStatusItem.Name = "expirationMessageStatusItem";
            this.expirationMessageStatusItem.Click += this.expirationMessageStatusItem_Click;
            // 
            // webBanner
            // 
            resources.ApplyResources(this.webBanner, "webBanner");
            this.webBanner.IntervalSeconds = 60;
            this.webBanner.Name = "webBanner";
            this.webBanner.TabStop = false;
            this.webBanner.VisibleOnException = false;
            // 
            // checkForUpdatesWorker
            // 
            this.checkForUpdatesWorker.DoWork += this.checkForUpdatesWorker_DoWork;
            this.checkForUpdatesWorker.RunWorkerCompleted += this.checkForUpdatesWorker_RunWorkerCompleted;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.webBanner);
            this.Controls.Add(this.serialStatusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.logTab);
            this.Controls.Add(this.connectionTab);
            this.Name = "MainForm";
            this.FormClosing += this.MainForm_FormClosing;
            this.Load += this.MainForm_Load;
            ((ISupportInitialize)(this.comPortNumeric)).EndInit();
            ((ISupportInitialize)(this.dataBitsNumeric)).EndInit();
            this.connectionTab.ResumeLayout(false);
            this.connectionPage.ResumeLayout(false);
            this.connectionPage.PerformLayout();
            ((ISupportInitialize)(this.receivedBytesThresholNumeric)).EndInit();
            ((ISupportInitialize)(this.writeTimeoutNumeric)).EndInit();
            ((ISupportInitialize)(this.parityReplaceNumeric)).EndInit();
            ((ISupportInitialize)(this.readTimeoutNumeric)).EndInit();
            ((ISupportInitialize)(this.writeBufferSizeNumeric)).EndInit();
            ((ISupportInitialize)(this.readBufferSizeNumeric)).EndInit();
            this.sendingPage.ResumeLayout(false);
            this.sendingPage.PerformLayout();
            this.logTab.ResumeLayout(false);
            this.logPage.ResumeLayout(false);
            this.logPage.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.serialStatusStrip.ResumeLayout(false);
            this.serialStatusStrip.PerformLayout();
            ((ISupportInitialize)(this.webBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
