namespace Alrivel.Jade
{
    /// <summary>
    /// 富文本框绘制器
    /// </summary>
    public class JadeRichTextBoxRenderer : JadeTextBoxRenderer { }
}
