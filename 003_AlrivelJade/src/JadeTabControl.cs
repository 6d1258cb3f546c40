namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Tab control painted by a JadeTabControlRenderer with the TabControl and TabPage styles:
    /// background, page outline, tabs with image and text, and the selector line under the
    /// selected tab.
    /// </summary>
    public class JadeTabControl : TabControl, IBindingPropertyChanged {

        private SingleColor _borderColorStyle;
        private SingleColor _backColorStyle;
        private SingleColor _selectorColorStyle;
        private GradientColor _tabColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeTabControl() {
            this.Renderer = new JadeTabControlRenderer();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);

            this.ResetBorderColorStyle();
            this.ResetBackColorStyle();
            this.ResetSelectorColorStyle();
            this.ResetTabColorStyle();
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeTabControlRenderer Renderer { get; set; }

        [Category("Jade")]
        public bool UseRoundEdges { get; set; }

        public void ResetUseRoundEdges() {
            this.UseRoundEdges = false;
        }

        public bool ShouldSerializeUseRoundEdges() {
            return this.UseRoundEdges;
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
            this.BorderColorStyle = this.Renderer.ColorTable.TabControlBorder;
        }

        public bool ShouldSerializeBorderColorStyle() {
            return this.BorderColorStyle != this.Renderer.ColorTable.TabControlBorder;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor BackColorStyle {
            set {
                this._backColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._backColorStyle;
            }
        }

        public void ResetBackColorStyle() {
            this.BackColorStyle = this.Renderer.ColorTable.TabControlBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.TabControlBackground;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor SelectorColorStyle {
            set {
                this._selectorColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._selectorColorStyle;
            }
        }

        public void ResetSelectorColorStyle() {
            this.SelectorColorStyle = this.Renderer.ColorTable.TabControlSelectorColor;
        }

        public bool ShouldSerializeSelectorColorStyle() {
            return this.SelectorColorStyle != this.Renderer.ColorTable.TabControlSelectorColor;
        }

        /// <summary>
        /// Grounding under each tab; the tab itself is filled with its page's BackColor.
        /// </summary>
        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor TabColorStyle {
            set {
                this._tabColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._tabColorStyle;
            }
        }

        public void ResetTabColorStyle() {
            this.TabColorStyle = this.Renderer.ColorTable.TabPageBackground;
        }

        public bool ShouldSerializeTabColorStyle() {
            return this.TabColorStyle != this.Renderer.ColorTable.TabPageBackground;
        }

        protected bool HasRenderer {
            get { return this.Renderer != null && this.Renderer.Enabled; }
        }

        protected bool CanUseRenderer {
            get { return this.HasRenderer && this.Size != Size.Empty; }
        }

        protected virtual void OnPropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            this.OnPropertyChanged("Visible");
        }

        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            this.OnPropertyChanged("Enabled");
            if (this.HasRenderer) {
                if (this.Enabled) {
                    this.Renderer.RemoveRenderState(JadeRenderState.Disabled);
                } else {
                    this.Renderer.AddRenderState(JadeRenderState.Disabled);
                }
                this.Invalidate();
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e) {
            base.OnSelectedIndexChanged(e);
            this.Invalidate();
            this.OnPropertyChanged("SelectedIndex");
            this.OnPropertyChanged("SelectedTab");
        }

        protected override void OnPaint(PaintEventArgs e) {
            if (this.CanUseRenderer) {
                this.Renderer.DrawControl(e.Graphics, this, this.UseRoundEdges,
                    this.Renderer.EvaluateColorByRenderState(this.BorderColorStyle),
                    this.Renderer.EvaluateColorByRenderState(this.BackColorStyle),
                    this.Renderer.EvaluateColorByRenderState(this.TabColorStyle, true),
                    this.Renderer.EvaluateColorByRenderState(this.SelectorColorStyle));
                return;
            }

            base.OnPaint(e);
        }
    }
}
