/*
 * A MaskedTextBox that takes its starting back and fore colors from its Renderer's color table. It
 * reports changes to Enabled, Text, Visible and Mask through PropertyChanged. Each override runs
 * the base handler first and then raises PropertyChanged with the property's name. The constructor
 * must create the Renderer before ResetColors reads it.
 */
namespace Alrivel.Jade
{
    using Alrivel.Menhir.Binding;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 自定义掩码文本框
    /// </summary>
    public class JadeMaskedTextBox : MaskedTextBox, IBindingPropertyChanged
    {
        #region Fields

        /// <summary>
        /// 渲染器
        /// </summary>
        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(false)]
        public JadeMaskedTextBoxRenderer Renderer { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// 属性变化事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// 初始化一个默认实例
        /// </summary>
        public JadeMaskedTextBox()
        {
            // This must come before ResetColors, which dereferences Renderer.ColorTable and would
            // throw on a null Renderer.
            this.Renderer = new JadeMaskedTextBoxRenderer();
            ResetColors();
        }

        #endregion

        #region Properties

        /// <summary>
        /// 是否已启用渲染
        /// </summary>
        protected bool HasRenderer
        {
            // Null is checked first, so a Renderer cleared through the public setter yields false
            // instead of throwing.
            get { return Renderer != null && Renderer.Enabled; }
        }

        /// <summary>
        /// 能否使用渲染
        /// </summary>
        protected bool CanUseRenderer
        {
            // Size.Empty is only 0x0, so a control sized 0x20 still counts as usable here.
            get { return HasRenderer && Size != Size.Empty; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 重置颜色
        /// </summary>
        public void ResetColors()
        {
            // Uses the normal-state background start color and the normal text color. This throws
            // if Renderer has been set to null since construction.
            BackColor = Renderer.ColorTable.MaskedTextBoxBackground.NormalStart;
            ForeColor = Renderer.ColorTable.MaskedTextBoxText.Normal;
        }

        /// <summary>
        /// 引发<see cref="PropertyChanged"/>事件
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// 可用性变化事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnEnabledChanged(System.EventArgs e)
        {
            // The base runs first, so ordinary EnabledChanged handlers have run and the new value
            // is in place before PropertyChanged listeners see the change.
            base.OnEnabledChanged(e);
            this.OnPropertyChanged("Enabled");
        }

        /// <summary>
        /// 文本变化事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            this.OnPropertyChanged("Text");
        }

        /// <summary>
        /// 可见性变化事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            this.OnPropertyChanged("Visible");
        }

        /// <summary>
        /// 掩码变化事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMaskChanged(System.EventArgs e)
        {
            base.OnMaskChanged(e);
            // Listeners matching on property names must use the exact literal strings Mask,
            // Enabled, Text and Visible that these overrides pass.
            this.OnPropertyChanged("Mask");
        }

        #endregion
    }
}
