/*
 * Modal settings dialog that hosts one navigation node for the general settings page. That page's
 * checkboxes write into the shared settings object as soon as they change. OK therefore persists
 * them with Save, while Cancel or any other close calls Reload to drop the edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alrivel.Jade;
using Alrivel.Jade.Pebbles.Container;

namespace Alrivel.Grasshopper.Forms
{
	public class SettingsForm : JadeForm
	{		
		#region Designer
		
		JadeButton okBtn, cancelBtn;
		NavigationPanelControl navigationPanel;
		private System.Windows.Forms.ImageList treeImages;
		private IContainer components;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this.okBtn = new Alrivel.Jade.JadeButton();
			this.cancelBtn = new Alrivel.Jade.JadeButton();
			this.navigationPanel = new Alrivel.Jade.Pebbles.Container.NavigationPanelControl();
			this.treeImages = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// okBtn
			// 
			resources.ApplyResources(this.okBtn, "okBtn");
			this.okBtn.Name = "okBtn";
			this.okBtn.Renderer.RenderState = Alrivel.Jade.JadeRenderState.Normal;
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			resources.ApplyResources(this.cancelBtn, "cancelBtn");
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Renderer.RenderState = Alrivel.Jade.JadeRenderState.Normal;
			this.cancelBtn.UseVisualStyleBackColor = true;
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// navigationPanel
			// 
			resources.ApplyResources(this.navigationPanel, "navigationPanel");
			this.navigationPanel.EnableHeader = false;
			this.navigationPanel.Name = "navigationPanel";
			// 
			// treeImages
			// 
			this.treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImages.ImageStream")));
			this.treeImages.TransparentColor = System.Drawing.Color.Transparent;
			this.treeImages.Images.SetKeyName(0, "preferences.png");
			// 
			// SettingsForm
			// 
			this.AcceptButton = this.okBtn;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.Controls.Add(this.navigationPanel);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SettingsForm";
			this.Renderer.RenderState = Alrivel.Jade.JadeRenderState.Normal;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion
		
		public SettingsForm()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the navigation panel and image list
			// used here.
			InitializeForm();
		}
		
		void InitializeForm()
		{
			navigationPanel.Tree.ImageList = this.treeImages;
			
			// The image key must match the name the image list entry gets in InitializeComponent.
			NavigationNode generalNode = new NavigationNode(Properties.Resources.Global, "preferences.png");
			generalNode.TitleText = Properties.Resources.GlobalSettings;
			
			generalNode.ContentControl = new Controls.SettingsControl() { Dock = DockStyle.Fill };
			
			navigationPanel.Tree.Nodes.Add(generalNode);
			
			navigationPanel.Tree.SelectedNode = generalNode;
		}
		
		void okBtn_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.Save();
			// Set before Close so that OnFormClosing sees OK and skips the reload.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		void cancelBtn_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.Reload();
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Any close other than OK (including the window's close box) discards bound edits.
			if (!e.Cancel && this.DialogResult != DialogResult.OK)
			{
				Properties.Settings.Default.Reload();
			}
		}
	}
}
