using System;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// Reads the whole text of a Swiss QR bill: checks the header ("SPC", then the version 0100 or
    /// 0200) and hands the lines to the content class of that version.
    /// </summary>
    public static class SwissQrInvoice
    {
        public const string QrType = "SPC";
        public const string Version0100 = "0100";
        public const string Version0200 = "0200";

        private static readonly string[] LineBreaks = new[] { "\r\n", "\n" };

        public static bool CanParse(string text)
        {
            return CreateContent(SplitLines(text)) != null;
        }

        /// <summary>
        /// Returns the parsed content (SwissQrInvoiceContent0100 or 0200), or null when the text is
        /// not a QR bill of a known version or a field cannot be read. The content is not
        /// validated; see IsValid and GetErrors.
        /// </summary>
        public static ISwissQrInvoiceContent TryParse(string text)
        {
            var lines = SplitLines(text);
            var content = CreateContent(lines);
            if (content == null)
            {
                return null;
            }

            try
            {
                content.Parse(lines);
                return content;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The standard allows CR LF or LF alone between the lines.
        /// </summary>
        private static string[] SplitLines(string text)
        {
            return text?.Split(LineBreaks, StringSplitOptions.None);
        }

        private static ISwissQrInvoiceContent CreateContent(string[] lines)
        {
            if (lines == null || lines.Length < 2 || lines[0] != QrType)
            {
                return null;
            }

            ISwissQrInvoiceContent content = null;
            if (lines[1] == Version0100)
            {
                content = new SwissQrInvoiceContent0100();
            }
            else if (lines[1] == Version0200)
            {
                content = new SwissQrInvoiceContent0200();
            }

            return content != null && content.CanParse(lines) ? content : null;
        }
    }
}
