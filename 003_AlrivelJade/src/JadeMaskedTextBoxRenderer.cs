namespace Alrivel.Jade
{
    /// <summary>
    /// 掩码文本框绘制器
    /// </summary>
    public class JadeMaskedTextBoxRenderer : JadeTextBoxRenderer { }
}
