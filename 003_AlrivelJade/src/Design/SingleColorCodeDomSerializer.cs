/*
 * Turns a SingleColor value into designer code of the form target.Property = new
 * SingleColor(Color.FromArgb(a, r, g, b), ...) with six colour arguments. Serialize reads the
 * Normal, Selected, Checked, Hovered, Pushed and Disabled colours and wraps each in a FromArgb
 * call. It takes the target property from the manager's current ExpressionContext and returns one
 * assignment statement. Any exception on the way falls back to the serializer the manager gives
 * for SingleColor's base type.
 */
using System.CodeDom;
using System.ComponentModel.Design.Serialization;

namespace Alrivel.Jade.Design
{
    /// <summary>
    /// Writes a SingleColor property into designer code as one assignment that builds a new
    /// SingleColor from six Color.FromArgb(a, r, g, b) calls.
    /// </summary>
    internal class SingleColorCodeDomSerializer : CodeDomSerializer
    {
        /// <summary>
        /// Builds the whole assignment statement in one pass. The only input besides the value is
        /// the property reference found on the manager's context stack.
        /// </summary>
        public override object Serialize(IDesignerSerializationManager manager, object value)
        {
            try
            {
                // A value of another type becomes null here, so the first property read below
                // throws and control moves to the catch.
                var singleColor = value as SingleColor;

                // A, R, G and B are all written, so the colour reloads with its alpha.
                var normalArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(singleColor.Normal.A),
                    new CodePrimitiveExpression(singleColor.Normal.R),
                    new CodePrimitiveExpression(singleColor.Normal.G),
                    new CodePrimitiveExpression(singleColor.Normal.B)
                };

                // Each of the six states gets the same four-element A, R, G, B array. A colour
                // with A=255, R=0, G=128, B=255 becomes Color.FromArgb(255, 0, 128, 255).
                var selectedArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(singleColor.Selected.A),
                    new CodePrimitiveExpression(singleColor.Selected.R),
                    new CodePrimitiveExpression(singleColor.Selected.G),
                    new CodePrimitiveExpression(singleColor.Selected.B)
                };

                var checkedArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(singleColor.Checked.A),
                    new CodePrimitiveExpression(singleColor.Checked.R),
                    new CodePrimitiveExpression(singleColor.Checked.G),
                    new CodePrimitiveExpression(singleColor.Checked.B)
                };

                var hoveredArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(singleColor.Hovered.A),
                    new CodePrimitiveExpression(singleColor.Hovered.R),
                    new CodePrimitiveExpression(singleColor.Hovered.G),
                    new CodePrimitiveExpression(singleColor.Hovered.B)
                };

                var pushedArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(singleColor.Pushed.A),
                    new CodePrimitiveExpression(singleColor.Pushed.R),
                    new CodePrimitiveExpression(singleColor.Pushed.G),
                    new CodePrimitiveExpression(singleColor.Pushed.B)
                };

                var disabledArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(singleColor.Disabled.A),
                    new CodePrimitiveExpression(singleColor.Disabled.R),
                    new CodePrimitiveExpression(singleColor.Disabled.G),
                    new CodePrimitiveExpression(singleColor.Disabled.B)
                };

                // The type is named by its full string, so every emitted FromArgb call carries the
                // System.Drawing namespace.
                var typeReferenceExpression = new CodeTypeReferenceExpression("System.Drawing.Color");

                var normalMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", normalArgs);
                var selectedMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", selectedArgs);
                var checkedMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", checkedArgs);
                var hoveredMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", hoveredArgs);
                var pushedMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", pushedArgs);
                var disabledMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", disabledArgs);

                // If the top of the context stack is not an ExpressionContext, or its expression
                // is not a property reference, one of the next lines throws and the catch takes
                // over.
                var expressionContext = manager.Context.Current as ExpressionContext;

                var codePropertyReferenceExpression = expressionContext.Expression as CodePropertyReferenceExpression;
                var targetCodePropertyReferenceExpression = new CodePropertyReferenceExpression(
                    codePropertyReferenceExpression.TargetObject, codePropertyReferenceExpression.PropertyName);

                // Argument order must match the SingleColor constructor: Normal, Selected,
                // Checked, Hovered, Pushed, Disabled.
                var code = new CodeObjectCreateExpression(
                    typeof(SingleColor),
                    normalMethodInvokeExpression,
                    selectedMethodInvokeExpression,
                    checkedMethodInvokeExpression,
                    hoveredMethodInvokeExpression,
                    pushedMethodInvokeExpression,
                    disabledMethodInvokeExpression);

                var statements = new CodeStatementCollection();
                // The returned collection holds just this one assignment to the copied property
                // reference.
                statements.Add(new CodeAssignStatement(targetCodePropertyReferenceExpression, code));

                return statements;
            }
            catch
            {
                //委譲必須
                var serializer = (CodeDomSerializer)manager.GetSerializer(
                    typeof(SingleColor).BaseType,
                    typeof(CodeDomSerializer));
                // Delegates to the serializer found for SingleColor's base type with the unchanged
                // value, so a failure above produces that serializer's output.
                return serializer.Serialize(manager, value);
            }
        }
    }
}
