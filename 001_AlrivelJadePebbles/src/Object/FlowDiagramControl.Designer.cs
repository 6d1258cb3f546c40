namespace Alrivel.Jade.Pebbles.Object {

#if !DOC_20150311
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Container;
using Alrivel.Jade.Pebbles.Properties;

public partial class FlowDiagramControl
{
    private System.ComponentModel.IContainer components = null;
    private JadeSplitContainer mainSplitter;
    private PropertyGrid elementPropGrid;
    private Alrivel.Jade.Pebbles.Container.CanvasPanelPanel canvasPanel;
    private JadeSplitContainer propertySplitter;
    private JadeListView elementList;
    private ImageList elementImages;
    private ToolStrip canvasToolStrip;
    private ToolStripButton defaultElementToolBtn;
    private ToolStripButton rectTextElementToolBtn;
    private ToolStripButton elipseTextElementToolBtn;
    private ToolStripButton staticImageElementToolBtn;
    private ToolStripButton textElementToolBtn;
    private ToolStripButton lineElementToolBtn;
    private ToolStripButton relationElementToolBtn;
    private ToolStripTextBox canvasWidthTb;
    private ToolStripTextBox canvasHeightTb;
    private ToolStripButton canvasRefreshBtn;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlowDiagramControl));
        mainSplitter = new JadeSplitContainer();
        propertySplitter = new JadeSplitContainer();
        elementList = new JadeListView();
        elementPropGrid = new PropertyGrid();
        canvasPanel = new CanvasPanelPanel();
        canvasToolStrip = new ToolStrip();
        defaultElementToolBtn = new ToolStripButton();
        rectTextElementToolBtn = new ToolStripButton();
        elipseTextElementToolBtn = new ToolStripButton();
        staticImageElementToolBtn = new ToolStripButton();
        textElementToolBtn = new ToolStripButton();
        lineElementToolBtn = new ToolStripButton();
        relationElementToolBtn = new ToolStripButton();
        canvasWidthTb = new ToolStripTextBox();
        canvasHeightTb = new ToolStripTextBox();
        canvasRefreshBtn = new ToolStripButton();
        elementImages = new ImageList(this.components);
        mainSplitter.Panel1.SuspendLayout();
        mainSplitter.Panel2.SuspendLayout();
        mainSplitter.SuspendLayout();
        propertySplitter.Panel1.SuspendLayout();
        propertySplitter.Panel2.SuspendLayout();
        propertySplitter.SuspendLayout();
        canvasToolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainSplitter
        // 
        mainSplitter.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
            | AnchorStyles.Right)));
        mainSplitter.FixedPanel = FixedPanel.Panel1;
        mainSplitter.Location = new System.Drawing.Point(0, 28);
        mainSplitter.Name = "mainSplitter";
        // 
        // mainSplitter.Panel1
        // 
        mainSplitter.Panel1.Controls.Add(propertySplitter);
        // 
        // mainSplitter.Panel2
        // 
        mainSplitter.Panel2.AutoScroll = true;
        mainSplitter.Panel2.Controls.Add(canvasPanel);
        mainSplitter.Size = new System.Drawing.Size(660, 413);
        mainSplitter.SplitterDistance = 219;
        mainSplitter.TabIndex = 0;
        // 
        // propertySplitter
        // 
        propertySplitter.Dock = DockStyle.Fill;
        propertySplitter.FixedPanel = FixedPanel.Panel2;
        propertySplitter.Location = new System.Drawing.Point(0, 0);
        propertySplitter.Name = "propertySplitter";
        propertySplitter.Orientation = Orientation.Horizontal;
        // 
        // propertySplitter.Panel1
        // 
        propertySplitter.Panel1.Controls.Add(elementList);
        // 
        // propertySplitter.Panel2
        // 
        propertySplitter.Panel2.Controls.Add(elementPropGrid);
        propertySplitter.Size = new System.Drawing.Size(219, 413);
        propertySplitter.SplitterDistance = 138;
        propertySplitter.TabIndex = 1;
        // 
        // elementList
        // 
        elementList.Dock = DockStyle.Fill;
        elementList.HideSelection = false;
        elementList.Location = new System.Drawing.Point(0, 0);
        elementList.MultiSelect = false;
        elementList.Name = "elementList";
        elementList.Size = new System.Drawing.Size(219, 138);
        elementList.Sorting = SortOrder.Ascending;
        elementList.TabIndex = 0;
        elementList.UseCompatibleStateImageBehavior = false;
        elementList.View = View.List;
        elementList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(elementList_ItemSelectionChanged);
        elementList.KeyDown += new KeyEventHandler(elementList_KeyDown);
        // 
        // elementPropGrid
        // 
        elementPropGrid.Dock = DockStyle.Fill;
        elementPropGrid.HelpVisible = false;
        elementPropGrid.Location = new System.Drawing.Point(0, 0);
        elementPropGrid.Name = "elementPropGrid";
        elementPropGrid.Size = new System.Drawing.Size(219, 271);
        elementPropGrid.TabIndex = 0;
        elementPropGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(elementPropGrid_PropertyValueChanged);
        // 
        // canvasPanel
        // 
        canvasPanel.BackColor = System.Drawing.Color.White;
        canvasPanel.Location = new System.Drawing.Point(0, 0);
        canvasPanel.Name = "canvasPanel";
        canvasPanel.Size = new System.Drawing.Size(336, 316);
        canvasPanel.TabIndex = 0;
        canvasPanel.Paint += new PaintEventHandler(canvasPanel_Paint);
        canvasPanel.PreviewKeyDown += new PreviewKeyDownEventHandler(canvasPanel_PreviewKeyDown);
        canvasPanel.MouseMove += new MouseEventHandler(canvasPanel_MouseMove);
        canvasPanel.MouseDown += new MouseEventHandler(canvasPanel_MouseDown);
        canvasPanel.MouseUp += new MouseEventHandler(canvasPanel_MouseUp);
        // 
        // canvasToolStrip
        // 
        canvasToolStrip.Items.AddRange(new ToolStripItem[] {
            defaultElementToolBtn,
            rectTextElementToolBtn,
            elipseTextElementToolBtn,
            staticImageElementToolBtn,
            textElementToolBtn,
            lineElementToolBtn,
            relationElementToolBtn,
            canvasWidthTb,
            canvasHeightTb,
            canvasRefreshBtn});
        canvasToolStrip.Location = new System.Drawing.Point(0, 0);
        canvasToolStrip.Name = "canvasToolStrip";
        canvasToolStrip.Size = new System.Drawing.Size(660, 25);
        canvasToolStrip.TabIndex = 1;
        canvasToolStrip.Text = "Default";
        // 
        // defaultElementToolBtn
        // 
        defaultElementToolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        defaultElementToolBtn.Image = ((System.Drawing.Image)(Resources.CursorElement));
        defaultElementToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        defaultElementToolBtn.Name = "defaultElementToolBtn";
        defaultElementToolBtn.Size = new System.Drawing.Size(23, 22);
        defaultElementToolBtn.Text = "Default";
        defaultElementToolBtn.Click += new System.EventHandler(defaultElementToolBtn_Click);
        // 
        // rectTextElementToolBtn
        // 
        rectTextElementToolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        rectTextElementToolBtn.Image = ((System.Drawing.Image)(Resources.RectangularElement));
        rectTextElementToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        rectTextElementToolBtn.Name = "rectTextElementToolBtn";
        rectTextElementToolBtn.Size = new System.Drawing.Size(23, 22);
        rectTextElementToolBtn.Text = "Rectangular";
        rectTextElementToolBtn.Click += new System.EventHandler(rectTextElementToolBtn_Click);
        // 
        // elipseTextElementToolBtn
        // 
        elipseTextElementToolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        elipseTextElementToolBtn.Image = ((System.Drawing.Image)(Resources.ElipseElement));
        elipseTextElementToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        elipseTextElementToolBtn.Name = "elipseTextElementToolBtn";
        elipseTextElementToolBtn.Size = new System.Drawing.Size(23, 22);
        elipseTextElementToolBtn.Text = "Elipse";
        elipseTextElementToolBtn.Click += new System.EventHandler(elipseTextElementToolBtn_Click);
        // 
        // staticImageElementToolBtn
        // 
        staticImageElementToolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        staticImageElementToolBtn.Image = ((System.Drawing.Image)(Resources.ImageElement));
        staticImageElementToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        staticImageElementToolBtn.Name = "staticImageElementToolBtn";
        staticImageElementToolBtn.Size = new System.Drawing.Size(23, 22);
        staticImageElementToolBtn.Text = "Image";
        staticImageElementToolBtn.Click += new System.EventHandler(staticImageElementToolBtn_Click);
        // 
        // textElementToolBtn
        // 
        textElementToolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        textElementToolBtn.Image = ((System.Drawing.Image)(Resources.TextElement));
        textElementToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        textElementToolBtn.Name = "textElementToolBtn";
        textElementToolBtn.Size = new System.Drawing.Size(23, 22);
        textElementToolBtn.Text = "Text";
        textElementToolBtn.Click += new System.EventHandler(textElementToolBtn_Click);
        // 
        // lineElementToolBtn
        // 
        lineElementToolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        lineElementToolBtn.Image = ((System.Drawing.Image)(Resources.LineElement));
        lineElementToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        lineElementToolBtn.Name = "lineElementToolBtn";
        lineElementToolBtn.Size = new System.Drawing.Size(23, 22);
        lineElementToolBtn.Text = "Line";
        lineElementToolBtn.Click += new System.EventHandler(lineElementToolBtn_Click);
        // 
        // relationElementToolBtn
        // 
        relationElementToolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        relationElementToolBtn.Image = ((System.Drawing.Image)(Resources.RelationElement));
        relationElementToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        relationElementToolBtn.Name = "relationElementToolBtn";
        relationElementToolBtn.Size = new System.Drawing.Size(23, 22);
        relationElementToolBtn.Text = "Relation";
        relationElementToolBtn.Click += new System.EventHandler(relationElementToolBtn_Click);
        // 
        // canvasWidthTb
        // 
        canvasWidthTb.MaxLength = 5;
        canvasWidthTb.Name = "canvasWidthTb";
        canvasWidthTb.Size = new System.Drawing.Size(50, 25);
        canvasWidthTb.Leave += new EventHandler(canvasWidthTb_Leave);
        // 
        // canvasHeightTb
        // 
        canvasHeightTb.MaxLength = 5;
        canvasHeightTb.Name = "canvasHeightTb";
        canvasHeightTb.Size = new System.Drawing.Size(50, 25);
        canvasHeightTb.Leave += new EventHandler(canvasHeightTb_Leave);
        // 
        // canvasRefreshBtn
        // 
        canvasRefreshBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        canvasRefreshBtn.Image = ((System.Drawing.Image)(Resources.Refresh));
        canvasRefreshBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
        canvasRefreshBtn.Name = "canvasRefreshBtn";
        canvasRefreshBtn.Size = new System.Drawing.Size(23, 22);
        canvasRefreshBtn.Text = "Refresh";
        canvasRefreshBtn.Click += new System.EventHandler(canvasRefreshBtn_Click);
        // 
        // elementImages
        // 
        elementImages.ImageStream = ((ImageListStreamer)(resources.GetObject("elementImages.ImageStream")));
        elementImages.TransparentColor = System.Drawing.Color.Transparent;
        elementImages.Images.SetKeyName(0, "Check.png");
        elementImages.Images.SetKeyName(1, "Cross.png");
        elementImages.Images.SetKeyName(2, "Flag.png");
        elementImages.Images.SetKeyName(3, "Flash.png");
        elementImages.Images.SetKeyName(4, "Forbidden.png");
        elementImages.Images.SetKeyName(5, "Information.png");
        elementImages.Images.SetKeyName(6, "LogicAnd.png");
        elementImages.Images.SetKeyName(7, "LogicNot.png");
        elementImages.Images.SetKeyName(8, "LogicOr.png");
        elementImages.Images.SetKeyName(9, "Warning.png");
        // 
        // FlowDiagramControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(canvasToolStrip);
        this.Controls.Add(mainSplitter);
        this.Name = "FlowDiagramControl";
        this.Size = new System.Drawing.Size(660, 441);
        Load += new EventHandler(FlowDiagramControl_Load);
        Resize += new EventHandler(FlowDiagramControl_Resize);
        mainSplitter.Panel1.ResumeLayout(false);
        mainSplitter.Panel2.ResumeLayout(false);
        mainSplitter.ResumeLayout(false);
        propertySplitter.Panel1.ResumeLayout(false);
        propertySplitter.Panel2.ResumeLayout(false);
        propertySplitter.ResumeLayout(false);
        canvasToolStrip.ResumeLayout(false);
        canvasToolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
#endif
}
