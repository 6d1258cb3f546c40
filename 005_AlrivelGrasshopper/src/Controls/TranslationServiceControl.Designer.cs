namespace Alrivel.Grasshopper.Controls
{
    partial class TranslationServiceControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranslationServiceControl));
            this.toLanguageCombo = new Alrivel.Jade.JadeComboBox();
            this.toLabel = new Alrivel.Jade.JadeLabel();
            this.fromLabel = new Alrivel.Jade.JadeLabel();
            this.fromLanguageCombo = new Alrivel.Jade.JadeComboBox();
            this.langLabel = new Alrivel.Jade.JadeLabel();
            this.textLabel = new Alrivel.Jade.JadeLabel();
            this.sourceBox = new Alrivel.Jade.JadeTextBox();
            this.translateButton = new Alrivel.Jade.JadeButton();
            this.browser = new System.Windows.Forms.WebBrowser();
            this.takeButton = new Alrivel.Jade.JadeButton();
            this.takeHintLabel = new Alrivel.Jade.JadeLabel();
            this.SuspendLayout();
            // 
            // toLanguageCombo
            // 
            this.toLanguageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toLanguageCombo.FormattingEnabled = true;
            resources.ApplyResources(this.toLanguageCombo, "toLanguageCombo");
            this.toLanguageCombo.Name = "toLanguageCombo";
            this.toLanguageCombo.SelectedIndexChanged += new System.EventHandler(this.toLanguageCombo_SelectedIndexChanged);
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "toLabel");
            this.toLabel.Name = "toLabel";
            // 
            // fromLabel
            // 
            resources.ApplyResources(this.fromLabel, "fromLabel");
            this.fromLabel.Name = "fromLabel";
            // 
            // fromLanguageCombo
            // 
            this.fromLanguageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fromLanguageCombo.FormattingEnabled = true;
            resources.ApplyResources(this.fromLanguageCombo, "fromLanguageCombo");
            this.fromLanguageCombo.Name = "fromLanguageCombo";
            this.fromLanguageCombo.SelectedIndexChanged += new System.EventHandler(this.fromLanguageCombo_SelectedIndexChanged);
            // 
            // langLabel
            // 
            resources.ApplyResources(this.langLabel, "langLabel");
            this.langLabel.Name = "langLabel";
            // 
            // textLabel
            // 
            resources.ApplyResources(this.textLabel, "textLabel");
            this.textLabel.Name = "textLabel";
            // 
            // sourceBox
            // 
            resources.ApplyResources(this.sourceBox, "sourceBox");
            this.sourceBox.BackColor = System.Drawing.Color.White;
            this.sourceBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.sourceBox.Name = "sourceBox";
            // 
            // translateButton
            // 
            resources.ApplyResources(this.translateButton, "translateButton");
            this.translateButton.Name = "translateButton";
            this.translateButton.UseVisualStyleBackColor = true;
            this.translateButton.Click += new System.EventHandler(this.translateButton_Click);
            // 
            // browser
            // 
            resources.ApplyResources(this.browser, "browser");
            this.browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.Name = "browser";
            this.browser.ScriptErrorsSuppressed = true;
            // 
            // takeButton
            // 
            resources.ApplyResources(this.takeButton, "takeButton");
            this.takeButton.Name = "takeButton";
            this.takeButton.UseVisualStyleBackColor = true;
            this.takeButton.Click += new System.EventHandler(this.takeButton_Click);
            // 
            // takeHintLabel
            // 
            resources.ApplyResources(this.takeHintLabel, "takeHintLabel");
            this.takeHintLabel.Name = "takeHintLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browser);
            this.Controls.Add(this.toLanguageCombo);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.fromLabel);
            this.Controls.Add(this.fromLanguageCombo);
            this.Controls.Add(this.takeHintLabel);
            this.Controls.Add(this.langLabel);
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.sourceBox);
            this.Controls.Add(this.takeButton);
            this.Controls.Add(this.translateButton);
            this.Name = "LeoTranslationServiceControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Alrivel.Jade.JadeComboBox toLanguageCombo;
        private Alrivel.Jade.JadeLabel toLabel;
        private Alrivel.Jade.JadeLabel fromLabel;
        private Alrivel.Jade.JadeComboBox fromLanguageCombo;
        private Alrivel.Jade.JadeLabel langLabel;
        private Alrivel.Jade.JadeLabel textLabel;
        private Alrivel.Jade.JadeTextBox sourceBox;
        private Alrivel.Jade.JadeButton translateButton;
        private System.Windows.Forms.WebBrowser browser;
        private Alrivel.Jade.JadeButton takeButton;
        private Alrivel.Jade.JadeLabel takeHintLabel;
    }
}
