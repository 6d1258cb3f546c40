namespace Alrivel.Grasshopper.Controls
{
	partial class SettingsControl
	{
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
			this.showOtherTabCheck = new Alrivel.Jade.JadeCheckBox();
			this.showImageTabCheck = new Alrivel.Jade.JadeCheckBox();
			this.showFormTabCheck = new Alrivel.Jade.JadeCheckBox();
			this.saveWarningCheck = new Alrivel.Jade.JadeCheckBox();
			this.showPreviewTabCheck = new Alrivel.Jade.JadeCheckBox();
			this.autoSizeColumnsCheck = new Alrivel.Jade.JadeCheckBox();
			this.SuspendLayout();
			// 
			// showOtherTabCheck
			// 
			resources.ApplyResources(this.showOtherTabCheck, "showOtherTabCheck");
			this.showOtherTabCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.showOtherTabCheck.CheckBorderWidth = 1.5F;
			this.showOtherTabCheck.Checked = global::Alrivel.Grasshopper.Properties.Settings.Default.ShowOtherTab;
			this.showOtherTabCheck.CheckPadding = new System.Windows.Forms.Padding(0, 0, 1, 1);
			this.showOtherTabCheck.CheckSize = new System.Drawing.Size(12, 12);
			this.showOtherTabCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showOtherTabCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.Grasshopper.Properties.Settings.Default, "ShowOtherTab", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.showOtherTabCheck.ImagePadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showOtherTabCheck.Name = "showOtherTabCheck";
			this.showOtherTabCheck.TextPadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showOtherTabCheck.UseRoundEdges = false;
			this.showOtherTabCheck.UseVisualStyleBackColor = true;
			// 
			// showImageTabCheck
			// 
			resources.ApplyResources(this.showImageTabCheck, "showImageTabCheck");
			this.showImageTabCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.showImageTabCheck.CheckBorderWidth = 1.5F;
			this.showImageTabCheck.Checked = global::Alrivel.Grasshopper.Properties.Settings.Default.ShowImageTab;
			this.showImageTabCheck.CheckPadding = new System.Windows.Forms.Padding(0, 0, 1, 1);
			this.showImageTabCheck.CheckSize = new System.Drawing.Size(12, 12);
			this.showImageTabCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showImageTabCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.Grasshopper.Properties.Settings.Default, "ShowImageTab", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.showImageTabCheck.ImagePadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showImageTabCheck.Name = "showImageTabCheck";
			this.showImageTabCheck.TextPadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showImageTabCheck.UseRoundEdges = false;
			this.showImageTabCheck.UseVisualStyleBackColor = true;
			// 
			// showFormTabCheck
			// 
			resources.ApplyResources(this.showFormTabCheck, "showFormTabCheck");
			this.showFormTabCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.showFormTabCheck.CheckBorderWidth = 1.5F;
			this.showFormTabCheck.Checked = global::Alrivel.Grasshopper.Properties.Settings.Default.ShowFormTab;
			this.showFormTabCheck.CheckPadding = new System.Windows.Forms.Padding(0, 0, 1, 1);
			this.showFormTabCheck.CheckSize = new System.Drawing.Size(12, 12);
			this.showFormTabCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showFormTabCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.Grasshopper.Properties.Settings.Default, "ShowFormTab", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.showFormTabCheck.ImagePadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showFormTabCheck.Name = "showFormTabCheck";
			this.showFormTabCheck.TextPadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showFormTabCheck.UseRoundEdges = false;
			this.showFormTabCheck.UseVisualStyleBackColor = true;
			// 
			// saveWarningCheck
			// 
			resources.ApplyResources(this.saveWarningCheck, "saveWarningCheck");
			this.saveWarningCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.saveWarningCheck.CheckBorderWidth = 1.5F;
			this.saveWarningCheck.Checked = global::Alrivel.Grasshopper.Properties.Settings.Default.SaveWarningOnProblems;
			this.saveWarningCheck.CheckPadding = new System.Windows.Forms.Padding(0, 0, 1, 1);
			this.saveWarningCheck.CheckSize = new System.Drawing.Size(12, 12);
			this.saveWarningCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.saveWarningCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.Grasshopper.Properties.Settings.Default, "SaveWarningOnProblems", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.saveWarningCheck.ImagePadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.saveWarningCheck.Name = "saveWarningCheck";
			this.saveWarningCheck.TextPadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.saveWarningCheck.UseRoundEdges = false;
			this.saveWarningCheck.UseVisualStyleBackColor = true;
			// 
			// showPreviewTabCheck
			// 
			resources.ApplyResources(this.showPreviewTabCheck, "showPreviewTabCheck");
			this.showPreviewTabCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.showPreviewTabCheck.CheckBorderWidth = 1.5F;
			this.showPreviewTabCheck.Checked = global::Alrivel.Grasshopper.Properties.Settings.Default.ShowPreviewTab;
			this.showPreviewTabCheck.CheckPadding = new System.Windows.Forms.Padding(0, 0, 1, 1);
			this.showPreviewTabCheck.CheckSize = new System.Drawing.Size(12, 12);
			this.showPreviewTabCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showPreviewTabCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.Grasshopper.Properties.Settings.Default, "ShowPreviewTab", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.showPreviewTabCheck.ImagePadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showPreviewTabCheck.Name = "showPreviewTabCheck";
			this.showPreviewTabCheck.TextPadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.showPreviewTabCheck.UseRoundEdges = false;
			this.showPreviewTabCheck.UseVisualStyleBackColor = true;
			// 
			// autoSizeColumnsCheck
			// 
			resources.ApplyResources(this.autoSizeColumnsCheck, "autoSizeColumnsCheck");
			this.autoSizeColumnsCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.autoSizeColumnsCheck.CheckBorderWidth = 1.5F;
			this.autoSizeColumnsCheck.Checked = global::Alrivel.Grasshopper.Properties.Settings.Default.AutoSizeColumns;
			this.autoSizeColumnsCheck.CheckPadding = new System.Windows.Forms.Padding(0, 0, 1, 1);
			this.autoSizeColumnsCheck.CheckSize = new System.Drawing.Size(12, 12);
			this.autoSizeColumnsCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.Grasshopper.Properties.Settings.Default, "AutoSizeColumns", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.autoSizeColumnsCheck.ImagePadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.autoSizeColumnsCheck.Name = "autoSizeColumnsCheck";
			this.autoSizeColumnsCheck.TextPadding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.autoSizeColumnsCheck.UseRoundEdges = false;
			this.autoSizeColumnsCheck.UseVisualStyleBackColor = true;
			// 
			// SettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.autoSizeColumnsCheck);
			this.Controls.Add(this.showPreviewTabCheck);
			this.Controls.Add(this.showOtherTabCheck);
			this.Controls.Add(this.showImageTabCheck);
			this.Controls.Add(this.showFormTabCheck);
			this.Controls.Add(this.saveWarningCheck);
			this.Name = "SettingsControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private Alrivel.Jade.JadeCheckBox showOtherTabCheck;
		private Alrivel.Jade.JadeCheckBox showImageTabCheck;
		private Alrivel.Jade.JadeCheckBox showFormTabCheck;
		private Alrivel.Jade.JadeCheckBox saveWarningCheck;
		private Alrivel.Jade.JadeCheckBox showPreviewTabCheck;
		private Alrivel.Jade.JadeCheckBox autoSizeColumnsCheck;
	}
}
