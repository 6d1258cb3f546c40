namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Check box drawn by a JadeCheckBoxRenderer whenever CanUseRenderer holds, as JadeRadioButton
    /// is: a square sign of CheckSize with a tick (checked) or a filled square (indeterminate); in
    /// button appearance the ToggleColorStyle background. Hover, press, focus and disabled changes
    /// are kept as render state flags (JadeRenderStates), the check in OnCheckedChanged.
    /// </summary>
    public class JadeCheckBox : CheckBox, IBindingPropertyChanged {

        private const float DefaultCheckBorderWidth = 1.5F;
        private const bool DefaultUseRoundEdges = false;

        private readonly BorderStyle DefaultBorderStyle = BorderStyle.None;

        private readonly Padding DefaultTextPadding = new Padding(12, 0, 0, 0);
        private readonly Padding DefaultImagePadding = new Padding(12, 0, 0, 0);

        private readonly Size DefaultCheckSize = new Size(12, 12);

        private readonly Padding DefaultCheckPadding = new Padding(0, 0, 1, 1);

        private SingleColor _foreColorStyle;
        private GradientColor _backColorStyle;
        private GradientColor _toggleColorStyle;
        private SingleColor _borderColorStyle;
        private SingleColor _checkColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeCheckBox() {
            // The renderer must be assigned before the Reset calls below, because the colour-style
            // resets read Renderer.ColorTable and would fail on a null renderer.
            this.Renderer = new JadeCheckBoxRenderer();
            this.DoubleBuffered = true;        //防止闪烁

            this.ResetBackColorStyle();
            this.ResetToggleColorStyle();
            this.ResetBorderColorStyle();
            this.ResetForeColorStyle();
            this.ResetCheckColorStyle();
            this.ResetCheckSize();
            this.ResetCheckPadding();
            this.ResetCheckBorderWidth();
            this.ResetImagePadding();
            this.ResetTextPadding();
            JadeRenderStates.Track(this, () => this.Renderer, true);

            // With the check mark on the left, text is laid out beside it and the image sits at
            // the far right.
            this.CheckAlign = ContentAlignment.MiddleLeft;
            this.ImageAlign = ContentAlignment.MiddleRight;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeCheckBoxRenderer Renderer { get; set; }

        [Category("Jade")]
        public bool UseRoundEdges { get; set; }

        public void ResetUseRoundEdges() {
            this.UseRoundEdges = DefaultUseRoundEdges;
        }

        /// <summary>
        /// Only true is serialized, matching ResetUseRoundEdges, which restores false.
        /// </summary>
        public bool ShouldSerializeUseRoundEdges() {
            return this.UseRoundEdges != DefaultUseRoundEdges;
        }

        [Category("Jade")]
        public BorderStyle BorderStyle { get; set; }

        public void ResetBorderStyle() {
            this.BorderStyle = this.DefaultBorderStyle;
        }

        public bool ShouldSerializeBorderStyle() {
            return this.BorderStyle != this.DefaultBorderStyle;
        }

        [Category("Jade")]
        public Padding TextPadding { get; set; }

        public void ResetTextPadding() {
            this.TextPadding = this.DefaultTextPadding;
        }

        public bool ShouldSerializeTextPadding() {
            return this.TextPadding != this.DefaultTextPadding;
        }

        [Category("Jade")]
        public Padding ImagePadding { get; set; }

        public void ResetImagePadding() {
            this.ImagePadding = this.DefaultImagePadding;
        }

        public bool ShouldSerializeImagePadding() {
            return this.ImagePadding != this.DefaultImagePadding;
        }

        [Category("Jade")]
        public Size CheckSize { get; set; }

        public void ResetCheckSize() {
            this.CheckSize = this.DefaultCheckSize;
        }

        public bool ShouldSerializeCheckSize() {
            return this.CheckSize != this.DefaultCheckSize;
        }

        [Category("Jade")]
        public float CheckBorderWidth { get; set; }

        public void ResetCheckBorderWidth() {
            this.CheckBorderWidth = DefaultCheckBorderWidth;
        }

        public bool ShouldSerializeCheckBorderWidth() {
            return this.CheckBorderWidth != DefaultCheckBorderWidth;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor CheckColorStyle {
            set {
                this._checkColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._checkColorStyle;
            }
        }

        public void ResetCheckColorStyle() {
            this.CheckColorStyle = this.Renderer.ColorTable.CheckBoxSign;
        }

        /// <summary>
        /// The default is whatever the current renderer's colour table holds, so assigning a
        /// different Renderer changes which values count as defaults and get serialized.
        /// </summary>
        public bool ShouldSerializeCheckColorStyle() {
            return this.CheckColorStyle != this.Renderer.ColorTable.CheckBoxSign;
        }

        [Category("Jade")]
        public Padding CheckPadding { get; set; }

        public void ResetCheckPadding() {
            this.CheckPadding = this.DefaultCheckPadding;
        }

        public bool ShouldSerializeCheckPadding() {
            return this.CheckPadding != this.DefaultCheckPadding;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor BackColorStyle {
            set {
                this._backColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._backColorStyle;
            }
        }

        public void ResetBackColorStyle() {
            this.BackColorStyle = this.Renderer.ColorTable.CheckBoxBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.CheckBoxBackground;
        }

        /// <summary>
        /// Background of the check box in button appearance.
        /// </summary>
        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor ToggleColorStyle {
            set {
                this._toggleColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._toggleColorStyle;
            }
        }

        public void ResetToggleColorStyle() {
            this.ToggleColorStyle = this.Renderer.ColorTable.ToggleBackground;
        }

        public bool ShouldSerializeToggleColorStyle() {
            return this.ToggleColorStyle != this.Renderer.ColorTable.ToggleBackground;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor BorderColorStyle {
            set {
                this._borderColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._borderColorStyle;
            }
        }

        public void ResetBorderColorStyle() {
            this.BorderColorStyle = this.Renderer.ColorTable.CheckBoxBorder;
        }

        public bool ShouldSerializeBorderColorStyle() {
            return this.BorderColorStyle != this.Renderer.ColorTable.CheckBoxBorder;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor ForeColorStyle {
            set {
                this._foreColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._foreColorStyle;
            }
        }

        public void ResetForeColorStyle() {
            this.ForeColorStyle = this.Renderer.ColorTable.CheckBoxText;
        }

        public bool ShouldSerializeForeColorStyle() {
            return this.ForeColorStyle != this.Renderer.ColorTable.CheckBoxText;
        }

        protected bool HasRenderer {
            get {
                return (this.Renderer != null && this.Renderer.Enabled);
            }
        }

        /// <summary>
        /// Only an exact 0x0 size is excluded; a control with one zero dimension still counts as
        /// usable.
        /// </summary>
        protected bool CanUseRenderer {
            get {
                return this.HasRenderer && this.Size != Size.Empty;
            }
        }

        protected virtual void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected override void OnTextChanged(System.EventArgs e) {
            base.OnTextChanged(e);
            this.OnPropertyChanged("Text");
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            this.OnPropertyChanged("Visible");
        }

        /// <summary>
        /// PropertyChanged is raised after the base handler so binding subscribers read the new
        /// Checked value.
        /// </summary>
        protected override void OnCheckedChanged(System.EventArgs e) {
            base.OnCheckedChanged(e);

            this.OnPropertyChanged("Checked");

            // The renderer's Checked flag is updated only here and only while the renderer is
            // usable, so a change made while the size is 0x0 is not recorded until the next
            // change.
            if (this.CanUseRenderer) {
                if (this.Checked) {
                    this.Renderer.AddRenderState(JadeRenderState.Checked);
                } else {
                    this.Renderer.RemoveRenderState(JadeRenderState.Checked);
                }
                this.Invalidate();
            }
        }

        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            this.OnPropertyChanged("Enabled");
        }

        protected override void OnCheckStateChanged(EventArgs e) {
            base.OnCheckStateChanged(e);
            this.OnPropertyChanged("CheckState");
            this.Invalidate();
        }

        /// <summary>
        /// When the renderer is used, base.OnPaint is skipped entirely, so the stock check glyph is
        /// not drawn and handlers attached to Paint do not run.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            if (this.CanUseRenderer) {
                // The bounds cover the whole control in its own coordinates, starting at the
                // origin.
                Rectangle bounds = new Rectangle(Point.Empty, this.Size);
                Color groundingColor = JadeRenderer.EvaluateGroundingColor(this.BackColor, this.Parent);
                // The same gradient style is resolved twice for the current render state: true
                // gives the top colour, false the bottom.
                Color colorBgTop = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, true);    //Top
                Color colorBgBottom = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, false);   //Bottom

                // In button appearance no check mark is drawn; the checked state shows only
                // through the state-dependent colours.
                if (this.Appearance == Appearance.Button) {
                    this.Renderer.DrawButtonBackground(e.Graphics, bounds, this.UseRoundEdges, groundingColor,
                        this.Renderer.EvaluateColorByRenderState(this.ToggleColorStyle, true),
                        this.Renderer.EvaluateColorByRenderState(this.ToggleColorStyle, false));

                    // Any style other than None draws the same border, so FixedSingle and Fixed3D
                    // look alike.
                    if (this.BorderStyle != BorderStyle.None) {
                        Color colorBorder = this.Renderer.EvaluateColorByRenderState(this.BorderColorStyle);

                        this.Renderer.DrawButtonBorder(e.Graphics, bounds, this.UseRoundEdges, colorBorder);
                    }

                    // Anti-aliasing is switched on only after background and border are drawn, so
                    // it applies to the check mark and text but not to those fills.
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    this.Renderer.DrawButtonTextImage(e.Graphics, bounds, this.Font,
                        this.Renderer.EvaluateColorByRenderState(this.ForeColorStyle),
                        this.Text, false, this.AutoSize, this.TextAlign, this.TextPadding,
                        this.Image, this.ImageAlign, this.ImagePadding,
                        true);
                } else {
                    this.Renderer.DrawBackground(e.Graphics, bounds, this.UseRoundEdges, groundingColor, colorBgTop, colorBgBottom);  //有内部背景，调之

                    if (this.BorderStyle != BorderStyle.None) {
                        Color colorBorder = this.Renderer.EvaluateColorByRenderState(this.BorderColorStyle);
                        this.Renderer.DrawBorder(e.Graphics, bounds, colorBorder, this.UseRoundEdges);
                    }

                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    // The check mark takes its size, its padding and its pen width from the
                    // control's properties; the two remaining colours are fixed.
                    this.Renderer.DrawSign(e.Graphics, bounds, this.Renderer.EvaluateColorByRenderState(this.CheckColorStyle), Color.WhiteSmoke, Color.LightGray, this.CheckAlign, this.CheckState, this.CheckSize, this.CheckPadding, this.CheckBorderWidth);
                    this.Renderer.DrawTextImage(e.Graphics, bounds, this.Font,
                        this.Renderer.EvaluateColorByRenderState(this.ForeColorStyle),
                        this.Text, this.AutoSize, this.TextAlign, this.TextPadding,
                        this.Image, this.ImageAlign, this.ImagePadding);
                }

                // Returning here keeps the base painter from drawing over the custom output.
                return;
            }

            base.OnPaint(e);
        }

    }

}
