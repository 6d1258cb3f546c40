using System.ComponentModel.Design;
using System.Windows.Forms;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    /// <summary>
    /// 状态条渲染.
    /// </summary>
    public class JadeStatusStripRenderer : JadeRenderer
    {
    }
}
