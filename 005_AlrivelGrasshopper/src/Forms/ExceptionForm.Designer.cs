namespace Alrivel.Grasshopper.Forms {
    /// <summary>
    /// Designer ExceptionForm.
    /// </summary>
    partial class ExceptionForm {

        #region Fields

        //#F-----------------------------components : IContainer

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        //#end F--------------------------components : IContainer

        //#F-----------------------------inspector : ExceptionInspector
        private Jade.Pebbles.Object.ExceptionInspector inspector;
        //#end F--------------------------inspector : ExceptionInspector

        //#F-----------------------------closeBtn : JadeButton
        private Jade.JadeButton closeBtn;
        //#end F--------------------------closeBtn : JadeButton

        //#F-----------------------------sendCheck : JadeCheckBox
        private Jade.JadeCheckBox sendCheck;
        //#end F--------------------------sendCheck : JadeCheckBox

        #endregion
        #region Methods

        // #M------------------------------Method
        #region Method (Proceeding...)

        #region Method Dispose (Boolean)
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        /// <remarks>
        /// Erzeugt bei Microsoft.VisualStudio.Designer.CodeModel.CSharp.MethodOverrideCodeImpl am: 16.11.2010
        /// </remarks>
        //#P-------------------------Method Dispose(Boolean)
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Method Dispose (Boolean)

        #endregion Method (Proceeding...)
        // #end M---------------------------Method

        // #M------------------------------Method
        #region Method InitializeComponent ()
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        /// <remarks>
        /// Erzeugt bei Ihrem letzten Änderungsdatum von Microsoft.VisualStudio.Designer.CodeModel.CSharp.MethodMemberBuilder am: 16.11.2010
        /// </remarks>
        //#P-------------------Method InitializeComponent()
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionForm));
            this.inspector = new Alrivel.Jade.Pebbles.Object.ExceptionInspector();
            this.closeBtn = new Jade.JadeButton();
            this.sendCheck = new Jade.JadeCheckBox();
            this.SuspendLayout();
            // 
            // inspector
            // 
            this.inspector.AccessibleDescription = null;
            this.inspector.AccessibleName = null;
            resources.ApplyResources(this.inspector, "inspector");
            this.inspector.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(186)))), ((int)(((byte)(234)))));
            this.inspector.BackgroundImage = null;
            this.inspector.Exception = null;
            this.inspector.Font = null;
            this.inspector.Name = "inspector";
            // 
            // closeBtn
            // 
            this.closeBtn.AccessibleDescription = null;
            this.closeBtn.AccessibleName = null;
            resources.ApplyResources(this.closeBtn, "closeBtn");
            this.closeBtn.BackgroundImage = null;
            this.closeBtn.Font = null;
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // sendCheck
            // 
            this.sendCheck.AccessibleDescription = null;
            this.sendCheck.AccessibleName = null;
            resources.ApplyResources(this.sendCheck, "sendCheck");
            this.sendCheck.BackgroundImage = null;
            this.sendCheck.Checked = true;
            this.sendCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sendCheck.Font = null;
            this.sendCheck.Name = "sendCheck";
            this.sendCheck.UseVisualStyleBackColor = true;
            // 
            // ExceptionForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.sendCheck);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.inspector);
            this.Font = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExceptionForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Method InitializeComponent()
        // #end M---------------------------Method

        #endregion
    }
}
