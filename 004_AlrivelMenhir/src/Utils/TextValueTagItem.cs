namespace Alrivel.Menhir.Utils
{
    /// <summary>
    /// An item of a list or combo box: the text it shows, the value it stands for and a tag.
    /// </summary>
    public class TextValueTagItem
    {
        public TextValueTagItem(string text, object value, object tag)
        {
            Text = text;
            Value = value;
            Tag = tag;
        }

        public string Text { get; private set; }
        public object Value { get; private set; }
        public object Tag { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
