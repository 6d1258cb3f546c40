namespace Alrivel.Jade
{
    /// <summary>
    /// 标签绘制器. A label draws its background, border, text and image as a radio button does,
    /// without the sign.
    /// </summary>
    public class JadeLabelRenderer : JadeRadioButtonRenderer
    {
    }
}
