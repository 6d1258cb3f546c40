namespace Alrivel.Jade.Pebbles.Object {
#if !DOC_20150311
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Alrivel.Jade.Pebbles.Container;
using Alrivel.Jade.Pebbles.Properties;

public partial class FlowDiagramControl : UserControl
{
    private FlowDiagramContainer _diagramContainer = new FlowDiagramContainer();
    private DrawingElement _selectedElement;
    private Point _mouseDownPoint = Point.Empty;
    private DrawingElement _mouseDownElement;
    private Point _mouseDownDeltaPoint = Point.Empty;
    private DrawingElement _mouseUpElement;
    private Point _mouseUpPoint = Point.Empty;
    private bool _mouseDown;
    private Point _mouseDownDelta = Point.Empty;
    private const int NearEdgeDelta = 20;
    private bool _nearEdgeMoving;
    private Color _defaultElementTextColor = Color.Black;
    private Color _defaultElementBorderColor = Color.DimGray;
    private Color _defaultElementBeginColor = Color.LightSteelBlue;
    private Color _defaultElementEndColor = Color.White;
    private bool _hasChanged;
    private Mode _mode;

    private enum Mode
    {
        Dragging,
        DrawRectangularElement,
        DrawRectangularTextElement,
        DrawElipseElement,
        DrawElipseTextElement,
        DrawLineElement,
        DrawTextElement,
        DrawRelationElement,
        DrawStaticImageElement
    };

    public FlowDiagramContainer DiagramContainer
    {
        get
        {
            return _diagramContainer;
        }
    }

    public bool ShowDiagram
    {
        get
        {
            return !mainSplitter.Panel2Collapsed;
        }
        set
        {
            mainSplitter.Panel2Collapsed = !value;
        }
    }

    public bool ToolbarDisabled
    {
        get
        {
            return !canvasToolStrip.Enabled;
        }
        set
        {
            canvasToolStrip.Enabled = !value;
        }
    }

    public ToolStrip CanvasToolStrip
    {
        get
        {
            return canvasToolStrip;
        }
    }

    public bool ShowWorkPanel
    {
        get
        {
            return !mainSplitter.Panel1Collapsed;
        }
        set
        {
            mainSplitter.Panel1Collapsed = !value;
        }
    }

    public bool ShowElementList
    {
        get
        {
            return !propertySplitter.Panel1Collapsed;
        }
        set
        {
            propertySplitter.Panel1Collapsed = !value;
        }
    }

    public bool ShowElementProperties
    {
        get
        {
            return !propertySplitter.Panel2Collapsed;
        }
        set
        {
            propertySplitter.Panel2Collapsed = !value;
        }
    }

    public Color DefaultElementTextColor
    {
        get
        {
            return _defaultElementTextColor;
        }
        set
        {
            _defaultElementTextColor = value;
        }
    }

    public Color DefaultElementBorderColor
    {
        get
        {
            return _defaultElementBorderColor;
        }
        set
        {
            _defaultElementBorderColor = value;
        }
    }

    public Color DefaultElementBeginColor
    {
        get
        {
            return _defaultElementBeginColor;
        }
        set
        {
            _defaultElementBeginColor = value;
        }
    }

    public Color DefaultElementEndColor
    {
        get
        {
            return _defaultElementEndColor;
        }
        set
        {
            _defaultElementEndColor = value;
        }
    }

    public Size CanvasSize
    {
        get
        {
            return canvasPanel.Size;
        }
        set
        {
            canvasPanel.Size = value;
            canvasWidthTb.Text = value.Width.ToString();
            canvasHeightTb.Text = value.Height.ToString();
        }
    }

    public bool ReadOnly
    {
        get;
        set;
    }

    public bool HasChanged
    {
        get
        {
            return _hasChanged;
        }
    }

    public bool HasElements
    {
        get
        {
            return _diagramContainer.Elements.Count != 0;
        }
    }

    public FlowDiagramControl()
    {
        InitializeComponent();

        // Add all images of elementImages to ImageElement.ImageContainer
        ImageElement.ImageContainer.Clear();
        foreach (string key in elementImages.Images.Keys)
        {
            ImageElement.ImageContainer.Add(key, elementImages.Images[key]);
        }
    }

    // Find Element Of CanvasPanel
    private DrawingElement HitTest(Point p)
    {
        foreach (DrawingElement element in _diagramContainer.Elements)
        {
            if (element.HitTest(p))
            {
                return element;
            }
        }

        return null;
    }

    // Find Elements Of CanvasPanel
    private List<DrawingElement> HitTestAll(Point p)
    {
        List<DrawingElement> element = new List<DrawingElement>();
        foreach (DrawingElement element2 in _diagramContainer.Elements)
        {
            if (element2.HitTest(p))
            {
                element.Add(element2);
            }
        }

        return element;
    }

    // Refresh All Elements Of CanvasPanel
    public override void Refresh()
    {
        base.Refresh();
        RefreshView();
        UpdateList();
        UpdatePropertyView();
    }

    #region "PanelMouse/KeyEvent"

    private void canvasPanel_MouseDown(object sender, MouseEventArgs e)
    {
        if (ReadOnly)
        {
            return;
        }

        // To Receive For KeyEvent
        canvasPanel.Focus();

        _mouseDown = true;

        // The X and Y of click point of left button
        _mouseDownPoint = e.Location;

        // Find Element of Point(X, Y)
        _mouseDownElement = HitTest(e.Location);

        // Click's X/Y - Element's Location
        if (_mouseDownElement != null)
        {
            _mouseDownDeltaPoint = new Point(_mouseDownPoint.X - _mouseDownElement.Location.X, _mouseDownPoint.Y - _mouseDownElement.Location.Y);
        }

        // When curr. state is selecting
        if (_mode == Mode.Dragging)
        {
            // Selects Element
            _selectedElement = _mouseDownElement;
        }
        else if (_mode == Mode.DrawLineElement)
        {
            // Create an instance of Element, and Add to List
            _selectedElement = new LineElement();
            ((LineElement)_selectedElement).LineColor = _defaultElementBorderColor;
            _selectedElement.Location = _mouseDownPoint;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }
        else if (_mode == Mode.DrawTextElement)
        {
            // Create an instance of Element, and Add to List
            _selectedElement = new TextElement();
            ((TextElement)_selectedElement).FontColor = _defaultElementTextColor;
            _selectedElement.Location = _mouseDownPoint;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }
        else if (_mode == Mode.DrawRectangularTextElement)
        {
            // Create an instance of Element, and Add to List
            _selectedElement = new RectangularTextElement();
            ((RectangularTextElement)_selectedElement).BorderColor = _defaultElementBorderColor;
            ((RectangularTextElement)_selectedElement).ContentColorBegin = _defaultElementBeginColor;
            ((RectangularTextElement)_selectedElement).ContentColorEnd = _defaultElementEndColor;
            ((RectangularTextElement)_selectedElement).TextFontColor = _defaultElementTextColor;
            ((RectangularTextElement)_selectedElement).TitleFontColor = _defaultElementTextColor;
            _selectedElement.Location = _mouseDownPoint;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }
        else if (_mode == Mode.DrawElipseTextElement)
        {
            // Create an instance of Element, and Add to List
            _selectedElement = new ElipseTextElement();
            ((ElipseTextElement)_selectedElement).BorderColor = _defaultElementBorderColor;
            ((ElipseTextElement)_selectedElement).ContentColorBegin = _defaultElementBeginColor;
            ((ElipseTextElement)_selectedElement).ContentColorEnd = _defaultElementEndColor;
            ((ElipseTextElement)_selectedElement).TextFontColor = _defaultElementTextColor;
            ((ElipseTextElement)_selectedElement).TitleFontColor = _defaultElementTextColor;
            _selectedElement.Location = _mouseDownPoint;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }
        else if (_mode == Mode.DrawRectangularElement)
        {
            // Create an instance of Element, and Add to List
            _selectedElement = new RectangularElement();
            ((RectangularElement)_selectedElement).BorderColor = _defaultElementBorderColor;
            ((RectangularElement)_selectedElement).ContentColorBegin = _defaultElementBeginColor;
            ((RectangularElement)_selectedElement).ContentColorEnd = _defaultElementEndColor;
            _selectedElement.Location = _mouseDownPoint;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }
        else if (_mode == Mode.DrawElipseElement)
        {
            // Create an instance of Element, and Add to List
            _selectedElement = new ElipseElement();
            ((ElipseElement)_selectedElement).BorderColor = _defaultElementBorderColor;
            ((ElipseElement)_selectedElement).ContentColorBegin = _defaultElementBeginColor;
            ((ElipseElement)_selectedElement).ContentColorEnd = _defaultElementEndColor;
            _selectedElement.Location = _mouseDownPoint;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }
        else if (_mode == Mode.DrawRelationElement && _mouseDownElement != null)
        {
            // Create an instance of Element, and Add to List
            _selectedElement = new RelationElement();
            ((RelationElement)_selectedElement).LineColor = _defaultElementBorderColor;
            ((RelationElement)_selectedElement).Element1 = _mouseDownElement;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }
        else if (_mode == Mode.DrawStaticImageElement)
        {
            _selectedElement = new StaticImageElement();
            _selectedElement.Location = _mouseDownPoint;
            _diagramContainer.Elements.Add(_selectedElement);
            _hasChanged = true;
        }

        SyncAllController();
    }

    private void canvasPanel_MouseUp(object sender, MouseEventArgs e)
    {
        if (ReadOnly)
        {
            return;
        }

        _mouseUpElement = HitTest(e.Location);
        _mouseUpPoint = e.Location;

        if (_mode == Mode.DrawRelationElement && _mouseUpElement != null && _selectedElement is RelationElement)
        {
            ((RelationElement)_selectedElement).Element2 = _mouseUpElement;
        }

        SyncAllController();
        _mouseDown = false;
    }

    private void canvasPanel_MouseMove(object sender, MouseEventArgs e)
    {
        if (ReadOnly)
        {
            return;
        }

        SetCanvasCursorByMode();

        if (_mouseDown && _selectedElement != null)
        {
            switch (_mode)
            {
                case Mode.Dragging:
                    if (_nearEdgeMoving)
                    {
                        int newWidth = e.Location.X - _selectedElement.Location.X;
                        int newHeight = e.Location.Y - _selectedElement.Location.Y;
                        _selectedElement.Size = new Size(newWidth, newHeight);
                        _hasChanged = true;
                    }
                    else
                    {
                        Point location = _selectedElement.Location;
                        _selectedElement.Location = new Point(e.Location.X - _mouseDownDeltaPoint.X, e.Location.Y - _mouseDownDeltaPoint.Y);
                        if (_selectedElement.SelectionLocation.X < 0)
                        {
                            _selectedElement.Location = new Point(location.X, e.Location.Y - _mouseDownDeltaPoint.Y);
                        }

                        if (_selectedElement.SelectionLocation.Y < 0)
                        {
                            _selectedElement.Location = new Point(_selectedElement.Location.X, location.Y);
                        }

                        _hasChanged = true;
                    }

                    break;
                default:
                    int nWidth = e.Location.X - _selectedElement.Location.X;
                    int nHeight = e.Location.Y - _selectedElement.Location.Y;
                    _selectedElement.Size = new Size(nWidth, nHeight);
                    _hasChanged = true;
                    break;
            }

            Point invalidateLocation = new Point(_selectedElement.Location.X - 10, _selectedElement.Location.Y - 10);
            Size invalidateSize = new Size(_selectedElement.Size.Width + NearEdgeDelta, _selectedElement.Size.Height + NearEdgeDelta);
            Rectangle invalidateRegion = new Rectangle(invalidateLocation, invalidateSize);
            RefreshView(true);
        }
        else if (_mode == Mode.Dragging)
        {
            DrawingElement element = HitTest(e.Location);
            if (element != null && element.CanResize)
            {
                _nearEdgeMoving = element.IsNearEdge(e.Location, NearEdgeDelta);
            }
            else
            {
                _nearEdgeMoving = false;
            }
        }
    }

    private void SetCanvasCursorByMode()
    {
        switch (_mode)
        {
            case Mode.Dragging:
                if (_nearEdgeMoving)
                {
                    canvasPanel.Cursor = Cursors.SizeAll;
                }
                else
                {
                    canvasPanel.Cursor = Cursors.Default;
                }

                break;
            case Mode.DrawLineElement:
            case Mode.DrawTextElement:
            case Mode.DrawElipseElement:
            case Mode.DrawElipseTextElement:
            case Mode.DrawRectangularElement:
            case Mode.DrawRectangularTextElement:
            case Mode.DrawRelationElement:
                canvasPanel.Cursor = Cursors.Cross;
                break;
            default:
                canvasPanel.Cursor = Cursors.Default;
                break;
        }
    }

    private void UncheckAll(object except)
    {
        foreach (object item in canvasToolStrip.Items)
        {
            if (item is ToolStripButton && item != except)
            {
                ((ToolStripButton)item).Checked = false;
            }
        }
    }

    private void canvasPanel_Paint(object sender, PaintEventArgs e)
    {
        DrawIntoContext(e.Graphics);
    }

    private void DrawIntoContext(Graphics context)
    {
        foreach (DrawingElement element in _diagramContainer.FindElementsByType(typeof(RelationElement)))
        {
            element.Paint(context);
        }

        foreach (DrawingElement element2 in _diagramContainer.FindElementsByTypeInversion(typeof(RelationElement)))
        {
            element2.Paint(context);
        }
    }

    #endregion

    #region "ListEvent"

    private void elementPropGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
        _hasChanged = true;
        SyncAllController();
    }

    private void elementList_KeyDown(object sender, KeyEventArgs e)
    {
        if (ReadOnly)
        {
            return;
        }

        if (_selectedElement != null && e.KeyCode == Keys.Delete)
        {
            _diagramContainer.Elements.Remove(_selectedElement);
            elementPropGrid.SelectedObject = null;
            _hasChanged = true;
            UpdateList();
            canvasPanel.Refresh();
        }
    }

    private void canvasPanel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        if (ReadOnly)
        {
            return;
        }

        if (_selectedElement != null && e.KeyCode == Keys.Delete)
        {
            _diagramContainer.Elements.Remove(_selectedElement);
            elementPropGrid.SelectedObject = null;
            _hasChanged = true;
            UpdateList();
            canvasPanel.Refresh();
        }
    }

    private void elementList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        if (e.Item.Tag != null && e.Item.Tag is DrawingElement)
        {
            _selectedElement = (DrawingElement)e.Item.Tag;
            UpdatePropertyView();
            RefreshView();
        }
    }

    #endregion

    private void EnsureCanvasPanelMinSize()
    {
        int _panelMargin = 7;

        var panel2 = mainSplitter.Panel2;
        int width = panel2.Width - _panelMargin;
        int height = panel2.Height - _panelMargin;

        canvasPanel.Width = Math.Max(canvasPanel.Width, width);
        canvasPanel.Height = Math.Max(canvasPanel.Height, height);

        if (canvasWidthTb.Text != canvasPanel.Width.ToString())
        {
            canvasWidthTb.Text = canvasPanel.Width.ToString();
        }

        if (canvasHeightTb.Text != canvasPanel.Height.ToString())
        {
            canvasHeightTb.Text = canvasPanel.Height.ToString();
        }
    }

    private void FlowDiagramControl_Load(object sender, EventArgs e)
    {
        EnsureCanvasPanelMinSize();
        canvasWidthTb.Text = canvasPanel.Width.ToString();
        canvasHeightTb.Text = canvasPanel.Height.ToString();
    }

    // Sync Elements && SelectionList && PropertyGrid && Panel
    private void SyncAllController()
    {
        UpdateList();
        UpdatePropertyView();
        RefreshView();
    }

    // Find Selected Element
    private void SetSelection()
    {
        foreach (DrawingElement element in _diagramContainer.Elements)
        {
            if (element == _selectedElement)
            {
                element.IsSelected = true;
            }
            else
            {
                element.IsSelected = false;
            }
        }
    }

    public void UpdateList()
    {
        elementList.Items.Clear();
        foreach (DrawingElement element in _diagramContainer.Elements)
        {
            ListViewItem lvItem = new ListViewItem(element.Name);
            lvItem.Tag = element;
            if (element == _selectedElement)
            {
                lvItem.Selected = true;
            }

            elementList.Items.Add(lvItem);
        }
    }

    public void UpdatePropertyView()
    {
        elementPropGrid.SelectedObject = _selectedElement;
    }

    // Refresh All Elements Of CanvasPanel
    public void RefreshView()
    {
        RefreshView(false);
    }

    public void RefreshView(bool onlyInvalidate)
    {
        SetSelection();
        if (onlyInvalidate)
        {
            canvasPanel.Invalidate();
        }
        else
        {
            canvasPanel.Refresh();
        }
    }

    // Refresh Specific Element Of CanvasPanel
    public void RefreshView(Rectangle invalidateRegion)
    {
        SetSelection();
        canvasPanel.Invalidate(invalidateRegion);
    }

    public Bitmap CreatePngBitmap()
    {
        Size size;
        Point min;
        Point max;
        GetDrawingSize(out size, out min, out max);

        Bitmap bitmap = new Bitmap(size.Width, size.Height);
        Graphics context = Graphics.FromImage(bitmap);
        DrawIntoContext(context);
        return bitmap;
    }

    public void GetDrawingSize(out Size size, out Point min, out Point max)
    {
        int minX = int.MaxValue;
        int minY = int.MaxValue;
        int maxX = int.MinValue;
        int maxY = int.MinValue;
        foreach (DrawingElement element in _diagramContainer.Elements)
        {
            minX = Math.Min(0, minX);
            minY = Math.Min(0, minY);
            Point newPosition = new Point(element.SelectionLocation.X + element.SelectionSize.Width, element.SelectionLocation.Y + element.SelectionSize.Height);
            maxX = Math.Max(newPosition.X, maxX);
            maxY = Math.Max(newPosition.Y, maxY);
        }

        min = new Point(minX, minY);
        max = new Point(maxX, maxY);
        size = new Size(maxX - minX, maxY - minY);
    }

    #region "Serialize"

    /// <summary>
    /// Save object to XML
    /// </summary>
    public string SaveToXml()
    {
        MemoryStream stream = new MemoryStream();
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(FlowDiagramContainer));

        // Serialize CanvasSize
        _diagramContainer.CanvasSize = CanvasSize;

        // Serialize DiagramContainer
        xmlSerializer.Serialize(stream, _diagramContainer);
        stream.Flush();
        stream.Seek(0, SeekOrigin.Begin);

        string xml = new StreamReader(stream).ReadToEnd();
        return xml;
    }

    /// <summary>
    /// Load object from XML file
    /// </summary>
    public void LoadFromXml(string data)
    {
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        writer.Write(data);
        writer.Flush();
        stream.Seek(0, SeekOrigin.Begin);

        // IsReadOnly and IsLocked are written before the values they guard, so the elements are
        // read without them first and get them from a second read afterwards.
        XmlAttributeOverrides overrides = new XmlAttributeOverrides();
        overrides.Add(typeof(DrawingElement), "IsReadOnly", new XmlAttributes { XmlIgnore = true });
        overrides.Add(typeof(DrawingElement), "IsLocked", new XmlAttributes { XmlIgnore = true });
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(FlowDiagramContainer));
        FlowDiagramContainer flagged = (FlowDiagramContainer)xmlSerializer.Deserialize(new StringReader(data));
        _diagramContainer = (FlowDiagramContainer)new XmlSerializer(typeof(FlowDiagramContainer), overrides).Deserialize(stream);
        for (int i = 0; i < flagged.Elements.Count; i++)
        {
            _diagramContainer.Elements[i].IsReadOnly = flagged.Elements[i].IsReadOnly;
            _diagramContainer.Elements[i].IsLocked = flagged.Elements[i].IsLocked;
        }

        // Deserialize CanvasSize
        CanvasSize = _diagramContainer.CanvasSize;

        foreach (RelationElement element in _diagramContainer.FindElementsByType(typeof(RelationElement)))
        {
            element.Element1 = _diagramContainer.FindElementById(element.Element1Id);
            element.Element2 = _diagramContainer.FindElementById(element.Element2Id);
        }

        SyncAllController();
        _hasChanged = false;
    }

    #endregion

    private void refreshBtn_Click(object sender, EventArgs e)
    {
        EnsureCanvasPanelMinSize();
        SyncAllController();
    }

    private void FlowDiagramControl_Resize(object sender, EventArgs e)
    {
        EnsureCanvasPanelMinSize();
    }

    private void defaultElementToolBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void rectTextElementToolBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void elipseTextElementToolBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void staticImageElementToolBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void textElementToolBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void lineElementToolBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void relationElementToolBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void canvasRefreshBtn_Click(object sender, EventArgs e)
    {
        SetModeByButton(sender);
    }

    private void SetCanvasSize(int? width, int? height)
    {
        if (width != null)
        {
            canvasPanel.Width = width.Value;
        }

        if (height != null)
        {
            canvasPanel.Height = height.Value;
        }

        EnsureCanvasPanelMinSize();
        _hasChanged = true;
    }

    private void SetModeByButton(object sender)
    {
        _mode = Mode.Dragging;
        ToolStripButton _clickedBtn = sender as ToolStripButton;
        if (_clickedBtn != null)
        {
            UncheckAll(_clickedBtn);
            _clickedBtn.Checked = true;
            if (_clickedBtn == defaultElementToolBtn)
            {
                _mode = Mode.Dragging;
            }
            else if (_clickedBtn == rectTextElementToolBtn)
            {
                _mode = Mode.DrawRectangularTextElement;
            }
            else if (_clickedBtn == elipseTextElementToolBtn)
            {
                _mode = Mode.DrawElipseTextElement;
            }
            else if (_clickedBtn == lineElementToolBtn)
            {
                _mode = Mode.DrawLineElement;
            }
            else if (_clickedBtn == textElementToolBtn)
            {
                _mode = Mode.DrawTextElement;
            }
            else if (_clickedBtn == relationElementToolBtn)
            {
                _mode = Mode.DrawRelationElement;
            }
            else if (_clickedBtn == staticImageElementToolBtn)
            {
                _mode = Mode.DrawStaticImageElement;
            }
        }
    }

    private void canvasWidthTb_Leave(object sender, EventArgs e)
    {
        int width;
        if (int.TryParse(canvasWidthTb.Text, out width))
        {
            SetCanvasSize(width, null);
        }
    }

    private void canvasHeightTb_Leave(object sender, EventArgs e)
    {
        int height;
        if (int.TryParse(canvasHeightTb.Text, out height))
        {
            SetCanvasSize(null, height);
        }
    }
}
#endif
}
