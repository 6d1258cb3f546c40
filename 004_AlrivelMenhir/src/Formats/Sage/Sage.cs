/*
 * Builds an in-memory tree of tagged blocks, comments and name=value properties and turns it into
 * text. SageTaf holds the top-level Blocks list and a SysBlock whose FmtD value controls how dates
 * are formatted. CreateBlock and CreateComment link new items to the document through Parent, but
 * the caller must add them to Blocks. Text comes from calling ToText on each block. A block writes
 * its brace-delimited tag and properties, then its child blocks, and each property chooses how to
 * print and quote its own value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Alrivel.Menhir.Collection;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Formats.Sage
{
    [Serializable]
    public class SageTaf
    {
        public const string FormatName = "SAGE TAF";
        public const string FileExtension = ".taf";

        public bool IsSysBlockDisabled { get; set; }
        public SageTafSysBlock SysBlock { get; private set; } = new SageTafSysBlock();
        public List<ISageTafBlock> Blocks { get; set; } = new List<ISageTafBlock>();

        /// <summary>
        /// Each dictionary entry becomes a property, in the dictionary's enumeration order. The
        /// Select is deferred and runs only when the IEnumerable overload copies it to an array.
        /// </summary>
        public SageTafBlock CreateBlock(string tag, Dictionary<string, object> props)
        {
            return CreateBlock(tag, props?.Select(x => CreateProperty(x.Key, x.Value)));
        }

        public SageTafBlock CreateBlock(string tag, IEnumerable<SageTafProperty> props)
        {
            return CreateBlock(tag, props.ToArray());
        }

        /// <summary>
        /// A null array leaves Properties null, so ToText keeps the space after the tag. Otherwise
        /// each property is re-parented to the new block, which date formatting relies on.
        /// </summary>
        public SageTafBlock CreateBlock(string tag, params SageTafProperty[] props)
        {
            var result = new SageTafBlock { Tag = tag, Parent = this };
            if (props != null)
            {
                props.ForEach(x => x.Parent = result);
                result.Properties = props.ToList();
            }
            return result;
        }

        public SageTafComment CreateComment(string text)
        {
            return new SageTafComment { Text = text, Parent = this };
        }

        /// <summary>
        /// The property gets no Parent here. Until CreateBlock or the caller sets one, a DateTime
        /// value prints with plain ToString instead of FmtD.
        /// </summary>
        public SageTafProperty CreateProperty(string name, object value)
        {
            return new SageTafProperty { Name = name, Value = value };
        }
    }

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Block {Tag}")]
    public class SageTafBlock : ISageTafBlock
    {
        internal const char BlockStart = '{';

        internal const char BlockEnd = '}';

        internal const char DoubleQuote = '"';
        internal const char SingleQuote = '\'';

        public SageTaf Parent { get; set; }

        public virtual string Tag { get; set; }

        public List<SageTafProperty> Properties { get; set; }

        /// <summary>
        /// Returns default(T) when there is no list, no match or a null value. Otherwise it
        /// converts the first match with Convert.ChangeType, so a stored int 3 read as long yields
        /// 3L.
        /// </summary>
        public T GetPropertyValue<T>(string name) where T : IConvertible
        {
            if (Properties == null)
                return default(T);

            var prop = Properties.FirstOrDefault(x => StringHelper.IsSame(name, x.Name));
            if (prop == null || prop.Value == null)
            {
                return default(T);
            }
            
            return (T)Convert.ChangeType(prop.Value, typeof(T));
        }

        /// <summary>
        /// Only the first match is updated, and it is updated in place, so it keeps its position in
        /// the output. An unknown name is appended with Parent set to this block.
        /// </summary>
        public void SetPropertyValue(string name, object value)
        {
            if (Properties == null)
                Properties = new List<SageTafProperty>();

            var prop = Properties.FirstOrDefault(x => StringHelper.IsSame(name, x.Name));
            if (prop == null)
            {
                prop = new SageTafProperty { Name = name, Parent = this };
                Properties.Add(prop);
            }
            prop.Value = value;
        }

        public List<ISageTafBlock> Blocks { get; set; } = new List<ISageTafBlock>();

        /// <summary>
        /// With properties a and b, the output is "{", then the tag, a space, a, a space and b,
        /// then a line break, ident and text for each child, and finally "}". Children receive the
        /// same ident, so deeper levels get no extra indentation.
        /// </summary>
        public virtual string ToText(string ident)
        {
            var result = new System.Text.StringBuilder();
            result.Append(BlockStart);
            if (Tag != null)
            {
                result.Append(StringHelper.ToLetterOrDigit(Tag));
            }
            result.Append(' ');
            if (Properties != null) 
            {
                foreach (var prop in Properties)
                {
                    result.Append(prop.ToText(ident));
                    result.Append(' ');
                }
                // Drops the space after the last property or, for an empty list, the space after
                // the tag.
                result.Remove(result.Length - 1, 1); //remove last char = whitespace
            }

            if (Blocks != null && Blocks.Count > 0)
            {
                foreach (var block in Blocks)
                {
                    result.AppendLine();
                    result.Append(ident);
                    result.Append(block.ToText(ident));
                }
            }

            result.Append(BlockEnd);
            return result.ToString();
        }
    }

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Comment = {Text}")]
    public class SageTafComment : ISageTafBlock
    {
        public SageTaf Parent { get; set; }

        public string Text { get; set; }

        private const string CommentSingeLine = "//";

        private const string CommentStart = "/*";

        private const string CommentEnd = "*/";

        public string ToText(string ident)
        {
            var result = new System.Text.StringBuilder();

            var text = Text ?? string.Empty;
            var isMultiline = text.Contains('\n') || text.Contains('\r');
            if (isMultiline)
            {
                result.Append(CommentStart);
            }
            else
            {
                result.Append(CommentSingeLine);
            }
            result.Append(' ');

            result.Append(text.Replace(CommentStart, string.Empty).Replace(CommentEnd, string.Empty));
            if (isMultiline)
            {
                result.Append(' ');
                result.Append(CommentEnd);
            }
            else
            {
                result.AppendLine();
            }
            return result.ToString();
        }
    }

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Property {Name} = {Value}")]
    public class SageTafProperty
    {
        private const char Delimiter = '=';

        /// <summary>
        /// Two double quotes: used to escape a quote inside a quoted value, and on its own to write
        /// an empty value.
        /// </summary>
        private static readonly string TextualQuote = new string(SageTafBlock.DoubleQuote, 2);

        private const string BoolFalse = "0";
        private const string BoolTrue = "1";

        public SageTafBlock Parent { get; set; }

        public string Name { get; set; }

        public object Value { get; set; }

        public string DateTimeFormat { get; set; }

        /// <summary>
        /// Quoting is needed only for a double or single quote, a brace, '=' or a space; null never
        /// needs it.
        /// </summary>
        private bool MustEncapsulate(string text)
        {
            if (text == null)
                return false;
            return text.Contains(SageTafBlock.DoubleQuote)
                    || text.Contains(SageTafBlock.SingleQuote)
                    || text.Contains(SageTafBlock.BlockStart)
                    || text.Contains(SageTafBlock.BlockEnd)
                    || text.Contains(Delimiter)
                    || text.Contains(' ');
        }

        /// <summary>
        /// Inner double quotes are doubled, so say "hi" becomes "say ""hi""".
        /// </summary>
        private string Encapsulate(string text)
        {
            return SageTafBlock.DoubleQuote + (text.Replace(SageTafBlock.DoubleQuote.ToString(), TextualQuote)) + SageTafBlock.DoubleQuote;
        }

        /// <summary>
        /// Bools print as 1 or 0, and a nested ISageTafBlock value is embedded unquoted. Any other
        /// value uses ToString and is quoted when needed, so "a b" prints as name="a b".
        /// </summary>
        public string ToText(string ident)
        {
            var result = new System.Text.StringBuilder();
            result.Append(StringHelper.ToLetterOrDigit(Name));
            result.Append(Delimiter);

            string value = string.Empty;
            // Null when the property has no block, or the block has no document. In that case a
            // DateTime takes the last branch and is printed with ToString.
            var dtFormat = Parent?.Parent?.SysBlock.FmtD;

            if (Value is bool)
            {
                value = (bool)Value ? BoolTrue : BoolFalse;
            }
            else if(Value is DateTime && dtFormat != null)
            {
                value = ((DateTime)Value).ToString(dtFormat);
                if (MustEncapsulate(value))
                {
                    value = Encapsulate(value);
                }
            }
            else if (Value is ISageTafBlock)
            {
                value = ((ISageTafBlock)Value).ToText(ident);
            }
            else
            {
                value = Value?.ToString();
                if (MustEncapsulate(value))
                {
                    value = Encapsulate(value);
                }
            }

            // Null values and empty strings are both written as two double quotes.
            if (string.IsNullOrEmpty(value))
            {
                value = TextualQuote;
            }
            result.Append(value);
            return result.ToString();
        }
    }
}
