namespace Alrivel.Jade
{
    /// <summary>
    /// 文本框绘制器. Declares no members of its own; the text box takes its colours from the
    /// colour table.
    /// </summary>
    public class JadeTextBoxRenderer : JadeRenderer
    {
    }
}
