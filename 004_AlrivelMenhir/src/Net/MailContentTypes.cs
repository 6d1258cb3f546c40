namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// The main type of a MIME Content-Type header.
    /// </summary>
    public enum ContentType
    {
        Other,
        Text,
        Multipart,
        Application,
        Image,
        Audio,
        Video,
        Message,
        Model,
        Example
    }

    /// <summary>
    /// The subtypes of a MIME Content-Type header that the mail parser tells apart.
    /// </summary>
    public enum ContentSubType
    {
        Other,
        Plain,
        Html,
        Mixed,
        Richtext,
        OctetStream,
        Alternative,
        Related
    }

    /// <summary>
    /// The value of a Content-Transfer-Encoding header.
    /// </summary>
    public enum ContentTransferEncoding
    {
        Other,
        QuotedPrintable,
        Base64,
        SevenBit,
        EightBit,
        Binary
    }

    /// <summary>
    /// How far a mail or one of its parts has been parsed.
    /// </summary>
    public enum ProcessingStateType
    {
        HeaderParsing,
        PayLoadParsing,
        Finished
    }
}
