/*
 * Builds an about panel with a title label, a picture and a tab control holding info, data, custom
 * and license pages, and exposes them through properties that pass values straight to the child
 * controls. All four pages start in the tab control. Load then removes the license, data and
 * custom pages that are still empty, so content must be set before the control loads for its page
 * to show. Setting DataObject or CustomObject after Load adds its page back. SetLicense and
 * GetFormatedAssemblyInfo both build text with AppendFormatedInfo, which skips any entry whose
 * title or value is empty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Resources;
using Alrivel.Jade.Design;
using Alrivel.Menhir.Base;

namespace Alrivel.Jade.Pebbles.Object
{
    public class AboutControl : UserControl
    {
        public AboutControl()
        {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Raised through OnLogoDoubleClicked when the user double-clicks the picture box.
        /// </summary>
        public event EventHandler LogoDoubleClicked;

        #endregion

        #region Attributes

        [Category("Appearance"), Localizable(true)]
        public Image Picture
        {
            get
            {
                return aboutPicture.Image;
            }
            set
            {
                aboutPicture.Image = value;
            }
        }

        [Category("Appearance"), Localizable(true)]
        public string Title
        {
            get
            {
                return titleLabel.Text;
            }
            set
            {
                titleLabel.Text = value;
            }
        }

        [Category("Appearance"), Localizable(true)]
        public string InfoTabText
        {
            get
            {
                return infoPage.Text;
            }
            set
            {
                infoPage.Text = value;
            }
        }

        [Category("Appearance"), Localizable(true)]
        public string LicenseTabText
        {
            get
            {
                return licensePage.Text;
            }
            set
            {
                licensePage.Text = value;
            }
        }

        [Category("Appearance"), Localizable(true)]
        public string DataTabText
        {
            get
            {
                return dataPage.Text;
            }
            set
            {
                dataPage.Text = value;
            }
        }

        [Category("Appearance"), Localizable(true)]
        public string CustomTabText
        {
            get
            {
                return customPage.Text;
            }
            set
            {
                customPage.Text = value;
            }
        }

        /// <summary>
        /// InfoRtfText and InfoText read and write the same rich text box, so setting one replaces
        /// whatever the other set.
        /// </summary>
        [Category("Data"), Localizable(true)]
        public string InfoRtfText
        {
            get
            {
                return infoRichText.Rtf;
            }
            set
            {
                infoRichText.Rtf = value;
            }
        }

        [Category("Data"), Localizable(true)]
        public string InfoText
        {
            get
            {
                return infoRichText.Text;
            }
            set
            {
                infoRichText.Text = value;
            }
        }

        /// <summary>
        /// Load checks this plain-text view to decide whether the license tab stays, so a license
        /// given as RTF that contains text also keeps the tab.
        /// </summary>
        [Category("Data"), Localizable(true)]
        public string LicenseText
        {
            get
            {
                return licenseRichText.Text;
            }
            set
            {
                licenseRichText.Text = value;
            }
        }

        [Category("Data"), Localizable(true)]
        public string LicenseRtfText
        {
            get
            {
                return licenseRichText.Rtf;
            }
            set
            {
                licenseRichText.Rtf = value;
            }
        }

        [Category("Data")]
        public object DataObject
        {
            get
            {
                return dataProperty.SelectedObject;
            }
            set
            {
                dataProperty.SelectedObject = value;
                // The Contains check stops the page being added twice. A page added back this way
                // goes to the end of the tab strip, not to its place in the designer order.
                if (!mainTabControl.TabPages.Contains(dataPage))
                {
                    mainTabControl.TabPages.Add(dataPage);
                }
            }
        }

        [Category("Data")]
        public Control CustomObject
        {
            set
            {
                // Clearing first means the custom page only ever holds the control most recently
                // assigned.
                customPage.Controls.Clear();
                customPage.Controls.Add(value);
                if (!mainTabControl.TabPages.Contains(customPage))
                {
                    mainTabControl.TabPages.Add(customPage);
                }
            }
        }

        #endregion

        #region Private members

        private void AboutControl_Load(object sender, EventArgs e)
        {
            // Stops the designer from removing pages or putting the assembly title into the label
            // while the control is being edited.
            if (DesignMode || DesignHelper.IsDesignerHosted(this))
            {
                return;
            }
            // The designer sets the text to "<Title>", so the assembly title is used only when a
            // caller has set Title to null or empty before Load.
            if (String.IsNullOrEmpty(titleLabel.Text))
            {
                titleLabel.Text = AssemblyHelper.GetTitle();
            }
            if (String.IsNullOrEmpty(LicenseText))
            {
                mainTabControl.TabPages.Remove(licensePage);
            }
            if (dataProperty.SelectedObject == null)
            {
                mainTabControl.TabPages.Remove(dataPage);
            }
            if (!customPage.HasChildren)
            {
                mainTabControl.TabPages.Remove(customPage);
            }
        }

        public void SetLicence(AlrivelLicense license)
        {
            // Passes the call on to SetLicense.
            SetLicense(license);
        }

        public void SetLicense(AlrivelLicense license)
        {
            if (license != null)
            {
                StringBuilder licenseText = new StringBuilder();
                // For example, Count 3 and Number 7 give a first line "3 license registred by:",
                // followed by the company name plus "   (ID:7)" on the next, indented line.
                AppendFormatedInfo(licenseText, license.Count + " license registred by", license.Company + "   (ID:" + license.Number + ")");
                // The dates are optional. ToShortDateString formats them in the current culture.
                string from = license.FromDate == null ? String.Empty : license.FromDate.Value.ToShortDateString();
                string until = license.UntilDate == null ? String.Empty : license.UntilDate.Value.ToShortDateString();
                // The period line appears when at least one end is known. A missing end stays
                // blank, so a period with only a start date ends in " until ".
                if (from != String.Empty || until != String.Empty)
                {
                    AppendFormatedInfo(licenseText, "Periode", from + " until " + until);
                }
                string fromVersion = license.FromVersion == null ? String.Empty : license.FromVersion.ToString();
                string untilVersion = license.UntilVersion == null ? String.Empty : license.UntilVersion.ToString();
                if (fromVersion != String.Empty || untilVersion != String.Empty)
                {
                    AppendFormatedInfo(licenseText, "Version", fromVersion + " until " + untilVersion);
                }
                // If LicenseKey is null or empty, AppendFormatedInfo leaves the key line out.
                AppendFormatedInfo(licenseText, "Key", license.LicenseKey);
                LicenseText = licenseText.ToString();
            }
            else
            {
                // The text is never empty here either, so the license tab stays visible at Load
                // whether a license is set or not.
                LicenseText = "Not registred: Only for private usage.";
            }
        }

        #endregion

        #region Static members

        public static string GetFormatedAssemblyInfo(Assembly assembly)
        {
            // The About forms pass null for the program's own assembly.
            if (assembly == null) assembly = AssemblyHelper.PeakAssembly;
            StringBuilder info = new StringBuilder();
            // The " © " and year are always added, so this value is never empty. Without a company
            // attribute the line still shows " © " and the current year.
            AppendFormatedInfo(info, "Company", assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company + " © " + DateTime.Today.Year);
            AppendFormatedInfo(info, "Product", assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product);
            // The Version object goes straight to AppendFormat, which formats it with ToString.
            AppendFormatedInfo(info, "Version", assembly.GetName().Version);
            AppendFormatedInfo(info, "Description", assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description);
            return info.ToString();
        }

        /// <summary>
        /// Uses the same layout as AppendFormatedInfo but returns the text. ("Key", "A1") gives
        /// "Key:", a newline, seven spaces, "A1" and another newline. A null title, a null value or
        /// one whose ToString is empty gives an empty string.
        /// </summary>
        public static string CreateFormatedInfo(object title, object value)
        {
            if (title != null && title.ToString() != String.Empty && value != null && value.ToString() != String.Empty)
            {
                return String.Format("{0}:{2}       {1}{2}", title, value, Environment.NewLine);
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Both arguments are checked through ToString, so a non-string value whose text is empty
        /// is skipped just like null.
        /// </summary>
        public static void AppendFormatedInfo(StringBuilder builder, object title, object value)
        {
            if (title != null && title.ToString() != String.Empty && value != null && value.ToString() != String.Empty)
            {
                builder.AppendFormat("{0}:{2}       {1}{2}", title, value, Environment.NewLine);
            }
        }

        #endregion

        #region Events

        private void infoRichText_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Fires for links that the read-only info box detects in its text, and passes the link
            // text to ProcessManager.Start.
            Alrivel.Menhir.Utils.ProcessManager.Start(e.LinkText);
        }

        protected virtual void OnLogoDoubleClicked(EventArgs e)
        {
            // The null check lets the double-click happen with no subscribers. Subclasses can
            // override this method to react before or instead of raising the event.
            if (LogoDoubleClicked != null)
            {
                LogoDoubleClicked(this, e);
            }
        }

        private void aboutPicture_DoubleClick(object sender, EventArgs e)
        {
            OnLogoDoubleClicked(EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // The child controls are disposed by the base class through its Controls collection.
            // This only disposes the components container when disposing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Adds the four pages in the order info, data, custom, license. Load and the DataObject
        /// and CustomObject setters later change which pages stay in the tab control.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTabControl = new JadeTabControl();
            this.infoPage = new JadeTabPage();
            this.infoRichText = new JadeRichTextBox();
            this.dataPage = new JadeTabPage();
            this.dataProperty = new PropertyGrid();
            this.customPage = new JadeTabPage();
            this.licensePage = new JadeTabPage();
            this.licenseRichText = new JadeRichTextBox();
            this.aboutPicture = new JadePictureBox();
            this.titleLabel = new JadeLabel();
            this.mainPanel = new Panel();
            this.mainTabControl.SuspendLayout();
            this.infoPage.SuspendLayout();
            this.dataPage.SuspendLayout();
            this.licensePage.SuspendLayout();
            ((ISupportInitialize)(this.aboutPicture)).BeginInit();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTabControl
            // 
            this.mainTabControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.mainTabControl.Controls.Add(this.infoPage);
            this.mainTabControl.Controls.Add(this.dataPage);
            this.mainTabControl.Controls.Add(this.customPage);
            this.mainTabControl.Controls.Add(this.licensePage);
            this.mainTabControl.Location = new System.Drawing.Point(6, 31);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(241, 136);
            this.mainTabControl.TabIndex = 5;
            // 
            // infoPage
            // 
            this.infoPage.Controls.Add(this.infoRichText);
            this.infoPage.Location = new System.Drawing.Point(4, 25);
            this.infoPage.Name = "infoPage";
            this.infoPage.Size = new System.Drawing.Size(233, 107);
            this.infoPage.TabIndex = 0;
            this.infoPage.Text = "Info";
            // 
            // infoRichText
            // 
            this.infoRichText.ActionMenuText = "";
            this.infoRichText.BackColor = System.Drawing.Color.White;
            this.infoRichText.BoldMenuText = "";
            this.infoRichText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.infoRichText.BulletsOnOffMenuText = "";
            this.infoRichText.CleanMenuText = "";
            this.infoRichText.CopyMenuText = "";
            this.infoRichText.CutMenuText = "";
            this.infoRichText.DeleteMenuText = "";
            this.infoRichText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoRichText.FontMenuText = "";
            this.infoRichText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.infoRichText.FormatMenuText = "";
            this.infoRichText.HighlightMenuText = "";
            this.infoRichText.InsertMenuText = "";
            this.infoRichText.ItalicMenuText = "";
            this.infoRichText.LargerIndentMenuText = "";
            this.infoRichText.LargeSizeMenuText = "";
            this.infoRichText.Location = new System.Drawing.Point(0, 0);
            this.infoRichText.Name = "infoRichText";
            this.infoRichText.ReadOnly = true;
            this.infoRichText.RegularSizeMenuText = "";
            this.infoRichText.SelectAllMenuText = "";
            this.infoRichText.Size = new System.Drawing.Size(233, 107);
            this.infoRichText.SizeMenuText = "";
            this.infoRichText.SmallerIndentMenuText = "";
            this.infoRichText.SmallSizeMenuText = "";
            this.infoRichText.StrikeOutMenuText = "";
            this.infoRichText.TabIndex = 0;
            this.infoRichText.Text = "";
            this.infoRichText.UnderlineMenuText = "";
            this.infoRichText.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.infoRichText_LinkClicked);
            // 
            // dataPage
            // 
            this.dataPage.Controls.Add(this.dataProperty);
            this.dataPage.Location = new System.Drawing.Point(4, 25);
            this.dataPage.Name = "dataPage";
            this.dataPage.Size = new System.Drawing.Size(242, 113);
            this.dataPage.TabIndex = 1;
            this.dataPage.Text = "Data";
            // 
            // dataProperty
            // 
            this.dataProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataProperty.HelpVisible = false;
            this.dataProperty.Location = new System.Drawing.Point(0, 0);
            this.dataProperty.Name = "dataProperty";
            this.dataProperty.Size = new System.Drawing.Size(242, 113);
            this.dataProperty.TabIndex = 0;
            // 
            // customPage
            // 
            this.customPage.Location = new System.Drawing.Point(4, 25);
            this.customPage.Name = "customPage";
            this.customPage.Size = new System.Drawing.Size(242, 113);
            this.customPage.TabIndex = 2;
            this.customPage.Text = "Custom";
            // 
            // licensePage
            // 
            this.licensePage.Controls.Add(this.licenseRichText);
            this.licensePage.Location = new System.Drawing.Point(4, 25);
            this.licensePage.Name = "licensePage";
            this.licensePage.Size = new System.Drawing.Size(242, 113);
            this.licensePage.TabIndex = 3;
            this.licensePage.Text = "License";
            // 
            // licenseRichText
            // 
            this.licenseRichText.ActionMenuText = "";
            this.licenseRichText.BackColor = System.Drawing.Color.White;
            this.licenseRichText.BoldMenuText = "";
            this.licenseRichText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.licenseRichText.BulletsOnOffMenuText = "";
            this.licenseRichText.CleanMenuText = "";
            this.licenseRichText.CopyMenuText = "";
            this.licenseRichText.CutMenuText = "";
            this.licenseRichText.DeleteMenuText = "";
            this.licenseRichText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licenseRichText.FontMenuText = "";
            this.licenseRichText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.licenseRichText.FormatMenuText = "";
            this.licenseRichText.HighlightMenuText = "";
            this.licenseRichText.InsertMenuText = "";
            this.licenseRichText.ItalicMenuText = "";
            this.licenseRichText.LargerIndentMenuText = "";
            this.licenseRichText.LargeSizeMenuText = "";
            this.licenseRichText.Location = new System.Drawing.Point(0, 0);
            this.licenseRichText.Name = "licenseRichText";
            this.licenseRichText.ReadOnly = true;
            this.licenseRichText.RegularSizeMenuText = "";
            this.licenseRichText.SelectAllMenuText = "";
            this.licenseRichText.Size = new System.Drawing.Size(242, 113);
            this.licenseRichText.SizeMenuText = "";
            this.licenseRichText.SmallerIndentMenuText = "";
            this.licenseRichText.SmallSizeMenuText = "";
            this.licenseRichText.StrikeOutMenuText = "";
            this.licenseRichText.TabIndex = 1;
            this.licenseRichText.Text = "";
            this.licenseRichText.UnderlineMenuText = "";
            // 
            // aboutPicture
            // 
            this.aboutPicture.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.aboutPicture.BackColor = System.Drawing.Color.Transparent;
            this.aboutPicture.Location = new System.Drawing.Point(154, 3);
            this.aboutPicture.Name = "aboutPicture";
            this.aboutPicture.Size = new System.Drawing.Size(93, 22);
            this.aboutPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.aboutPicture.TabIndex = 3;
            this.aboutPicture.TabStop = false;
            this.aboutPicture.DoubleClick += new System.EventHandler(this.aboutPicture_DoubleClick);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.titleLabel.Location = new System.Drawing.Point(9, 8);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(39, 13);
            this.titleLabel.TabIndex = 6;
            this.titleLabel.Text = "<Title>";
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.titleLabel);
            this.mainPanel.Controls.Add(this.mainTabControl);
            this.mainPanel.Controls.Add(this.aboutPicture);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(250, 170);
            this.mainPanel.TabIndex = 7;
            // 
            // AboutControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainPanel);
            this.MinimumSize = new System.Drawing.Size(250, 170);
            this.Name = "AboutControl";
            this.Size = new System.Drawing.Size(250, 170);
            this.Load += new System.EventHandler(this.AboutControl_Load);
            this.mainTabControl.ResumeLayout(false);
            this.infoPage.ResumeLayout(false);
            this.dataPage.ResumeLayout(false);
            this.licensePage.ResumeLayout(false);
            ((ISupportInitialize)(this.aboutPicture)).EndInit();
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        IContainer components;
        private JadeTabControl mainTabControl;
        private JadeTabPage infoPage;
        private JadeTabPage dataPage;
        private JadePictureBox aboutPicture;
        private JadeRichTextBox infoRichText;
        private PropertyGrid dataProperty;
        private JadeTabPage customPage;
        private JadeTabPage licensePage;
        private JadeRichTextBox licenseRichText;
        private JadeLabel titleLabel;
        private Panel mainPanel;

        #endregion
    }
}
