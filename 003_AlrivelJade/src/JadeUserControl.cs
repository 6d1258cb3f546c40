namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// User control painted with the UserControlBackground style. Derived controls hook their
    /// handlers in WireEvents, which runs once when the control is loaded, and unhook them in
    /// UnwireEvents; both that and Unload run when the control is disposed.
    /// </summary>
    public class JadeUserControl : UserControl, IJadeRendererContainer, IJadeBackGradientColorStyle, IBindingPropertyChanged {

        private GradientColor _backColorStyle;
        private bool _eventsWired;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeUserControl() {
            this.Renderer = new JadePanelRenderer();
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            this.ResetBackColorStyle();
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadePanelRenderer Renderer { get; set; }

        JadeRenderer IJadeRendererContainer.Renderer {
            get { return this.Renderer; }
        }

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
            this.BackColorStyle = this.Renderer.ColorTable.UserControlBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.UserControlBackground;
        }

        protected bool HasRenderer {
            get { return this.Renderer != null && this.Renderer.Enabled; }
        }

        protected bool CanUseRenderer {
            get { return this.HasRenderer && this.Size != Size.Empty; }
        }

        /// <summary>
        /// True while a Ctrl key is held.
        /// </summary>
        protected bool IsControlKeyPressed {
            get { return (Control.ModifierKeys & Keys.Control) == Keys.Control; }
        }

        /// <summary>
        /// Hooks the handlers of the derived control.
        /// </summary>
        protected virtual void WireEvents() {
        }

        /// <summary>
        /// Unhooks what WireEvents hooked.
        /// </summary>
        protected virtual void UnwireEvents() {
        }

        /// <summary>
        /// Releases what the control has loaded; called when it is disposed.
        /// </summary>
        protected virtual void Unload() {
        }

        protected override void OnLoad(EventArgs e) {
            if (!this._eventsWired) {
                this._eventsWired = true;
                this.WireEvents();
            }
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this._eventsWired) {
                    this._eventsWired = false;
                    this.UnwireEvents();
                }
                this.Unload();
            }
            base.Dispose(disposing);
        }

        protected virtual void OnPropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            this.OnPropertyChanged("Text");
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

        protected override void OnPaintBackground(PaintEventArgs e) {
            if (this.CanUseRenderer) {
                JadeContainerHelper.PaintBackground(this, this.Renderer, e.Graphics, new Rectangle(Point.Empty, this.Size),
                    this.BackColorStyle, null, BorderStyle.None, false);
                return;
            }

            base.OnPaintBackground(e);
        }
    }
}
