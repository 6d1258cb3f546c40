/*
 * Shows a stream of any size as text without reading it into memory. Loading scans the bytes once
 * and records in _linePointerList the offset where each displayed line starts. Lines break at CR,
 * LF or CR LF and, when MaxCharPerLine is above zero, after that many bytes. Painting seeks only
 * to the lines in view and decodes just the bytes that fit. The vertical scrollbar value is the
 * index of the top line, and the horizontal value is a byte offset into every line. The control
 * owns the stream it shows and disposes it on CloseFile, LoadFile and Dispose.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;

namespace Alrivel.Jade.Pebbles.Object
{
    //Be careful in viewing the graphical interface, then are a bit confusing because there 
    //are 2 type of lines:
    //- the lines of a document (that maybe very large without this user control)
    //- the visible line on the screen because they are rendered by this user control.

    //for example a visible line corrensponds to one of the portions of a document line

    //Moreover the document is viewed as a sequence of bytes. This means that the encoding should
    //have this caracteristic: if for example the bytes used in representing a carachter of the
    //latin alphabet, are the same of the bytes used to represent a carachter of the greek alphabet

    //Encoding UTF-8 is problematic for this reason
    public class LargeFileViewerControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private JadeHScrollBar horizontalScroller;
        private System.IO.Stream _stream;
        private Font _font = new Font(FontFamily.GenericMonospace, 10);
        private Brush _brush = new SolidBrush(Color.Black);
        private Brush _selectionBrush = new SolidBrush(Color.LightSteelBlue);
        /// <summary>
        /// This is an index into _linePointerList of the clicked line, or -1 when nothing is
        /// selected. It can point past the last line, in which case nothing is highlighted.
        /// </summary>
        private int _selectedLinePos = -1;
        private int _currentLinePos = 0;
        private int _currentCharPos = 0;
        private int _longestLine = 0;
        /// <summary>
        /// Each entry is the byte offset where a displayed line starts. Line i runs up to entry i +
        /// 1, or to the end of the stream for the last entry. The list is non-empty only while a
        /// non-empty stream is loaded.
        /// </summary>
        private List<long> _linePointerList = new List<long>();
        /// <summary>
        /// Holds the width of a W in the current font, measured on the first paint. The value -1
        /// means it has not been measured yet.
        /// </summary>
        private float _maxCharWidthValue = -1;
        private int _onMouseWheelChangeValue = 5;
        private Encoding _encoding = null;
        private int _maxCharPerLine = 0;//0=no wrap
        private JadeVScrollBar verticalScroller;

        public int OnMouseWheelChangeValue
        {
            get { return _onMouseWheelChangeValue; }
            set { _onMouseWheelChangeValue = value; }
        }

        public float FontSize
        {
            get { return _font.Size; }
            set
            {
                _font = new Font(System.Drawing.FontFamily.GenericMonospace, value);
                this.Invalidate();
            }
        }

        public int MaxCharPerLine
        {
            get { return _maxCharPerLine; }
            // Wrapping is applied only when FillLinePointerList runs, so a new value takes effect
            // at the next load. This repaint keeps the existing line breaks.
            set
            {
                _maxCharPerLine = value;
                this.Invalidate();
            }
        }

        public bool IsLoaded
        {
            get { return _stream != null; }
        }

        public LargeFileViewerControl()
        {
            InitializeComponent();

            this.verticalScroller.Enabled = false;
            this.horizontalScroller.Enabled = false;

            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ContainerControl | ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor |
                          ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void LoadStream(System.IO.Stream stream)
        {
            // FillLinePointerList seeks back to the start, so the position the encoding detection
            // leaves on the stream does not matter.
            LoadStream(stream, Menhir.IO.EncodingDetector.GetEncodingByDotNet(stream));
        }

        public void LoadStream(System.IO.Stream stream, Encoding encoding)
        {
            // The previous stream is not disposed here; LoadFile calls CloseFile before it.
            _stream = stream;
            _encoding = encoding;

            _linePointerList.Clear();
            _currentLinePos = 0;
            _currentCharPos = 0;
            _longestLine = 0;

            this.verticalScroller.Enabled = false;
            this.horizontalScroller.Enabled = false;

            // A null or empty stream leaves the list empty and both scrollbars disabled, so
            // painting draws nothing.
            if (_stream != null && _stream.Length != 0)
            {
                FillLinePointerList();
                EvaluateLongestLine();

                this.verticalScroller.Minimum = 0;
                // LargeChange is a tenth of the line count but never below SmallChange. For
                // example, 1000 lines give 100, while 5 lines give 0 and fall back to SmallChange.
                this.verticalScroller.Maximum = _linePointerList.Count;
                this.verticalScroller.LargeChange = Math.Max(verticalScroller.SmallChange, _linePointerList.Count / 10);

                this.horizontalScroller.Minimum = 0;
                this.horizontalScroller.Maximum = _longestLine;
                this.horizontalScroller.LargeChange = Math.Max(horizontalScroller.SmallChange, _longestLine / 10);

                // Scrolling is enabled only with at least two lines. The handler is removed before
                // it is added, so repeated loads never subscribe it twice.
                if (this.verticalScroller.Maximum > 1)
                {
                    this.verticalScroller.MouseWheel -= new MouseEventHandler(verticalScroller_MouseWheel);
                    this.verticalScroller.MouseWheel += new MouseEventHandler(verticalScroller_MouseWheel);
                    this.verticalScroller.Enabled = true;
                }

                if (this.horizontalScroller.Maximum > 1)
                {
                    this.horizontalScroller.Enabled = true;
                }
            }

            this.Invalidate();
        }

        public void LoadFile(string file)
        {
            LoadFile(file, Menhir.IO.EncodingDetector.GetEncodingByDotNet(file));
        }

        public void LoadFile(string file, Encoding encoding)
        {
            CloseFile();
            this.verticalScroller.Enabled = false;
            this.horizontalScroller.Enabled = false;

            // A missing file leaves the control closed and empty instead of throwing.
            if (System.IO.File.Exists(file))
            {
                // ReadWrite sharing lets other processes keep writing the file while it is shown.
                // The offsets still describe the file as it was at load time.
                System.IO.Stream stream = System.IO.File.Open(
                    file,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite);

                LoadStream(stream, encoding);
            }

            this.Invalidate();
        }

        public void CloseFile()
        {
            DisposeStream();
            _linePointerList.Clear();
            if (!this.IsDisposed) this.Invalidate();
        }

        private void DisposeStream()
        {
            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
        }

        /// <summary>
        /// Counts the whole rows that fit above the horizontal scrollbar, plus one for a partly
        /// visible row. A height of 174, a scrollbar of 17 and a 15-pixel font give 157 / 15 = 10,
        /// plus 1 = 11.
        /// </summary>
        private int EvaluateMaxLinesInPanel()
        {
            //never returns a 0 value
            return ((this.Height - horizontalScroller.Height) / _font.Height) + 1;
        }

        /// <summary>
        /// Returns the number of bytes each row reads, which is more than the visible columns; text
        /// past the right edge falls outside the painted area. Example: 340 - 17 = 323, times 5 is
        /// 1615, divided by a measured width truncated to 8 gives 201, plus 10 gives 211.
        /// </summary>
        private int EvaluateMaxCharsInPanel(Graphics context)
        {
            //avoid a strange behaviour of MeasureString
            int windowsDevicePointsPixelsCharacter = 5;

            return ((this.Width - this.verticalScroller.Width) * windowsDevicePointsPixelsCharacter)
                / (int)EvaluateMaxCharWidth(context) + 10;
        }

        private float EvaluateMaxCharWidth(Graphics context)
        {
            if (this._maxCharWidthValue <= 0)
                this._maxCharWidthValue = context.MeasureString("W", _font).Width;//never returns a 0 value

            return this._maxCharWidthValue;
        }

        //compute pointers to each line of the file
        private void FillLinePointerList()
        {
            _stream.Seek(0, System.IO.SeekOrigin.Begin);

            if (_stream.Length == 0) return;

            this._linePointerList.Add(0);

            int value = -1;
            int charPerLine = 0;

            while ((value = _stream.ReadByte()) != -1)
            {
                // For CR LF the next line starts at the CR. In ab\r\ncd the CR is at offset 2,
                // reading the LF leaves Position at 4, and 4 - 2 = 2 is stored. The second line is
                // then \r\ncd, and OnPaint trims the break bytes.
                if (value == '\r')
                {
                    charPerLine = 0;

                    value = _stream.ReadByte();
                    // A CR as the last byte adds no line.
                    if (value == -1) break;

                    if (value == '\n')
                    {
                        //there is a standard CR LF sequence
                        this._linePointerList.Add(_stream.Position - 2);
                    }
                    else
                    {
                        // A lone CR stays at the end of its line. In ab\rcd the byte c has already
                        // been read, so Position is 4 and 3 is stored, which makes c the start of
                        // the next line.
                        this._linePointerList.Add(_stream.Position - 1);
                    }
                }
                else if (value == '\n')//standard LF sequence
                {
                    charPerLine = 0;
                    // The LF becomes the first byte of the next line, and OnPaint strips it.
                    this._linePointerList.Add(_stream.Position - 1);
                }
                else if (MaxCharPerLine > 0)
                {
                    //I know that \r + \n in Unicode IS WRONG
                    //but in this way I detect the line break in the file

                    //outside the loop I check the length in bytes of the seqence
                    //anyway in a document we can always admit WRONG sequences

                    charPerLine++;

                    // The count is of bytes, not characters. With MaxCharPerLine at 80, the 80th
                    // byte ends the row, and the next offset starts a new one. Any line break
                    // resets the count.
                    if (charPerLine >= MaxCharPerLine)
                    {
                        //I know that Unicode in some cases must not break
                        charPerLine = 0;
                        this._linePointerList.Add(_stream.Position);
                    }
                }
            }//while
        }

        /// <summary>
        /// Finds the longest span between consecutive offsets, in bytes and including break bytes.
        /// Offsets 0 and 2 in a 6-byte stream give spans of 2 and 4, so the result is 4, which
        /// becomes the horizontal scroll range.
        /// </summary>
        private void EvaluateLongestLine()
        {
            _longestLine = 0;

            for (int i = 0; i < _linePointerList.Count; ++i)
            {
                if (i != _linePointerList.Count - 1)
                {
                    int l = (int)(this._linePointerList[i + 1] - this._linePointerList[i]);
                    _longestLine = Math.Max(_longestLine, l);
                }
                else
                {
                    int l = (int)(_stream.Length - this._linePointerList[i]);
                    _longestLine = Math.Max(_longestLine, l);
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ExecuteMouseWheel(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // Taking focus on hover lets the control receive wheel events without a click. Leaving
            // the control hands focus back to the parent.
            if (this.CanFocus) this.Focus();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.Parent != null && this.Parent.CanFocus) this.Parent.Focus();
        }

        /// <summary>
        /// Wheel turns over the vertical scrollbar itself use the same scrolling as turns over the
        /// text.
        /// </summary>
        private void verticalScroller_MouseWheel(object sender, MouseEventArgs e)
        {
            ExecuteMouseWheel(e);
        }

        private void ExecuteMouseWheel(MouseEventArgs e)
        {
            if (this.verticalScroller.Maximum <= 1) return;

            // A negative delta means the wheel turned toward the user, which scrolls down.
            if (e.Delta < 0)
            {
                if (this.verticalScroller.Value < this.verticalScroller.Maximum - 1)
                {
                    int value = this.verticalScroller.Value + OnMouseWheelChangeValue;

                    // The value is clamped to Maximum - 1 so the last line can become the top row.
                    // For example, 997 plus a step of 5 with Maximum 1000 gives 1002, which is
                    // clamped to 999.
                    if (value > this.verticalScroller.Maximum - 1)
                        value = this.verticalScroller.Maximum - 1;

                    this.verticalScroller.Value = value;
                }
            }
            else
            {
                if (this.verticalScroller.Value != this.verticalScroller.Minimum)
                {
                    int value = this.verticalScroller.Value - OnMouseWheelChangeValue;

                    if (value < this.verticalScroller.Minimum)
                        value = this.verticalScroller.Minimum;

                    this.verticalScroller.Value = value;
                }
            }
        }

        private void verticalScroller_ValueChanged(object sender, EventArgs e)
        {
            // The scrollbar value is used directly as the index of the top line, and the
            // horizontal value below as a byte offset.
            _currentLinePos = this.verticalScroller.Value;
            this.Invalidate();
        }

        private void horizontalScroller_ValueChanged(object sender, EventArgs e)
        {
            _currentCharPos = this.horizontalScroller.Value;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            int maxLineInPanel = EvaluateMaxLinesInPanel();
            int maxCharInPanel = EvaluateMaxCharsInPanel(e.Graphics);

            Point p = new Point(0, 0);

            for (int i = 0; i < maxLineInPanel; ++i)
            {
                int l = i + _currentLinePos;

                if (l < _linePointerList.Count)
                {
                    long start = _linePointerList[l];
                    long end = 0;

                    // The list is non-empty only while _stream is set, so the last line can end at
                    // _stream.Length.
                    if (l != _linePointerList.Count - 1)
                    {
                        end = _linePointerList[l + 1];
                    }
                    else
                    {
                        end = _stream.Length;
                    }

                    int charLineCount = (int)(end - start);
                    string value = string.Empty;

                    // When the horizontal offset lies past this line's end, the row is drawn
                    // empty.
                    if (_currentCharPos < charLineCount)
                    {
                        _stream.Seek(start + _currentCharPos, System.IO.SeekOrigin.Begin);

                        int maxCharDetected = maxCharInPanel;
                        // Reads no more than what remains of the line. A 30-byte line at offset 10
                        // with 211 columns reads 20 bytes.
                        maxCharDetected = Math.Min(maxCharDetected, charLineCount - _currentCharPos);

                        if (maxCharDetected > 0)
                        {
                            byte[] buffer = new byte[maxCharDetected];

                            _stream.Read(buffer, 0, buffer.Length);
                            value = _encoding.GetString(buffer);
                            // Only break bytes at the start of a line are removed. A lone CR at
                            // the end of a line stays in the string.
                            value = value.TrimStart(new char[] { '\r', '\n' });//only lines beginning
                        }
                    }

                    if (_selectedLinePos == l)
                    {
                        //fill from the point of view
                        Rectangle selection = new Rectangle(p, new Size(this.Width, _font.Height));

                        e.Graphics.FillRectangle(_selectionBrush, selection);
                    }

                    e.Graphics.DrawString(value, _font, _brush, p);
                }

                p = new Point(0, p.Y + _font.Height);
            }//for
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            //detect the selected line
            _selectedLinePos = -1;
            // Counts rows until their bottom edge reaches the click. With a 15-pixel font, Y = 20
            // gives row 1, Y = 15 gives row 0, and Y = 0 leaves -1, meaning no selection. The top
            // line index is then added to turn the row into a line index.
            int pixelCount = 0;

            while (e.Y > pixelCount)
            {
                _selectedLinePos++;
                pixelCount += _font.Height;
            }

            if (_selectedLinePos != -1) _selectedLinePos += _currentLinePos;

            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The control owns the stream, including one passed to LoadStream, so disposing the
            // control also disposes that stream.
            DisposeStream();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.horizontalScroller = new Alrivel.Jade.Pebbles.Object.JadeHScrollBar();
            this.verticalScroller = new Alrivel.Jade.Pebbles.Object.JadeVScrollBar();
            this.SuspendLayout();
            // 
            // horizontalScroller
            // 
            this.horizontalScroller.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.horizontalScroller.Location = new System.Drawing.Point(0, 157);
            this.horizontalScroller.Name = "horizontalScroller";
            this.horizontalScroller.Size = new System.Drawing.Size(323, 17);
            this.horizontalScroller.TabIndex = 9;
            this.horizontalScroller.ValueChanged += new System.EventHandler(this.horizontalScroller_ValueChanged);
            // 
            // verticalScroller
            // 
            this.verticalScroller.Dock = System.Windows.Forms.DockStyle.Right;
            this.verticalScroller.Location = new System.Drawing.Point(323, 0);
            this.verticalScroller.Name = "verticalScroller";
            this.verticalScroller.Size = new System.Drawing.Size(17, 174);
            this.verticalScroller.TabIndex = 8;
            this.verticalScroller.ValueChanged += new System.EventHandler(this.verticalScroller_ValueChanged);
            // 
            // LargeFileViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.horizontalScroller);
            this.Controls.Add(this.verticalScroller);
            this.Name = "LargeFileViewerControl";
            this.Size = new System.Drawing.Size(340, 174);
            this.ResumeLayout(false);

        }

        #endregion
    }//end class
}//end namespace
