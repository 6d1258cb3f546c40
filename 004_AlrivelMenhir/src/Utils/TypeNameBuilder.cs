/*
 * Turns a Type into a string name. Build uses the short full name for primitives, string and Guid
 * and the assembly-qualified name for everything else. BuildSemiQualifiedName writes generic types
 * with angle brackets and adds only the assembly file name.
 */
using System;
using System.Linq;
using System.Text;

namespace Alrivel.Menhir.Utils
{
    public class TypeNameBuilder
    {
        public static string Build(Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type == typeof(Guid))
                return type.FullName;

            return type.AssemblyQualifiedName;
        }

        public static string BuildSemiQualifiedName(Type type, bool includeAssembly = true)
        {
            var builder = new StringBuilder();
            if (type.IsGenericType)
            {
                // This drops the `arity suffix and its bracketed arguments; each argument is
                // written again recursively, without an assembly part.
                builder.Append(type.FullName.Substring(0, type.FullName.IndexOf('`')));
                builder.Append('<');
                // For example, Dictionary<string, int> gives
                // "System.Collections.Generic.Dictionary<System.String, System.Int32>".
                builder.Append(string.Join(", ", type.GetGenericArguments().Select(t => BuildSemiQualifiedName(t, false))));
                builder.Append('>');
            }
            else
            {
                builder.Append(type.FullName);
            }

            if (includeAssembly)
            {
                // The manifest module's file name minus its last extension; for example, "Foo.dll"
                // becomes "Foo".
                var assemblyString = type.Assembly.ManifestModule.Name;
                var offset = assemblyString.LastIndexOf('.');
                if (offset != -1)
                    assemblyString = assemblyString.Substring(0, offset);

                builder.AppendFormat(", {0}", assemblyString);
            }

            return builder.ToString();
        }
    }
}
