namespace Alrivel.TransformerPad
{
    partial class WqlOptionControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WqlOptionControl));
            this.useRemoteConnectionCheck = new Alrivel.Jade.JadeCheckBox();
            this.remoteComputerLabel = new Alrivel.Jade.JadeLabel();
            this.remoteComputerTb = new Alrivel.Jade.JadeTextBox();
            this.remoteUsernameLabel = new Alrivel.Jade.JadeLabel();
            this.remoteUsernameTb = new Alrivel.Jade.JadeTextBox();
            this.remotePasswordLabel = new Alrivel.Jade.JadeLabel();
            this.remotePasswordTb = new Alrivel.Jade.JadeTextBox();
            this.authorityCombo = new Alrivel.Jade.JadeComboBox();
            this.authorityLabel = new Alrivel.Jade.JadeLabel();
            this.timeoutUpDown = new Alrivel.Jade.JadeNumericUpDown();
            this.impersonationLevelCombo = new Alrivel.Jade.JadeComboBox();
            this.authenticationLevelCombo = new Alrivel.Jade.JadeComboBox();
            this.impersonationLevelLabel = new Alrivel.Jade.JadeLabel();
            this.pathTb = new Alrivel.Jade.JadeTextBox();
            this.authenticationLevelLabel = new Alrivel.Jade.JadeLabel();
            this.timeoutLabel = new Alrivel.Jade.JadeLabel();
            this.pathLabel = new Alrivel.Jade.JadeLabel();
            this.titleLabel = new Alrivel.Jade.JadeLabel();
            this.arrangeLineByLineCheck = new Alrivel.Jade.JadeCheckBox();
            this.remoteConnectionGroup = new Alrivel.Jade.JadeGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutUpDown)).BeginInit();
            this.remoteConnectionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // useRemoteConnectionCheck
            // 
            this.useRemoteConnectionCheck.AccessibleDescription = null;
            this.useRemoteConnectionCheck.AccessibleName = null;
            resources.ApplyResources(this.useRemoteConnectionCheck, "useRemoteConnectionCheck");
            this.useRemoteConnectionCheck.BackgroundImage = null;
            this.useRemoteConnectionCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.useRemoteConnectionCheck.Font = null;
            this.useRemoteConnectionCheck.Name = "useRemoteConnectionCheck";
            this.useRemoteConnectionCheck.UseRoundEdges = false;
            this.useRemoteConnectionCheck.UseVisualStyleBackColor = true;
            this.useRemoteConnectionCheck.CheckedChanged += new System.EventHandler(this.useRemoteConnectionCheck_CheckedChanged);
            // 
            // remoteComputerLabel
            // 
            this.remoteComputerLabel.AccessibleDescription = null;
            this.remoteComputerLabel.AccessibleName = null;
            resources.ApplyResources(this.remoteComputerLabel, "remoteComputerLabel");
            this.remoteComputerLabel.Font = null;
            this.remoteComputerLabel.Name = "remoteComputerLabel";
            this.remoteComputerLabel.UseRoundEdges = false;
            // 
            // remoteComputerTb
            // 
            this.remoteComputerTb.AccessibleDescription = null;
            this.remoteComputerTb.AccessibleName = null;
            resources.ApplyResources(this.remoteComputerTb, "remoteComputerTb");
            this.remoteComputerTb.BackgroundImage = null;
            this.remoteComputerTb.Font = null;
            this.remoteComputerTb.Name = "remoteComputerTb";
            // 
            // remoteUsernameLabel
            // 
            this.remoteUsernameLabel.AccessibleDescription = null;
            this.remoteUsernameLabel.AccessibleName = null;
            resources.ApplyResources(this.remoteUsernameLabel, "remoteUsernameLabel");
            this.remoteUsernameLabel.Font = null;
            this.remoteUsernameLabel.Name = "remoteUsernameLabel";
            this.remoteUsernameLabel.UseRoundEdges = false;
            // 
            // remoteUsernameTb
            // 
            this.remoteUsernameTb.AccessibleDescription = null;
            this.remoteUsernameTb.AccessibleName = null;
            resources.ApplyResources(this.remoteUsernameTb, "remoteUsernameTb");
            this.remoteUsernameTb.BackgroundImage = null;
            this.remoteUsernameTb.Font = null;
            this.remoteUsernameTb.Name = "remoteUsernameTb";
            // 
            // remotePasswordLabel
            // 
            this.remotePasswordLabel.AccessibleDescription = null;
            this.remotePasswordLabel.AccessibleName = null;
            resources.ApplyResources(this.remotePasswordLabel, "remotePasswordLabel");
            this.remotePasswordLabel.Font = null;
            this.remotePasswordLabel.Name = "remotePasswordLabel";
            this.remotePasswordLabel.UseRoundEdges = false;
            // 
            // remotePasswordTb
            // 
            this.remotePasswordTb.AccessibleDescription = null;
            this.remotePasswordTb.AccessibleName = null;
            resources.ApplyResources(this.remotePasswordTb, "remotePasswordTb");
            this.remotePasswordTb.BackgroundImage = null;
            this.remotePasswordTb.Font = null;
            this.remotePasswordTb.Name = "remotePasswordTb";
            // 
            // authorityCombo
            // 
            this.authorityCombo.AccessibleDescription = null;
            this.authorityCombo.AccessibleName = null;
            resources.ApplyResources(this.authorityCombo, "authorityCombo");
            this.authorityCombo.BackgroundImage = null;
            this.authorityCombo.Font = null;
            this.authorityCombo.FormattingEnabled = true;
            this.authorityCombo.Items.AddRange(new object[] {
            resources.GetString("authorityCombo.Items"),
            resources.GetString("authorityCombo.Items1")});
            this.authorityCombo.Name = "authorityCombo";
            // 
            // authorityLabel
            // 
            this.authorityLabel.AccessibleDescription = null;
            this.authorityLabel.AccessibleName = null;
            resources.ApplyResources(this.authorityLabel, "authorityLabel");
            this.authorityLabel.Font = null;
            this.authorityLabel.Name = "authorityLabel";
            this.authorityLabel.UseRoundEdges = false;
            // 
            // timeoutUpDown
            // 
            this.timeoutUpDown.AccessibleDescription = null;
            this.timeoutUpDown.AccessibleName = null;
            resources.ApplyResources(this.timeoutUpDown, "timeoutUpDown");
            this.timeoutUpDown.Font = null;
            this.timeoutUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.timeoutUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.timeoutUpDown.Name = "timeoutUpDown";
            this.timeoutUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            // 
            // impersonationLevelCombo
            // 
            this.impersonationLevelCombo.AccessibleDescription = null;
            this.impersonationLevelCombo.AccessibleName = null;
            resources.ApplyResources(this.impersonationLevelCombo, "impersonationLevelCombo");
            this.impersonationLevelCombo.BackgroundImage = null;
            this.impersonationLevelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.impersonationLevelCombo.Font = null;
            this.impersonationLevelCombo.FormattingEnabled = true;
            this.impersonationLevelCombo.Name = "impersonationLevelCombo";
            // 
            // authenticationLevelCombo
            // 
            this.authenticationLevelCombo.AccessibleDescription = null;
            this.authenticationLevelCombo.AccessibleName = null;
            resources.ApplyResources(this.authenticationLevelCombo, "authenticationLevelCombo");
            this.authenticationLevelCombo.BackgroundImage = null;
            this.authenticationLevelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.authenticationLevelCombo.Font = null;
            this.authenticationLevelCombo.FormattingEnabled = true;
            this.authenticationLevelCombo.Name = "authenticationLevelCombo";
            // 
            // impersonationLevelLabel
            // 
            this.impersonationLevelLabel.AccessibleDescription = null;
            this.impersonationLevelLabel.AccessibleName = null;
            resources.ApplyResources(this.impersonationLevelLabel, "impersonationLevelLabel");
            this.impersonationLevelLabel.Font = null;
            this.impersonationLevelLabel.Name = "impersonationLevelLabel";
            this.impersonationLevelLabel.UseRoundEdges = false;
            // 
            // pathTb
            // 
            this.pathTb.AccessibleDescription = null;
            this.pathTb.AccessibleName = null;
            resources.ApplyResources(this.pathTb, "pathTb");
            this.pathTb.BackgroundImage = null;
            this.pathTb.Font = null;
            this.pathTb.Name = "pathTb";
            // 
            // authenticationLevelLabel
            // 
            this.authenticationLevelLabel.AccessibleDescription = null;
            this.authenticationLevelLabel.AccessibleName = null;
            resources.ApplyResources(this.authenticationLevelLabel, "authenticationLevelLabel");
            this.authenticationLevelLabel.Font = null;
            this.authenticationLevelLabel.Name = "authenticationLevelLabel";
            this.authenticationLevelLabel.UseRoundEdges = false;
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.AccessibleDescription = null;
            this.timeoutLabel.AccessibleName = null;
            resources.ApplyResources(this.timeoutLabel, "timeoutLabel");
            this.timeoutLabel.Font = null;
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.UseRoundEdges = false;
            // 
            // pathLabel
            // 
            this.pathLabel.AccessibleDescription = null;
            this.pathLabel.AccessibleName = null;
            resources.ApplyResources(this.pathLabel, "pathLabel");
            this.pathLabel.Font = null;
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.UseRoundEdges = false;
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.UseRoundEdges = false;
            // 
            // arrangeLineByLineCheck
            // 
            this.arrangeLineByLineCheck.AccessibleDescription = null;
            this.arrangeLineByLineCheck.AccessibleName = null;
            resources.ApplyResources(this.arrangeLineByLineCheck, "arrangeLineByLineCheck");
            this.arrangeLineByLineCheck.BackgroundImage = null;
            this.arrangeLineByLineCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.arrangeLineByLineCheck.Checked = true;
            this.arrangeLineByLineCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.arrangeLineByLineCheck.Font = null;
            this.arrangeLineByLineCheck.Name = "arrangeLineByLineCheck";
            this.arrangeLineByLineCheck.UseRoundEdges = false;
            this.arrangeLineByLineCheck.UseVisualStyleBackColor = true;
            this.arrangeLineByLineCheck.CheckedChanged += new System.EventHandler(this.useRemoteConnectionCheck_CheckedChanged);
            // 
            // remoteConnectionGroup
            // 
            this.remoteConnectionGroup.AccessibleDescription = null;
            this.remoteConnectionGroup.AccessibleName = null;
            resources.ApplyResources(this.remoteConnectionGroup, "remoteConnectionGroup");
            this.remoteConnectionGroup.BackgroundImage = null;
            this.remoteConnectionGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.remoteConnectionGroup.Controls.Add(this.authorityCombo);
            this.remoteConnectionGroup.Controls.Add(this.remoteComputerLabel);
            this.remoteConnectionGroup.Controls.Add(this.remoteUsernameTb);
            this.remoteConnectionGroup.Controls.Add(this.remotePasswordTb);
            this.remoteConnectionGroup.Controls.Add(this.remoteUsernameLabel);
            this.remoteConnectionGroup.Controls.Add(this.remoteComputerTb);
            this.remoteConnectionGroup.Controls.Add(this.authorityLabel);
            this.remoteConnectionGroup.Controls.Add(this.remotePasswordLabel);
            this.remoteConnectionGroup.Font = null;
            this.remoteConnectionGroup.HasExpander = false;
            this.remoteConnectionGroup.Image = null;
            this.remoteConnectionGroup.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.remoteConnectionGroup.IsExpanded = true;
            this.remoteConnectionGroup.Name = "remoteConnectionGroup";
            this.remoteConnectionGroup.TabStop = false;
            this.remoteConnectionGroup.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.remoteConnectionGroup.UseRoundEdges = false;
            // 
            // WqlOptionControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.useRemoteConnectionCheck);
            this.Controls.Add(this.remoteConnectionGroup);
            this.Controls.Add(this.timeoutUpDown);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.impersonationLevelCombo);
            this.Controls.Add(this.arrangeLineByLineCheck);
            this.Controls.Add(this.authenticationLevelCombo);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.impersonationLevelLabel);
            this.Controls.Add(this.timeoutLabel);
            this.Controls.Add(this.pathTb);
            this.Controls.Add(this.authenticationLevelLabel);
            this.Font = null;
            this.Name = "WqlOptionControl";
            this.Load += new System.EventHandler(this.WqlOptionControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timeoutUpDown)).EndInit();
            this.remoteConnectionGroup.ResumeLayout(false);
            this.remoteConnectionGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Alrivel.Jade.JadeCheckBox useRemoteConnectionCheck;
        private Alrivel.Jade.JadeLabel remoteComputerLabel;
        private Alrivel.Jade.JadeTextBox remoteComputerTb;
        private Alrivel.Jade.JadeLabel remoteUsernameLabel;
        private Alrivel.Jade.JadeTextBox remoteUsernameTb;
        private Alrivel.Jade.JadeLabel remotePasswordLabel;
        private Alrivel.Jade.JadeTextBox remotePasswordTb;
        private Alrivel.Jade.JadeLabel titleLabel;
        private Alrivel.Jade.JadeCheckBox arrangeLineByLineCheck;
        private Alrivel.Jade.JadeTextBox pathTb;
        private Alrivel.Jade.JadeLabel authenticationLevelLabel;
        private Alrivel.Jade.JadeLabel pathLabel;
        private Alrivel.Jade.JadeComboBox authenticationLevelCombo;
        private Alrivel.Jade.JadeComboBox impersonationLevelCombo;
        private Alrivel.Jade.JadeLabel impersonationLevelLabel;
        private Alrivel.Jade.JadeComboBox authorityCombo;
        private Alrivel.Jade.JadeLabel authorityLabel;
        private Alrivel.Jade.JadeNumericUpDown timeoutUpDown;
        private Alrivel.Jade.JadeLabel timeoutLabel;
        private Alrivel.Jade.JadeGroupBox remoteConnectionGroup;
    }
}
