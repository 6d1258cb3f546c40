using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Text;
using System.Xml.Linq;
using Microsoft.CSharp;

namespace Alrivel.TransformerPad
{
    /// <summary>
    /// Compiles C# code typed by the user at run time and runs it.
    /// </summary>
    public static class OnTheFlyCompiler
    {
        /// <summary>
        /// The body becomes the body of a static method with the parameter "xdocument" and
        /// System, System.Linq and System.Xml.Linq in scope; it is compiled in memory, called with
        /// the document and its IEnumerable result returned. A body that does not compile throws
        /// with the compiler's errors, counted in lines of the body.
        /// </summary>
        public static IEnumerable CreateMethodReturningIEnumerable(XDocument xdocument, string body)
        {
            StringBuilder source = new StringBuilder();
            source.AppendLine("using System;");
            source.AppendLine("using System.Collections;");
            source.AppendLine("using System.Collections.Generic;");
            source.AppendLine("using System.Linq;");
            source.AppendLine("using System.Text;");
            source.AppendLine("using System.Xml;");
            source.AppendLine("using System.Xml.Linq;");
            source.AppendLine("public static class OnTheFlyMethod {");
            source.AppendLine("public static IEnumerable Execute(XDocument xdocument) {");
            source.AppendLine("#line 1 \"body\"");
            source.AppendLine(body);
            source.AppendLine("#line default");
            source.AppendLine("}");
            source.AppendLine("}");

            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Xml.dll", "System.Xml.Linq.dll" });
            parameters.GenerateInMemory = true;
            parameters.GenerateExecutable = false;

            CompilerResults results;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                results = provider.CompileAssemblyFromSource(parameters, source.ToString());
            }

            if (results.Errors.HasErrors)
            {
                StringBuilder errors = new StringBuilder();
                foreach (CompilerError error in results.Errors)
                {
                    if (!error.IsWarning)
                        errors.AppendLine(string.Format("({0},{1}): {2} {3}", error.Line, error.Column, error.ErrorNumber, error.ErrorText));
                }
                throw new InvalidOperationException(errors.ToString().TrimEnd());
            }

            Type type = results.CompiledAssembly.GetType("OnTheFlyMethod");
            return (IEnumerable)type.GetMethod("Execute").Invoke(null, new object[] { xdocument });
        }
    }
}
