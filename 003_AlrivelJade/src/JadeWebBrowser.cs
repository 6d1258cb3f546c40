using System.ComponentModel.Design;
using System.Windows.Forms;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    /// <summary>
    /// 浏览器显示控件.
    /// </summary>
    public class JadeWebBrowser : WebBrowser
    {
    }
}
