/*
 * Declares a renderer that adds nothing to the JadeRenderer members it inherits.
 */
namespace Alrivel.Jade
{
    public class JadeComboBoxRenderer : JadeRenderer
    {
    }
}
