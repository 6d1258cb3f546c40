/*
 * Turns a GradientColor value into designer code of the form target.Property = new
 * GradientColor(Color.FromArgb(a, r, g, b), ...) with twelve colour arguments. Serialize reads the
 * six start and six end colours and wraps each in a FromArgb call on System.Drawing.Color. It then
 * takes the property being written from the manager's current ExpressionContext and returns a
 * one-statement collection that assigns the new object to it. Any exception on the way, such as a
 * value of another type or a context without a property reference, hands the call to the
 * serializer the manager gives for GradientColor's base type.
 */
using System.CodeDom;
using System.ComponentModel.Design.Serialization;

namespace Alrivel.Jade.Design
{
    /// <summary>
    /// Writes a GradientColor property into designer code as one assignment that builds a new
    /// GradientColor from twelve Color.FromArgb(a, r, g, b) calls.
    /// </summary>
    internal class GradientColorCodeDomSerializer : CodeDomSerializer
    {
        /// <summary>
        /// Returns a CodeStatementCollection rather than a lone expression, so the result is one
        /// complete assignment statement aimed at the property reference found in the manager's
        /// context.
        /// </summary>
        public override object Serialize(IDesignerSerializationManager manager, object value)
        {
            // Each step inside the try reads something that may be absent: the value, the top of
            // the context stack, and the expression it holds. A failure at any of them goes to the
            // fallback in the catch.
            try
            {
                // The as cast gives null for a value of another type. The first property read
                // below then throws and control reaches the catch, because nothing checks for null
                // first.
                var gradientColor = value as GradientColor;

                // A, R, G and B are all written, so the twelve colours reload with their alpha.
                var normalStartArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.NormalStart.A),
                    new CodePrimitiveExpression(gradientColor.NormalStart.R),
                    new CodePrimitiveExpression(gradientColor.NormalStart.G),
                    new CodePrimitiveExpression(gradientColor.NormalStart.B),
                };

                // Each state gets its own four-element array in A, R, G, B order, which fits the
                // four-argument Color.FromArgb overload. For a colour with A=128, R=255, G=0, B=0
                // the emitted call is Color.FromArgb(128, 255, 0, 0).
                var selectedStartArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.SelectedStart.A),
                    new CodePrimitiveExpression(gradientColor.SelectedStart.R),
                    new CodePrimitiveExpression(gradientColor.SelectedStart.G),
                    new CodePrimitiveExpression(gradientColor.SelectedStart.B),
                };

                var checkedStartArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.CheckedStart.A),
                    new CodePrimitiveExpression(gradientColor.CheckedStart.R),
                    new CodePrimitiveExpression(gradientColor.CheckedStart.G),
                    new CodePrimitiveExpression(gradientColor.CheckedStart.B),
                };

                var hoveredStartArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.HoveredStart.A),
                    new CodePrimitiveExpression(gradientColor.HoveredStart.R),
                    new CodePrimitiveExpression(gradientColor.HoveredStart.G),
                    new CodePrimitiveExpression(gradientColor.HoveredStart.B),
                };

                var pushedStartArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.PushedStart.A),
                    new CodePrimitiveExpression(gradientColor.PushedStart.R),
                    new CodePrimitiveExpression(gradientColor.PushedStart.G),
                    new CodePrimitiveExpression(gradientColor.PushedStart.B),
                };

                var disabledStartArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.DisabledStart.A),
                    new CodePrimitiveExpression(gradientColor.DisabledStart.R),
                    new CodePrimitiveExpression(gradientColor.DisabledStart.G),
                    new CodePrimitiveExpression(gradientColor.DisabledStart.B),
                };

                // The six end colours follow the same pattern as the start colours. Together the
                // two groups supply the twelve arguments the constructor call below takes.
                var normalEndArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.NormalEnd.A),
                    new CodePrimitiveExpression(gradientColor.NormalEnd.R),
                    new CodePrimitiveExpression(gradientColor.NormalEnd.G),
                    new CodePrimitiveExpression(gradientColor.NormalEnd.B),
                };

                var selectedEndArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.SelectedEnd.A),
                    new CodePrimitiveExpression(gradientColor.SelectedEnd.R),
                    new CodePrimitiveExpression(gradientColor.SelectedEnd.G),
                    new CodePrimitiveExpression(gradientColor.SelectedEnd.B),
                };

                var checkedEndArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.CheckedEnd.A),
                    new CodePrimitiveExpression(gradientColor.CheckedEnd.R),
                    new CodePrimitiveExpression(gradientColor.CheckedEnd.G),
                    new CodePrimitiveExpression(gradientColor.CheckedEnd.B),
                };

                var hoveredEndArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.HoveredEnd.A),
                    new CodePrimitiveExpression(gradientColor.HoveredEnd.R),
                    new CodePrimitiveExpression(gradientColor.HoveredEnd.G),
                    new CodePrimitiveExpression(gradientColor.HoveredEnd.B),
                };

                var pushedEndArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.PushedEnd.A),
                    new CodePrimitiveExpression(gradientColor.PushedEnd.R),
                    new CodePrimitiveExpression(gradientColor.PushedEnd.G),
                    new CodePrimitiveExpression(gradientColor.PushedEnd.B),
                };

                var disabledEndArgs = new CodeExpression[]
                {
                    new CodePrimitiveExpression(gradientColor.DisabledEnd.A),
                    new CodePrimitiveExpression(gradientColor.DisabledEnd.R),
                    new CodePrimitiveExpression(gradientColor.DisabledEnd.G),
                    new CodePrimitiveExpression(gradientColor.DisabledEnd.B),
                };

                // The type is given as a full name string, so the generated FromArgb calls name
                // System.Drawing.Color with its namespace.
                var typeReferenceExpression = new CodeTypeReferenceExpression("System.Drawing.Color");

                // Every invocation reuses the one type reference expression and differs only in
                // its argument array.
                var normalStartMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", normalStartArgs);
                var selectedStartMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", selectedStartArgs);
                var checkedStartMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", checkedStartArgs);
                var hoveredStartMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", hoveredStartArgs);
                var pushedStartMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", pushedStartArgs);
                var disabledStartMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", disabledStartArgs);

                var normalEndMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", normalEndArgs);
                var selectedEndMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", selectedEndArgs);
                var checkedEndMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", checkedEndArgs);
                var hoveredEndMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", hoveredEndArgs);
                var pushedEndMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", pushedEndArgs);
                var disabledEndMethodInvokeExpression = new CodeMethodInvokeExpression(typeReferenceExpression, "FromArgb", disabledEndArgs);

                // The manager's context stack is expected to hold an ExpressionContext whose
                // Expression refers to the property being serialized. If the top entry is anything
                // else, the cast gives null and the next line throws into the catch.
                var expressionContext = manager.Context.Current as ExpressionContext;

                var codePropertyReferenceExpression = expressionContext.Expression as CodePropertyReferenceExpression;
                // A new property reference with the same target object and property name becomes
                // the left side of the assignment, written as target.PropertyName.
                var targetCodePropertyReferenceExpression = new CodePropertyReferenceExpression(
                    codePropertyReferenceExpression.TargetObject, codePropertyReferenceExpression.PropertyName);

                // Argument order must match the GradientColor constructor. It takes the start
                // colours for Normal, Selected, Checked, Hovered, Pushed and Disabled, then the
                // end colours in the same order. This is the same order
                // GradientColorExpandableObjectConverter.CreateInstance uses.
                var code = new CodeObjectCreateExpression(
                    typeof(GradientColor),
                    normalStartMethodInvokeExpression,
                    selectedStartMethodInvokeExpression,
                    checkedStartMethodInvokeExpression,
                    hoveredStartMethodInvokeExpression,
                    pushedStartMethodInvokeExpression,
                    disabledStartMethodInvokeExpression,
                    normalEndMethodInvokeExpression,
                    selectedEndMethodInvokeExpression,
                    checkedEndMethodInvokeExpression,
                    hoveredEndMethodInvokeExpression,
                    pushedEndMethodInvokeExpression,
                    disabledEndMethodInvokeExpression);

                var statements = new CodeStatementCollection();
                // This single assignment, property = new GradientColor(...), is the whole output
                // for the property.
                statements.Add(new CodeAssignStatement(targetCodePropertyReferenceExpression, code));

                return statements;
            }
            catch
            {
                //委譲必須
                var serializer = (CodeDomSerializer)manager.GetSerializer(
                    typeof(GradientColor).BaseType,
                    typeof(CodeDomSerializer));
                // The fallback serializer is looked up for GradientColor's base type and receives
                // the original value. A failure above therefore yields whatever that serializer
                // produces for the same value.
                return serializer.Serialize(manager, value);
            }
        }
    }
}
