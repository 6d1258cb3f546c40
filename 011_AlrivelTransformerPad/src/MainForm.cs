/*
 * Runs the main window of a query workbench. The user types an expression into expressionBox and
 * picks a processor kind in methodCombo. optionPanel holds exactly one control for that kind, and
 * an IParameterable control there supplies the parameters. Executing hands the kind, the text and
 * those parameters to Processor and writes the result, or the chain of exception messages, into
 * the read-only sinkBox. Load fills methodCombo, and selecting its first item builds the option
 * control, so execution and example loading depend on Load having run. A background worker asks an
 * external updater for updates at startup, and the status strip reveals update and licence notices
 * only when they apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Reflection;

using Alrivel.Jade;

using Alrivel.Menhir.Log;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Utils;
using Alrivel.Jade.Pebbles.Object;
using Alrivel.Menhir;
using Alrivel.Menhir.Base;


namespace Alrivel.TransformerPad
{
    public partial class MainForm : JadeForm, ILicenceExpirationWarning
    {
        /// <summary>
        /// Backing field for ShowWorkingProgress; it only records the last value set, and the
        /// property's setter does the visible work.
        /// </summary>
        private bool _showWorkingProgress;

        public MainForm()
        {
            // Designer setup must come first because InitializeForm touches the status items, the
            // worker and the banner created there.
            InitializeComponent();
            InitializeForm();
        }


        #region private Properties

        /// <summary>
        /// Path to Updater.exe inside an "Updater" folder next to the entry assembly, so it follows
        /// wherever the program was installed rather than the current directory.
        /// </summary>
        private String UpdateApplicationPath
        {
            get
            {
                return IOHelper.MultiPathCombine(
                    System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
                    "Updater",
                    "Updater.exe");
            }
        }

        #endregion

        #region private Helper

        /// <summary>
        /// Hides every notice and the progress bar until something makes them relevant, then starts
        /// the update check and hides the advert banner.
        /// </summary>
        private void InitializeForm()
        {
            this.newUpdatesAvailableStatusItem.Visible = false;

            this.expirationMessageStatusItem.Visible = false;
            this.messageDropDownButton.Visible = false;

            this.mainProgressBar.Visible = false;

            // Tools > Clean query does the job of the toolbar's Clean format button.
            this.cleanQueryToolStripMenuItem.Click += new EventHandler(this.cleanFormatToolStripButton_Click);

            // The check runs on a worker thread because HasNewUpdates blocks until the updater
            // process exits.
            this.checkForUpdatesWorker.RunWorkerAsync();

            // The banner starts hidden; only a StartAdvertising call shows it.
            this.StopAdvertising();
        }

        /// <summary>
        /// Hides the banner and stops its rotation; it is used at startup and after a successful
        /// licence upgrade.
        /// </summary>
        public void StopAdvertising()
        {
            this.webBanner.Visible = false;
            this.webBanner.Stop();
        }

        /// <summary>
        /// Visible and Start come after FillWebImages, so if fetching the image list throws, the
        /// catch leaves the banner hidden instead of showing it empty.
        /// </summary>
        public void StartAdvertising()
        {
            try
            {
                webBanner.WebImages.Clear();
                webBanner.FillWebImages(new Uri("http://www.publisher.example/go.php?request=advdef"));
                webBanner.Visible = true;
                webBanner.IntervalSeconds = 60;
                webBanner.Start();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        /// <summary>
        /// The whole text must match after lower-casing, so "Lets Play!" matches but the same words
        /// with a trailing newline or space do not.
        /// </summary>
        private bool IsEasterEgg(String text)
        {
            return text.ToLower() == "lets play!";
        }

        /// <summary>
        /// Runs the selected processor over expressionBox and replaces sinkBox with its output, or
        /// with the error messages if it throws.
        /// </summary>
        private void ExecuteCurrentSelection()
        {


            // The special text opens the game dialog and returns before sinkBox is cleared, so
            // earlier output stays.
            if (IsEasterEgg(expressionBox.Text))
            {
                new GameForm().ShowDialog();
                return;
            }


            // Cleared first because the error path appends messages and would otherwise mix them
            // with old output.
            sinkBox.Text = string.Empty;

            try
            {
                ShowWorkingProgress = true;

                // The option control is the panel's single child, put there by
                // methodCombo_SelectedIndexChanged; if it does not implement IParameterable
                // nothing is processed and sinkBox stays empty.
                IParameterable par = optionPanel.Controls[0] as IParameterable;

                if (par != null)
                {

                    Processor processor = new Processor();
                    var type = this.ParseProcessorType();
                    sinkBox.Text = processor.Process(type, expressionBox.Text, par.Parameters);
                }
            }
            catch (Exception ex)
            {
                // Walks the InnerException chain so each nested cause gets a line; an outer "A"
                // wrapping an inner "B" gives "A", newline, "B", newline.
                Exception innerException = ex;
                while (innerException != null)
                {
                    this.sinkBox.Text += innerException.Message;
                    this.sinkBox.Text += Environment.NewLine;
                    innerException = innerException.InnerException;
                }      
                
            }
            finally
            {
                // In finally so the wait cursor and progress bar are reset even when processing
                // throws.
                ShowWorkingProgress = false;
            }
        }

        /// <summary>
        /// Setting true shows a marquee bar and the wait cursor; setting false restores block
        /// style, hides the bar and resets the cursor.
        /// </summary>
        public Boolean ShowWorkingProgress
        {
            get { return _showWorkingProgress; }
            set
            {
                _showWorkingProgress = value;
                if (_showWorkingProgress)
                {
                    this.Cursor = Cursors.WaitCursor;
                    mainProgressBar.Style = ProgressBarStyle.Marquee;
                    mainProgressBar.Visible = true;
                }
                else
                {
                    mainProgressBar.Style = ProgressBarStyle.Blocks;
                    mainProgressBar.Visible = false;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        #endregion

        #region global Helper


        /// <summary>
        /// Called through ILicenceExpirationWarning; the cast truncates, so 2.9 remaining days
        /// reads as 2 days.
        /// </summary>
        public void ShowLicenceWarning(TimeSpan delta)
        {
            this.expirationMessageStatusItem.Visible = true;
            this.expirationMessageStatusItem.Text = String.Format("Your licence will expire in {0} days.", (int)delta.TotalDays);
            // The drop-down button holding the notices is shown as well, since InitializeForm hid
            // it.
            this.messageDropDownButton.Visible = true;
        }

        /// <summary>
        /// Reveals the update notice and its drop-down; the click handler on that notice launches
        /// the updater.
        /// </summary>
        public void ShowNewUpdateAvailableWarning()
        {
            this.newUpdatesAvailableStatusItem.Visible = true;
            this.messageDropDownButton.Visible = true;
        }

        /// <summary>
        /// Runs the updater with "-hasupdates -silent" and waits for it to exit; exit code 2 is
        /// read as updates being available, any other code or a missing updater means none.
        /// </summary>
        private Boolean HasNewUpdates()
        {
            if (File.Exists(UpdateApplicationPath))
            {
                Process exportProcess = Process.Start(UpdateApplicationPath, "-hasupdates -silent");
                exportProcess.WaitForExit();
                return exportProcess.ExitCode == 2;
            }
            return false;           
        }

        /// <summary>
        /// Closing the main form ends the session like the title bar close button.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Null is returned when the dialog is cancelled or reading fails, so that callers keep the
        /// box's text.
        /// </summary>
        public static String OpenContent()
        {
            String strContent = null;
            
            try
            {
                // A fresh dialog each call, so it does not remember the last folder through this
                // object.
                OpenFileDialog fileDialog = new OpenFileDialog();
                DialogResult result = fileDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // StreamReader picks the encoding from a byte order mark and otherwise reads
                    // UTF-8.
                    using (StreamReader reader = new StreamReader(File.OpenRead(fileDialog.FileName)))
                    {
                        strContent = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }

            return strContent;
        }

        /// <summary>
        /// Writes content to a user-chosen file; cancelling does nothing and any failure is shown
        /// in an error dialog.
        /// </summary>
        public static void SaveContent(String content)
        {
            try
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                DialogResult result = fileDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // File.Create truncates an existing file, so the text replaces the old
                    // contents instead of overwriting only the start.
                    using (StreamWriter writer = new StreamWriter(File.Create(fileDialog.FileName)))
                    {
                        writer.Write(content);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// Reformats XML text with three-space indents and one attribute per line; malformed input
        /// throws XmlException to the caller.
        /// </summary>
        public static String ReorganizeXmlContent(String xmlContent)
        {
            MemoryStream memStream = new MemoryStream();
            XmlWriterSettings setting = new XmlWriterSettings();
            setting.Indent = true;
            // Entitize writes line breaks inside text and attribute values as character
            // references, so the added indentation does not change their content.
            setting.NewLineHandling = NewLineHandling.Entitize;
            setting.NewLineOnAttributes = true;
            setting.IndentChars = "   ";

            using (XmlWriter xmlWriter = XmlWriter.Create(memStream, setting))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, loading does not fetch DTDs or other external references the
                // text names.
                document.XmlResolver = null;
                document.LoadXml(xmlContent);
                document.WriteContentTo(xmlWriter);
            }
            // Disposing the writer above flushes it; the stream must then be rewound because
            // writing left its position at the end.
            memStream.Seek(0, SeekOrigin.Begin);

            // The reader detects and drops the byte order mark the writer emits, so the returned
            // string starts with markup.
            StreamReader reader = new StreamReader(memStream);

            return reader.ReadToEnd();
        }

        #endregion

        #region Events

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            this.expressionBox.Text = string.Empty;
        }

        /// <summary>
        /// The ?? keeps the current text when OpenContent returns null after a cancel or failure.
        /// </summary>
        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            this.expressionBox.Text = MainForm.OpenContent() ?? this.expressionBox.Text;
        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            MainForm.SaveContent(this.expressionBox.Text);
        }

        private void sourceSave_Click(object sender, EventArgs e)
        {
            
        }

        private void sinkNew_Click(object sender, EventArgs e)
        {
            this.sinkBox.Text = string.Empty;
        }

        private void sinkSave_Click(object sender, EventArgs e)
        {
            MainForm.SaveContent(this.sinkBox.Text);
        }       
      
        private void executeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteCurrentSelection();
        }

        private void executeToolStripButton_Click(object sender, EventArgs e)
        {
            ExecuteCurrentSelection();
        }             

        /// <summary>
        /// Reformats the output box as XML when possible; if the output is not XML the exception is
        /// dropped and the text stays as it was.
        /// </summary>
        private void sinkTryReorganize_Click(object sender, EventArgs e)
        {
            try
            {
                this.sinkBox.Text = MainForm.ReorganizeXmlContent(this.sinkBox.Text);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the designer's string items with TextValueTagItem entries carrying each
        /// Processor.ProcessorType value, which ParseProcessorType relies on when it casts
        /// SelectedItem.
        /// </summary>
        private void FillMethodCombo()
        {
            methodCombo.Items.Clear();

            // Enum.GetValues returns values in numeric order, so the first item is the
            // lowest-valued type.
            IEnumerable<Processor.ProcessorType> values = Enum.GetValues(typeof(Processor.ProcessorType)).Cast<Processor.ProcessorType>();
            foreach (Processor.ProcessorType value in values)
            {
                String name = Enum.GetName(typeof(Processor.ProcessorType), value);
                TextValueTagItem comboItem = new TextValueTagItem(name, value, null);
                methodCombo.Items.Add(comboItem);
            }
            // Setting the index raises SelectedIndexChanged, which builds the option control in
            // optionPanel for the first type.
            methodCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// The combo is filled on Load rather than in the constructor, so the option panel exists
        /// only from Load onward.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.FillMethodCombo();
        }

        /// <summary>
        /// With text selected, Tab indents each touched line with a tab and Shift+Tab removes one
        /// tab or up to four spaces, instead of replacing the selection with a tab.
        /// </summary>
        private void expressionBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (!String.IsNullOrEmpty(expressionBox.SelectedText))
                {
                    Int32 startpos = expressionBox.SelectionStart;
                    Int32 endpos = expressionBox.SelectionStart + expressionBox.SelectedText.Length;

                    // Unifies line breaks to "\n" so the index searches below see one character
                    // per break.
                    expressionBox.Text = expressionBox.Text.Replace("\r\n", "\n");

                    // Widens the range to whole lines: for "ab\ncd\nef" with "b\nc" selected
                    // (start 1, end 4) the backward search finds nothing, so start becomes 0.
                    Int32 posFirst = expressionBox.Text.LastIndexOf('\n', startpos);
                    if (posFirst == -1) { startpos = 0; } else { startpos = posFirst + 1; }

                    // Searching from end-1 keeps a selection ending just after a break from taking
                    // in the next line; in the example index 5 is found, so end becomes 6 and the
                    // range is "ab\ncd\n".
                    Int32 posLast = expressionBox.Text.IndexOf('\n', endpos - 1);
                    if (posLast == -1) { endpos = expressionBox.Text.Length; } else { endpos = posLast + 1; }

                    StringReader reader = new StringReader(expressionBox.Text.Substring(startpos, endpos - startpos));
                    StringWriter writer = new StringWriter();
                    // "\n" as line ending keeps the rewritten block consistent with the unified
                    // text.
                    writer.NewLine = "\n";

                    String data = reader.ReadLine();
                    while (data != null)
                    {
                        if (e.Shift)
                        {
                            // Checks a tab first, then four, three, two and one spaces, so at most
                            // one indent level is removed per line.
                            if (data.StartsWith("\t", StringComparison.Ordinal)) { data = data.Remove(0, 1); }
                            else if (data.StartsWith("    ", StringComparison.Ordinal)) { data = data.Remove(0, 4); }
                            else if (data.StartsWith("   ", StringComparison.Ordinal)) { data = data.Remove(0, 3); }
                            else if (data.StartsWith("  ", StringComparison.Ordinal)) { data = data.Remove(0, 2); }
                            else if (data.StartsWith(" ", StringComparison.Ordinal)) { data = data.Remove(0, 1); }
                        }
                        else
                        {
                            data = data.Insert(0, "\t");
                        }
                        writer.WriteLine(data);
                        data = reader.ReadLine();
                    }
                    String result = writer.ToString();

                    // Replaces the original lines with the rewritten block; in the example
                    // "\tab\n\tcd\n" (8 characters) goes in at 0.
                    expressionBox.Text = expressionBox.Text.Remove(startpos, endpos - startpos);
                    expressionBox.Text = expressionBox.Text.Insert(startpos, result);

                    // Selects the block minus its final line break (0 to 7 in the example) so a
                    // repeated Tab acts on the same lines.
                    expressionBox.Select(startpos, result.Length - 1);

                    // Suppressing the key stops the box from also inserting a tab in place of the
                    // selection.
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            LoadExampleData();
        }

        /// <summary>
        /// Fills both inputs with a sample for the selected type: the bookstore XML goes to the
        /// option control as source data, and a matching query goes into expressionBox.
        /// </summary>
        private void LoadExampleData()
        {
            StringBuilder sourceBuilder = new StringBuilder();
            StringBuilder xmlSourceBuilder = new StringBuilder();

            xmlSourceBuilder.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            xmlSourceBuilder.AppendLine("<bookstore>");
            xmlSourceBuilder.AppendLine("  <book category=\"Children\">");
            xmlSourceBuilder.AppendLine("    <title>Harry Potter</title>");
            xmlSourceBuilder.AppendLine("    <author>J K. Rowling</author>");
            xmlSourceBuilder.AppendLine("    <year>2005</year>");
            xmlSourceBuilder.AppendLine("    <price>29.99</price>");
            xmlSourceBuilder.AppendLine("  </book>");
            xmlSourceBuilder.AppendLine("  <book category=\"Web\">");
            xmlSourceBuilder.AppendLine("    <title>Learning XML</title>");
            xmlSourceBuilder.AppendLine("    <author>Erik T. Ray</author>");
            xmlSourceBuilder.AppendLine("    <year>2003</year>");
            xmlSourceBuilder.AppendLine("    <price>39.95</price>");
            xmlSourceBuilder.AppendLine("  </book>");
            xmlSourceBuilder.AppendLine("</bookstore>");

            // Get selected processor type
            Processor.ProcessorType type = this.ParseProcessorType();                                   

            // Each branch writes a query that works against the bookstore sample; a type with no
            // branch gets a notice in the expression box instead.
            if(type == Processor.ProcessorType.XPath)
            {              
                sourceBuilder.AppendLine("// Get all prices of books with categorie Web release in the year 2000 or later");
                sourceBuilder.AppendLine("./bookstore/book[@category = 'Web' and year >= 2000]/price");   
            }
            else if(type == Processor.ProcessorType.XSL)
            {
                sourceBuilder.AppendLine("// Transform the XML to a HTML");
                sourceBuilder.AppendLine("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>");
                sourceBuilder.AppendLine("<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">");
                sourceBuilder.AppendLine("<xsl:template match=\"/\">");
                sourceBuilder.AppendLine("  <html>");
                sourceBuilder.AppendLine("    <body>");
                sourceBuilder.AppendLine("      <h2>Books at the store</h2>");
                sourceBuilder.AppendLine("      <table>");
                sourceBuilder.AppendLine("        <tr>");
                sourceBuilder.AppendLine("          <th>Title</th>");
                sourceBuilder.AppendLine("          <th>Year</th>");
                sourceBuilder.AppendLine("        </tr>");
                sourceBuilder.AppendLine("        <xsl:for-each select=\"bookstore/book\">");
                sourceBuilder.AppendLine("          <tr>");
                sourceBuilder.AppendLine("            <td><xsl:value-of select=\"title\"/></td>");
                sourceBuilder.AppendLine("            <td><xsl:value-of select=\"year\"/></td>");
                sourceBuilder.AppendLine("          </tr>");
                sourceBuilder.AppendLine("        </xsl:for-each>");
                sourceBuilder.AppendLine("      </table>");
                sourceBuilder.AppendLine("    </body>");
                sourceBuilder.AppendLine("  </html>");
                sourceBuilder.AppendLine("</xsl:template>");
                sourceBuilder.AppendLine("</xsl:stylesheet>");
            }
            else if(type ==  Processor.ProcessorType.XSD)
            {                
                sourceBuilder.AppendLine("<?xml version=\"1.0\"?>");
                sourceBuilder.AppendLine("<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">");
                sourceBuilder.AppendLine("  <xs:element name=\"bookstore\" type=\"bookstoreType\" />");

                sourceBuilder.AppendLine("  <xs:complexType name=\"bookstoreType\">");
                sourceBuilder.AppendLine("    <xs:sequence>");
                sourceBuilder.AppendLine("      <xs:choice minOccurs=\"1\" maxOccurs=\"unbounded\">");
                sourceBuilder.AppendLine("        <xs:element name=\"book\" type=\"bookType\" maxOccurs=\"unbounded\" minOccurs=\"0\" />");
                sourceBuilder.AppendLine("      </xs:choice>");
                sourceBuilder.AppendLine("    </xs:sequence>");
                sourceBuilder.AppendLine("  </xs:complexType>");

                sourceBuilder.AppendLine("  <xs:complexType name=\"bookType\">");
                sourceBuilder.AppendLine("    <xs:sequence>");
                sourceBuilder.AppendLine("      <xs:element name=\"title\" type=\"xs:string\" maxOccurs=\"1\" minOccurs=\"1\" />");
                sourceBuilder.AppendLine("      <xs:element name=\"author\" type=\"xs:string\" maxOccurs=\"1\" minOccurs=\"1\" />");
                sourceBuilder.AppendLine("      <xs:element name=\"year\" type=\"xs:integer\" maxOccurs=\"1\" minOccurs=\"1\" />");
                sourceBuilder.AppendLine("      <xs:element name=\"price\" type=\"xs:double\" maxOccurs=\"1\" minOccurs=\"1\" />");
                sourceBuilder.AppendLine("    </xs:sequence>");
                sourceBuilder.AppendLine("    <xs:attribute name=\"category\" type=\"categoryType\" use=\"required\" />");
                sourceBuilder.AppendLine("  </xs:complexType>");

                sourceBuilder.AppendLine("  <xs:simpleType name=\"categoryType\">");
                    sourceBuilder.AppendLine("    <xs:restriction base=\"xs:string\">");
                      sourceBuilder.AppendLine("      <xs:enumeration value=\"Children\" />");
                      sourceBuilder.AppendLine("      <xs:enumeration value=\"Web\" />");
                      sourceBuilder.AppendLine("      <xs:enumeration value=\"Other\" />");
                    sourceBuilder.AppendLine("    </xs:restriction>");
                sourceBuilder.AppendLine("  </xs:simpleType>");

                sourceBuilder.AppendLine("</xs:schema>");
            }
            else if (type == Processor.ProcessorType.RegEx)
            {
                sourceBuilder.AppendLine("// Get all titles beginning with L");
                sourceBuilder.AppendLine("<title>L(.*)</title>");
            }
            else if (type == Processor.ProcessorType.LinqToXml)
            {
                sourceBuilder.AppendLine("//---");
                sourceBuilder.AppendLine("// xdocument is the reference to the XML Document in the source");
                sourceBuilder.AppendLine("// A type of IEnumerable must be returned at the end");
                sourceBuilder.AppendLine("//---");
                sourceBuilder.AppendLine("// Select all books titles");
                sourceBuilder.AppendLine("var query = from c in xdocument.Elements()");
                sourceBuilder.AppendLine("   select c.Elements(\"book\").Elements(\"title\");");
                sourceBuilder.AppendLine("return query;");
            }
            else if (type == Processor.ProcessorType.LambdaExpression)
            {
                sourceBuilder.AppendLine("//---");
                sourceBuilder.AppendLine("// xdocument is the reference to the XML Document in the source");
                sourceBuilder.AppendLine("// A type of IEnumerable must be returned at the end");
                sourceBuilder.AppendLine("//---");
                sourceBuilder.AppendLine("// Where-Expression: Get element when the Name is bookstore");
                sourceBuilder.AppendLine("Func<XElement, bool> fx = new Func<XElement, bool>(n => n.Name.LocalName == \"bookstore\");");
                sourceBuilder.AppendLine("var elements = xdocument.Elements().Where(fx);");
                sourceBuilder.AppendLine("return elements;");
                sourceBuilder.AppendLine();
                sourceBuilder.AppendLine("//--- Example 2 ---");
                sourceBuilder.AppendLine("// Select-Expression: Select the name when the first element's name is book");
                sourceBuilder.AppendLine("//Func<XElement, string> fx = new Func<XElement, string>(n => n.Elements().First().Name.LocalName == \"book\" ? n.Name.LocalName : null);");
                sourceBuilder.AppendLine("//return xdocument.Elements().Select(fx);");
                sourceBuilder.AppendLine();
                sourceBuilder.AppendLine("//--- Example 3 ---");
                sourceBuilder.AppendLine("// Select-Expression: Select all elements when the name of the first is book");
                sourceBuilder.AppendLine("//Func<XElement, XElement> fx = new Func<XElement, XElement>(n => n.Elements().First().Name.LocalName == \"book\" ? n.Elements().First() : null);");
                sourceBuilder.AppendLine("//return xdocument.Elements().Select(fx);");
            }
            else if (type == Processor.ProcessorType.WQL)
            {
                sourceBuilder.AppendLine("// Query Win32_Service Object");
                sourceBuilder.AppendLine("SELECT Name, PathName, State FROM Win32_Service WHERE StartMode='Auto' AND Name LIKE '%AntiVir%'");
            }
            else
            {
                sourceBuilder.AppendFormat("The Type {0} is not supported.", type);
            }

            // Every type hands the same bookstore XML to the option control, provided that control
            // implements IParameterable.
            IParameterable par = optionPanel.Controls[0] as IParameterable;

            if (par != null)
            {
                par.SetExample(xmlSourceBuilder.ToString());
            }
           

            // Assigned last, so the expression box is replaced even when no option control accepts
            // the sample.
            expressionBox.Text = sourceBuilder.ToString();            
            
        }

        private void loadExampleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadExampleData();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        /// <summary>
        /// This right-aligned menu item opens the same About dialog as Help &gt; About.
        /// </summary>
        private void qToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm.SaveContent(this.expressionBox.Text);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.expressionBox.Text = MainForm.OpenContent() ?? this.expressionBox.Text;
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.expressionBox.Text = string.Empty;
        }

        /// <summary>
        /// Keeps exactly one option control in optionPanel that fits the selected type, reusing the
        /// current one when it already fits.
        /// </summary>
        private void methodCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Processor.ProcessorType type = this.ParseProcessorType();

            Control newControl = optionPanel.Controls.Count == 0 ? null : optionPanel.Controls[0];

            switch(type)
            {
                case Processor.ProcessorType.XPath:
                case Processor.ProcessorType.RegEx:                                
                case Processor.ProcessorType.XSD:
                case Processor.ProcessorType.XSL:
                case Processor.ProcessorType.LinqToXml:
                case Processor.ProcessorType.LambdaExpression:
                    // The XML-based kinds share SourceDataControl, so switching among them keeps
                    // the same control and the source data typed into it.
                    if (!(newControl is SourceDataControl))
                    {
                        newControl = new SourceDataControl();                        
                    }
                    break;

                case Processor.ProcessorType.WQL:
                    if (!(newControl is WqlOptionControl))
                    {
                        newControl = new WqlOptionControl();                       
                    }
                    break;

                default:

                    // Types not listed get a label naming them; a new label is made each time
                    // because nothing is reused here.
                    newControl = new Label();
                    newControl.Text = string.Format("The Type {0} is not supported.", type);

                    break;
            }

            // Clearing and re-adding a reused control keeps it as the panel's only child, which
            // later reads of Controls[0] rely on.
            optionPanel.Controls.Clear();
            newControl.Dock = DockStyle.Fill;
            optionPanel.Controls.Add(newControl);            
        }

        /// <summary>
        /// Reads the enum value stored in the selected TextValueTagItem; it assumes FillMethodCombo
        /// has replaced the designer's plain string items.
        /// </summary>
        private Processor.ProcessorType ParseProcessorType()
        {
            return (Processor.ProcessorType)((TextValueTagItem)this.methodCombo.SelectedItem).Value;
        }

        /// <summary>
        /// Reassigning plain Text drops fonts and colours pasted into the rich text box, and Trim
        /// removes leading and trailing whitespace.
        /// </summary>
        private void cleanFormatToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                var rtf = this.expressionBox.Text.Trim();
                this.expressionBox.Clear();
                this.expressionBox.Text = rtf;
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        #endregion

        /// <summary>
        /// If the check throws, the exception is logged and Result stays null, so the completed
        /// handler shows no notice.
        /// </summary>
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

        /// <summary>
        /// Starts the updater with this process's id after "-waitpid:", then closes the form; the
        /// form closes even when the updater file is missing.
        /// </summary>
        private void newUpdatesAvailableStatusItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(UpdateApplicationPath))
                {
                    Process.Start(UpdateApplicationPath, "-waitpid:" + Process.GetCurrentProcess().Id);
                }                       
                
                // Close the software
                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        private void expirationMessageStatusItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens Manual.pdf from the entry assembly's folder through ProcessManager; any failure,
        /// such as a missing file, is shown in an error dialog.
        /// </summary>
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Manual.pdf");
                ProcessManager.Start(path);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// Opens the product web page through ProcessManager and reports failures in an error
        /// dialog.
        /// </summary>
        private void visitWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ProcessManager.Start("http://www.publisher.example/go.php?product=transformerpad");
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

        /// <summary>
        /// The banner is stopped only when Program.UpgradeLicence returns true; a false result
        /// leaves advertising as it was.
        /// </summary>
        private void upgradeLicenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (Program.UpgradeLicence())
                    this.StopAdvertising();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }
       
      
    }
}
