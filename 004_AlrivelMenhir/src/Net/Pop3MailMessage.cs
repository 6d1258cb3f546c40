/*
 * Parses a raw mail message from a seekable stream into header fields and a list of
 * Pop3MailPayLoad parts, including a leading POP3 "+OK" status line if there is one. The
 * constructor reads the stream twice. First, ParseHeader joins folded header lines and passes each
 * complete line to AnalyseLine until the blank line that ends the header. Then the stream is
 * rewound, and ParsePayloads skips the header again and feeds body lines to the same AnalyseLine.
 * The shared _state field decides what AnalyseLine does with a line, so the header pass must run
 * first: the Content-Type, boundary and charset it records decide how the body is split and
 * decoded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Media;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// Fields are filled only by the constructor. The public lists and dictionaries return the
    /// internal instances themselves, so changes made through them show in the message.
    /// </summary>
    public class Pop3MailMessage
    {
        /// <summary>
        /// The stream must support Position and Length: it is rewound after the header pass, and
        /// its length is the fallback for Length.
        /// </summary>
        public Pop3MailMessage(Stream stream)
        {
            // Each pass gives its reader a CloseProtectedStream wrapped around stream rather than
            // stream itself, and stream is used again after the first reader has been disposed.
            using (var streamProtection = new CloseProtectedStream(stream))
            {
                _state = ProcessingStateType.HeaderParsing;
                ParseHeader(streamProtection);
            }

            // The header pass reads through a StreamReader that buffers ahead, so the position it
            // leaves is not the start of the body. Rewinding, and letting ParsePayloads skip the
            // header again, gives the body pass a known starting point.
            stream.Position = 0;
            using (var streamProtection = new CloseProtectedStream(stream))
            {
                // Set explicitly because the header pass leaves HeaderParsing in place when no
                // blank line was found, and AnalyseLine only gathers body text in PayLoadParsing.
                _state = ProcessingStateType.PayLoadParsing;
                ParsePayloads(streamProtection);
            }
        }

        #region Data
        /// <summary>
        /// Octet count from a "+OK &lt;n&gt; octets" status line, otherwise the stream's length
        /// once the header pass ends.
        /// </summary>
        private long _length;

        private MailAddress _from;
        private List<MailAddress> _to = new List<MailAddress>();
        private List<MailAddress> _bcc = new List<MailAddress>();
        private List<MailAddress> _cc = new List<MailAddress>();
        /// <summary>
        /// Stays MinValue without a Date header. A Date value that fails to parse also ends as
        /// MinValue, because TryParse writes that value on failure.
        /// </summary>
        private DateTime _date = DateTime.MinValue;
        private MailAddress _replyTo;
        private MailAddress _inReplyTo;

        private string _userAgent;
        private string _returnPath;
        private string _contentId;
        private string _messageId;
        /// <summary>
        /// Zero when the header is missing or cannot be parsed.
        /// </summary>
        private double _mimeVersion;
        private string _subject;

        /// <summary>
        /// Keys are the lowercased header names; a repeated name keeps only its last value.
        /// </summary>
        private readonly Dictionary<string, string> _moreHeaders = new Dictionary<string, string>();
        /// <summary>
        /// Headers whose lowercased name starts with "x-", keyed the same way as _moreHeaders.
        /// </summary>
        private readonly Dictionary<string, string> _xHeaders = new Dictionary<string, string>();

        private ContentType _contentType;
        private ContentSubType _contentSubType;
        /// <summary>
        /// Encoding from the charset parameter of Content-Type. It is null when there is none or
        /// the name is unknown; ParsePayloads decodes the whole stream with it.
        /// </summary>
        private Encoding _contentEncoding;
        private ContentTransferEncoding _contentTransferEncoding;

        private List<Pop3MailPayLoad> _payLoads = new List<Pop3MailPayLoad>();

        /// <summary>
        /// Set by the first boundary line of a multipart body. Until then, body lines are dropped,
        /// and that first boundary closes no part.
        /// </summary>
        private bool _reachedFirstBoundary;
        /// <summary>
        /// Shared by ParseHeader, ParsePayloads and AnalyseLine. It moves from HeaderParsing to
        /// PayLoadParsing to Finished.
        /// </summary>
        private ProcessingStateType _state;

        /// <summary>
        /// True once Content-Type carried a boundary parameter. In that case each part is parsed as
        /// a Pop3MailPayLoad with its own headers; otherwise the body becomes one payload carrying
        /// the message's content settings.
        /// </summary>
        private bool _hasBoundary;
        /// <summary>
        /// Compared with whole lines exactly: for boundary abc the delimiters are "--abc" and
        /// "--abc--".
        /// </summary>
        private string _contentBoundaryStart;
        private string _contentBoundaryEnd;
        /// <summary>
        /// Body text gathered since the last boundary, each line followed by Environment.NewLine.
        /// </summary>
        private string _tempPayLoadData;
        #endregion

        #region Accessor
        public long Length => _length;

        public MailAddress From => _from;

        public List<MailAddress> To => _to;

        public List<MailAddress> BlindCarbonCopy => _bcc;

        public List<MailAddress> CarbonCopy => _cc;

        public DateTime Date => _date;

        public MailAddress ReplyTo => _replyTo;

        public MailAddress InReplyTo => _inReplyTo;

        public string UserAgent => _userAgent;

        public string ReturnPath => _returnPath;

        public string ContentId => _contentId;

        public string MessageId => _messageId;

        public double MimeVersion => _mimeVersion;

        public string Subject => _subject;

        public Dictionary<string, string> MoreHeaders => _moreHeaders;

        public Dictionary<string, string> XHeaders => _xHeaders;

        public ContentType ContentType => _contentType;

        public ContentSubType ContentSubType => _contentSubType;

        public Encoding ContentEncoding => _contentEncoding;

        public ContentTransferEncoding ContentTransferEncoding => _contentTransferEncoding;
        public List<Pop3MailPayLoad> PayLoads => _payLoads;
        #endregion

        #region Methods
        public override string ToString()
            => $"ID: {_messageId} | From: {_from} | To: {_to} | Date: {_date} | Subject: {_subject}";

        /// <summary>
        /// Uses DateTime.TryParse with the current culture; on failure, date is DateTime.MinValue.
        /// </summary>
        protected internal static bool TryParseDate(string data, out DateTime date)
            => DateTime.TryParse(data, out date);

        /// <summary>
        /// Decodes RFC 2047 encoded words of the form =?charset?B or Q?text?= and appends each
        /// decoded text to subject, in order. A value with no "=?" is copied unchanged.
        /// </summary>
        protected internal static bool TryParseSubject(string data, out string subject)
        {
            var b = false;
            subject = string.Empty;

            var encodingStart = data.IndexOf("=?");
            if (encodingStart != -1)
            {
                try
                {
                    while (encodingStart != -1)
                    {
                        // Steps past "=?". For "=?utf-8?Q?a_b?=" the charset runs from index 2 to
                        // the '?' at 7, giving "utf-8", then the letter "Q", then the content
                        // "a_b" that ends before the "?=" at 13.
                        encodingStart += 2;
                        var encodingEnd = data.IndexOf('?', encodingStart);
                        var codeSetAbbreviation = data.Substring(encodingStart, encodingEnd - encodingStart);

                        // Can be null for an unknown charset. A B word then throws in GetString
                        // and ends up in the catch.
                        var encoding = ParseEncodingIdentifier(codeSetAbbreviation);

                        var transferEncodingStart = encodingEnd + 1;
                        var transferEncodingEnd = data.IndexOf('?', transferEncodingStart);
                        var transferEncodingAbbreviation =
                            data.Substring(transferEncodingStart, transferEncodingEnd - transferEncodingStart);

                        var contentStart = transferEncodingEnd + 1;
                        var contentEnd = data.ToLower().IndexOf("?=", contentStart);
                        var content = data.Substring(contentStart, contentEnd - contentStart);

                        // The letter is matched case-insensitively; a word with any other letter
                        // adds nothing to subject.
                        transferEncodingAbbreviation = transferEncodingAbbreviation.ToLower();
                        if (transferEncodingAbbreviation == "b")
                        {
                            var buffer = Convert.FromBase64String(content);
                            subject += encoding.GetString(buffer);
                        }
                        else if (transferEncodingAbbreviation == "q")
                        {
                            // RFC 2047: in the Q encoding "_" stands for a space.
                            subject += QuotedPrintableConverter.Decode(content.Replace('_', ' '), encoding);
                        }

                        // Searches for the next encoded word from just past "?="; -1 ends the
                        // loop.
                        encodingStart = data.IndexOf("=?", contentEnd + 2);
                    }
                }
                catch (Exception)
                {
                    // Any malformed word, such as a missing '?', bad Base64 or a null encoding,
                    // throws away what was decoded so far and falls back to the raw header text.
                    subject = data;
                    b = false;
                }
            }
            else
            {
                subject = data;
            }
            return b;
        }

        /// <summary>
        /// Splits on commas and parses each piece with TryParseMailAddress. Pieces that fail are
        /// skipped, so the list can be empty while the method still returns true.
        /// </summary>
        protected internal static bool TryParseMailAddressList(string data, out List<MailAddress> list)
        {
            list = new List<MailAddress>();
            try
            {
                var parsed = data.Split(',');
                foreach (var address in parsed)
                {
                    MailAddress mail = null;
                    if (TryParseMailAddress(address, out mail))
                    {
                        list.Add(mail);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Reached when data cannot be split, for example when it is null. The out list is
                // then null, which also replaces any field a caller passed as the out argument.
                list = null;
            }
            return false;
        }

        /// <summary>
        /// The display name is the text between the first and last double quote, and the address is
        /// the text between the first '&lt;' and the last '&gt;'. A bare address with neither is
        /// used as a whole.
        /// </summary>
        protected internal static bool TryParseMailAddress(string data, out MailAddress mail)
        {
            mail = null;
            try
            {
                var addressStart = -1;
                var addressEnd = -1;

                string displayName = null;
                addressStart = data.IndexOf('"');
                addressEnd = data.LastIndexOf('"');
                // Needs two distinct quote positions; a single quote character gives no display
                // name.
                if (addressStart != -1 && addressEnd != -1 && addressStart < addressEnd)
                {
                    addressStart = addressStart + 1;
                    displayName = data.Substring(addressStart, addressEnd - addressStart);
                }

                string mailAddress = null;
                addressStart = data.IndexOf('<');
                addressEnd = data.LastIndexOf('>');
                if (addressStart != -1 && addressEnd != -1 && addressStart < addressEnd)
                {
                    addressStart = addressStart + 1;
                    mailAddress = data.Substring(addressStart, addressEnd - addressStart);
                }

                // A display name without angle brackets is not used; the whole trimmed string is
                // then taken as the address.
                if (displayName != null && mailAddress != null)
                {
                    mail = new MailAddress(mailAddress, displayName);
                }
                else if (mailAddress != null)
                {
                    mail = new MailAddress(mailAddress);
                }
                else
                {
                    mail = new MailAddress(data.Trim());
                }

                return true;
            }
            catch (Exception) { }

            // MailAddress throws on text it cannot read; mail then stays null and false is
            // returned.
            return false;
        }

        /// <summary>
        /// Maps the value case-insensitively to a ContentTransferEncoding. The match is exact, so
        /// an unknown value, or one with trailing whitespace, gives Other.
        /// </summary>
        protected internal static void ParseContentTransferEncoding(string data, out ContentTransferEncoding type)
        {
            type = ContentTransferEncoding.Other;
            var lowercaseData = data.ToLower();
            if (lowercaseData == "quoted-printable")
            {
                type = ContentTransferEncoding.QuotedPrintable;
                return;
            }
            if (lowercaseData == "base64")
            {
                type = ContentTransferEncoding.Base64;
                return;
            }
            if (lowercaseData == "7bit")
            {
                type = ContentTransferEncoding.SevenBit;
                return;
            }
            if (lowercaseData == "8bit")
            {
                type = ContentTransferEncoding.EightBit;
                return;
            }
            if (lowercaseData == "binary")
            {
                type = ContentTransferEncoding.Binary;
                return;
            }
        }

        /// <summary>
        /// Splits a Content-Type value on ';'. A piece containing '/' sets the type and subtype,
        /// and a piece with '=' sets the charset, boundary or name parameter. Unknown types and
        /// subtypes stay Other, and every output is reset first, so a later Content-Type header
        /// replaces all earlier results. For multipart/mixed; boundary="abc" this gives Multipart,
        /// Mixed and the boundary abc.
        /// </summary>
        protected internal static void ParseContentType(string data, out ContentType type, out ContentSubType subType, out Encoding encoding, out string name, out string boundary)
        {
            type = Net.ContentType.Other;
            subType = ContentSubType.Other;
            encoding = null;

            boundary = null;
            name = null;

            var parsed = data.Split(';');
            foreach (var contentTypeData in parsed)
            {
                //Identifier
                if (contentTypeData.IndexOf('/') != -1)
                {
                    // Lowercased first, so "Text/HTML" gives Text and Html.
                    var arr = contentTypeData.Trim().ToLower().Split('/');

                    if (arr[0] == "text")
                    {
                        type = Net.ContentType.Text;
                    }
                    else if (arr[0] == "multipart")
                    {
                        type = Net.ContentType.Multipart;
                    }
                    else if (arr[0] == "application")
                    {
                        type = Net.ContentType.Application;
                    }
                    else if (arr[0] == "image")
                    {
                        type = Net.ContentType.Image;
                    }
                    else if (arr[0] == "audio")
                    {
                        type = Net.ContentType.Audio;
                    }
                    else if (arr[0] == "video")
                    {
                        type = Net.ContentType.Video;
                    }
                    else if (arr[0] == "message")
                    {
                        type = Net.ContentType.Message;
                    }
                    else if (arr[0] == "model")
                    {
                        type = Net.ContentType.Model;
                    }
                    else if (arr[0] == "example")
                    {
                        type = Net.ContentType.Example;
                    }

                    //SubType
                    if (arr[1] == "plain")
                    {
                        subType = ContentSubType.Plain;
                    }
                    else if (arr[1] == "html")
                    {
                        subType = ContentSubType.Html;
                    }
                    else if (arr[1] == "mixed")
                    {
                        subType = ContentSubType.Mixed;
                    }
                    else if (arr[1] == "richtext")
                    {
                        subType = ContentSubType.Richtext;
                    }
                    else if (arr[1] == "octet-stream")
                    {
                        subType = ContentSubType.OctetStream;
                    }
                    else if (arr[1] == "alternative")
                    {
                        subType = ContentSubType.Alternative;
                    }
                    else if (arr[1] == "related")
                    {
                        subType = ContentSubType.Related;
                    }
                }
                else if (contentTypeData.IndexOf('=') != -1)
                {
                    var i = contentTypeData.IndexOf('=');
                    // The parameter name is trimmed and lowercased. The value keeps surrounding
                    // spaces and loses only its outer double quotes.
                    var id = contentTypeData.Substring(0, i).Trim('\t', ' ').ToLower();
                    var content = contentTypeData.Substring(i + 1).Trim('"');

                    if (id == "charset")
                    {
                        // Removes quotes anywhere in the value, single quotes included, before the
                        // lookup.
                        var identifier = content.Replace("\"", string.Empty).Replace("\'", string.Empty);
                        encoding = ParseEncodingIdentifier(identifier);
                    }
                    else if (id == "boundary")
                    {
                        boundary = content;
                    }
                    else if (id == "name")
                    {
                        name = content;
                    }
                }
            }
        }

        /// <summary>
        /// Maps ascii, utf-8, utf-7, utf-32 and unicode directly and case-insensitively, with or
        /// without the hyphen. Any other name goes to Encoding.GetEncoding, and the result is null
        /// when that throws.
        /// </summary>
        protected internal static Encoding ParseEncodingIdentifier(string identifier)
        {
            identifier = identifier.ToLower();
            if (identifier == "us-ascii" || identifier == "ascii")
            {
                return Encoding.ASCII;
            }
            if (identifier == "utf8" || identifier == "utf-8")
            {
                return Encoding.UTF8;
            }
            if (identifier == "utf7" || identifier == "utf-7")
            {
                return Encoding.UTF7;
            }
            if (identifier == "utf32" || identifier == "utf-32")
            {
                return Encoding.UTF32;
            }
            if (identifier == "unicode")
            {
                return Encoding.Unicode;
            }

            try
            {
                return Encoding.GetEncoding(identifier);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Joins each header line with its continuation lines before analysing it: a line starting
        /// with a space or tab is appended to the pending line, whitespace included. The pending
        /// line lags one read behind, because only the next line shows whether it is complete. The
        /// loop stops once AnalyseLine meets the blank line and switches _state.
        /// </summary>
        protected void ParseHeader(Stream stream)
        {
            using (var streamReader = new StreamReader(stream))
            {
                string tempData = null;
                string data = null;
                while (_state == ProcessingStateType.HeaderParsing && (data = streamReader.ReadLine()) != null)
                {
                    if (tempData == null)
                    {
                        tempData = data;
                        continue;
                    }

                    // The tempData check keeps the blank separator line from absorbing the first
                    // body line, and a blank data line is never treated as a continuation.
                    if (tempData != string.Empty && !string.IsNullOrEmpty(data) && (data[0] == ' ' || data[0] == '\t'))
                    {
                        tempData += data;
                        continue;
                    }

                    AnalyseLine(tempData);
                    tempData = data;
                }

                if (_length == 0)
                {
                    _length = stream.Length;
                }
            }
        }

        /// <summary>
        /// Re-reads the stream from the start, decoding with the header's charset when one was
        /// found, and splits the body into payloads. As in ParseHeader, each line is held back one
        /// read so it can be compared with the boundary lines before it is analysed. Body lines are
        /// not unfolded.
        /// </summary>
        protected void ParsePayloads(Stream stream)
        {
            StreamReader streamReader = null;
            if(ContentEncoding != null)
            {
                streamReader = new StreamReader(stream, ContentEncoding);
            }
            else
            {
                streamReader = new StreamReader(stream);
            }

            using (streamReader)
            {
                //header must be consumed
                string headerLine;
                while ((headerLine = streamReader.ReadLine()) != null && headerLine != string.Empty) ;

                _tempPayLoadData = string.Empty;
                string tempData = null;
                string data = null;
                while ((data = streamReader.ReadLine()) != null)
                {
                    if (tempData == null)
                    {
                        tempData = data;
                        continue;
                    }

                    // Boundaries only count in a Multipart message; in any other message every
                    // body line goes to AnalyseLine.
                    var isBoundary = _contentType == Net.ContentType.Multipart && (tempData == _contentBoundaryStart || tempData == _contentBoundaryEnd);
                    var isBoundaryEnd = _contentType == Net.ContentType.Multipart && tempData == _contentBoundaryEnd;

                    if (isBoundary)
                    {
                        // The first boundary only opens the first part; each later one closes the
                        // text gathered since the previous boundary. For the lines --abc, A,
                        // --abc, B, --abc-- this yields two payloads, with the texts A and B.
                        if (_reachedFirstBoundary)
                        {
                            if (_hasBoundary)
                            {
                                _payLoads.Add(new Pop3MailPayLoad(_tempPayLoadData));
                            }
                            else
                            {
                                _payLoads.Add(new Pop3MailPayLoad(_tempPayLoadData, _contentType, _contentSubType, _contentEncoding, _contentTransferEncoding));
                            }
                            _tempPayLoadData = string.Empty;

                            // The closing boundary stops reading, so any epilogue after it is
                            // ignored. Clearing tempData keeps the final AnalyseLine below from
                            // seeing the boundary.
                            if (isBoundaryEnd)
                            {
                                tempData = null;
                                data = null;
                                break;
                            }
                        }
                        _reachedFirstBoundary = true;
                    }
                    else
                    {
                        AnalyseLine(tempData);
                    }

                    tempData = data;
                }

                // The last line read is still pending. It is analysed unless it is a boundary,
                // which happens when the closing boundary is the stream's last line.
                if (!(_state == ProcessingStateType.PayLoadParsing
                    && _contentType == Net.ContentType.Multipart
                    && (tempData == _contentBoundaryStart || tempData == _contentBoundaryEnd)))
                {
                    AnalyseLine(tempData);
                    tempData = null;
                }

                // Flushes text left over when the loop ended without breaking at a closing
                // boundary. For a non-multipart message, this is its only payload.
                if (_tempPayLoadData.Length != 0)
                {
                    if (_hasBoundary)
                    {
                        _payLoads.Add(new Pop3MailPayLoad(_tempPayLoadData));
                    }
                    else
                    {
                        _payLoads.Add(new Pop3MailPayLoad(_tempPayLoadData, _contentType, _contentSubType, _contentEncoding, _contentTransferEncoding));
                    }
                    _tempPayLoadData = null;
                }

                _state = ProcessingStateType.Finished;
            }
        }

        /// <summary>
        /// Handles one complete line according to _state. In the header state, a blank line ends
        /// the header, a line starting with "+OK" is the POP3 status line, a "name: value" line is
        /// stored by its lowercased name, and a line with no colon is ignored. In the payload
        /// state, the line is appended to the current part's text.
        /// </summary>
        protected void AnalyseLine(string line)
        {
            if (line == null)
            {
                return;
            }

            if (_state == ProcessingStateType.HeaderParsing)
            {
                if (line == string.Empty)
                {
                    _state = ProcessingStateType.PayLoadParsing;
                    return;
                }

                if (line.IndexOf("+OK") == 0)
                {
                    var parsed = line.Split(' ');
                    // For "+OK 1234 octets", the three pieces give a length of 1234; a status line
                    // of any other shape leaves _length unchanged.
                    if (parsed.Length == 3 && parsed[2] == "octets")
                    {
                        // An octet is a byte, as in the stream-length fallback.
                        long.TryParse(parsed[1], out _length);
                    }
                    return;
                }


                var i = line.IndexOf(':');
                if (i != -1)
                {
                    var id = line.Substring(0, i).ToLower();
                    var content = line.Substring(i + 1).TrimStart();
                    if (id == "from")
                    {
                        TryParseMailAddress(content, out _from);
                    }
                    else if (id == "to")
                    {
                        // If the list helper fails, it writes null into _to, _cc or _bcc.
                        TryParseMailAddressList(content, out _to);
                    }
                    else if (id == "cc")
                    {
                        TryParseMailAddressList(content, out _cc);
                    }
                    else if (id == "bcc")
                    {
                        TryParseMailAddressList(content, out _bcc);
                    }
                    else if (id == "message-id")
                    {
                        _messageId = content;
                    }
                    else if (id == "mime-version")
                    {
                        // double.TryParse follows the current culture's number format, and a
                        // failed parse stores 0.
                        double.TryParse(content, out double mimeVersion);
                        _mimeVersion = mimeVersion;
                    }
                    else if (id == "date")
                    {
                        TryParseDate(content, out _date);
                    }
                    else if (id == "subject")
                    {
                        // TryParseSubject stores the raw value when it cannot decode it.
                        TryParseSubject(content, out _subject);
                    }
                    else if (id == "content-type")
                    {
                        string boundary = null;
                        string name = null;
                        // A later Content-Type header overwrites type, subtype and encoding, but a
                        // boundary, once set, stays.
                        ParseContentType(content, out _contentType, out _contentSubType, out _contentEncoding, out name, out boundary);
                        if (boundary != null)
                        {
                            _hasBoundary = true;
                            _contentBoundaryStart = "--" + boundary;
                            _contentBoundaryEnd = "--" + boundary + "--";
                        }
                    }
                    else if (id == "content-transfer-encoding")
                    {
                        ParseContentTransferEncoding(content, out _contentTransferEncoding);
                    }
                    else if (id == "content-id")
                    {
                        _contentId = content;
                    }
                    else if (id == "reply-to")
                    {
                        TryParseMailAddress(content, out _replyTo);
                    }
                    else if (id == "in-reply-to")
                    {
                        TryParseMailAddress(content, out _inReplyTo);
                    }
                    else if (id == "user-agent")
                    {
                        _userAgent = content;
                    }
                    else if (id == "return-path")
                    {
                        _returnPath = content;
                    }
                    else
                    {
                        // The prefix check is on the lowercased name, so X-Priority is stored
                        // under "x-priority".
                        if (id.IndexOf("x-") == 0)
                        {
                            _xHeaders[id] = content;
                        }
                        else
                        {
                            _moreHeaders[id] = content;
                        }
                    }
                }
            }
            else if (_state == ProcessingStateType.PayLoadParsing)
            {
                // Preamble text before the first boundary of a multipart body is dropped.
                if (_contentType == Net.ContentType.Multipart && !_reachedFirstBoundary)
                {
                    return;
                }
                _tempPayLoadData += line + Environment.NewLine;
            }
        }

        /// <summary>
        /// Returns the message's payloads and all nested ones as a single flat list.
        /// </summary>
        public List<Pop3MailPayLoad> GetAllPayLoads()
        {
            var plds = new List<Pop3MailPayLoad>();
            plds.AddRange(GetAllPayLoads(PayLoads));

            return plds;
        }

        /// <summary>
        /// Walks the tree depth first, so each payload is followed by all of its descendants. A
        /// payload already present in this level's list is not added again, while entries returned
        /// from nested calls are appended without that check.
        /// </summary>
        public List<Pop3MailPayLoad> GetAllPayLoads(List<Pop3MailPayLoad> payloads)
        {
            var plds = new List<Pop3MailPayLoad>();
            foreach (var pld in payloads)
            {
                if (!plds.Contains(pld))
                {
                    plds.Add(pld);
                }
                if (pld.PayLoads.Count != 0)
                {
                    plds.AddRange(GetAllPayLoads(pld.PayLoads));
                }
            }

            return plds;
        }
        #endregion
    }
}
