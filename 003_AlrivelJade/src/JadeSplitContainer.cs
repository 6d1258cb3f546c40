namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Split container whose splitter is painted with the SplitContainer styles: the background
    /// gradient and a grip line in the splitter colour. Its BackColor follows the background's
    /// normal start colour, which the two panels take over.
    /// </summary>
    public class JadeSplitContainer : SplitContainer, IBindingPropertyChanged {

        private GradientColor _backColorStyle;
        private SingleColor _splitterColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeSplitContainer() {
            this.Renderer = new JadePanelRenderer();
            this.DoubleBuffered = true;

            this.ResetBackColorStyle();
            this.ResetSplitterColorStyle();
            this.SplitterMoved += this.JadeSplitContainer_SplitterMoved;
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadePanelRenderer Renderer { get; set; }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor BackColorStyle {
            set {
                this._backColorStyle = value;
                JadeContainerHelper.ApplyBackColor(this, value);
                this.Invalidate();
            }
            get {
                return this._backColorStyle;
            }
        }

        public void ResetBackColorStyle() {
            this.BackColorStyle = this.Renderer.ColorTable.SplitContainerBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.SplitContainerBackground;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor SplitterColorStyle {
            set {
                this._splitterColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._splitterColorStyle;
            }
        }

        public void ResetSplitterColorStyle() {
            this.SplitterColorStyle = this.Renderer.ColorTable.SplitContainerSplitter;
        }

        public bool ShouldSerializeSplitterColorStyle() {
            return this.SplitterColorStyle != this.Renderer.ColorTable.SplitContainerSplitter;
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
            JadeContainerHelper.SetDisabled(this, this.HasRenderer ? this.Renderer : null);
        }

        private void JadeSplitContainer_SplitterMoved(object sender, SplitterEventArgs e) {
            this.Invalidate();
            this.OnPropertyChanged("SplitterDistance");
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            Rectangle splitter = this.SplitterRectangle;
            if (!this.CanUseRenderer || this.Panel1Collapsed || this.Panel2Collapsed || JadeRenderer.IsInvisible(splitter.Size)) {
                return;
            }

            this.Renderer.DrawBackground(e.Graphics, splitter, false, null,
                this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, true),
                this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, false));

            // The grip is a line along the middle of the splitter, a third of its length.
            using (Pen pen = new Pen(this.Renderer.EvaluateColorByRenderState(this.SplitterColorStyle))) {
                if (this.Orientation == Orientation.Vertical) {
                    int x = splitter.X + splitter.Width / 2;
                    e.Graphics.DrawLine(pen, x, splitter.Y + splitter.Height / 3, x, splitter.Y + splitter.Height * 2 / 3);
                } else {
                    int y = splitter.Y + splitter.Height / 2;
                    e.Graphics.DrawLine(pen, splitter.X + splitter.Width / 3, y, splitter.X + splitter.Width * 2 / 3, y);
                }
            }
        }
    }
}
