/*
 * Parses the text of one MIME part into its content headers and its body text, and, for a
 * multipart part with a boundary, into nested Pop3MailPayLoad parts. Both constructors run
 * ParseData once. The one taking only text starts in the header state and reads the part's own
 * headers; the one given content settings treats the whole text as body. ParseData holds each line
 * back one read to join header continuations and cut the body at boundary lines, and AnalyseLine
 * stores headers or appends body lines. GetText and GetData then decode the collected body
 * according to the transfer encoding and charset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alrivel.Menhir.Media;

namespace Alrivel.Menhir.Net
{
    public class Pop3MailPayLoad
    {
        /// <summary>
        /// For text that begins with the part's own header block.
        /// </summary>
        public Pop3MailPayLoad(string data)
        {
            _sourceData = data;
            _state = ProcessingStateType.HeaderParsing;
            ParseData();
        }

        /// <summary>
        /// For text that is all body; the content settings come from the caller.
        /// </summary>
        public Pop3MailPayLoad(string data, ContentType contentType, ContentSubType contentSubType, Encoding contentEncoding, ContentTransferEncoding contentTransferEncoding)
        {
            _sourceData = data;
            _contentType = contentType;
            _contentSubType = contentSubType;
            _contentEncoding = contentEncoding;
            _contentTransferEncoding = contentTransferEncoding;

            _state = ProcessingStateType.PayLoadParsing;
            ParseData();
        }

        #region Data
        private bool _hasBoundary;
        private string _contentBoundaryStart;
        private string _contentBoundaryEnd;

        /// <summary>
        /// The text as passed in, kept unchanged.
        /// </summary>
        private string _sourceData;

        private ContentType _contentType;
        private ContentSubType _contentSubType;
        private Encoding _contentEncoding;
        private ContentTransferEncoding _contentTransferEncoding;

        private string _contentId;
        private string _contentName;

        private Dictionary<string, string> _moreHeaders = new Dictionary<string, string>();

        private List<Pop3MailPayLoad> _payLoads = new List<Pop3MailPayLoad>();
        /// <summary>
        /// Every body line, each ending in a newline, including lines that belong to nested parts;
        /// boundary lines are left out.
        /// </summary>
        private StringBuilder _rawData = new StringBuilder();
        /// <summary>
        /// Body text since the last boundary, which each boundary line turns into a nested payload.
        /// </summary>
        private StringBuilder _tempPayLoadData = new StringBuilder();

        private ProcessingStateType _state;
        #endregion

        #region Accessor
        public string SourceData => _sourceData;

        public List<Pop3MailPayLoad> PayLoads => _payLoads;

        public ContentType ContentType => _contentType;

        public ContentSubType ContentSubType => _contentSubType;

        public Encoding ContentEncoding => _contentEncoding;

        public ContentTransferEncoding ContentTransferEncoding => _contentTransferEncoding;

        public Dictionary<string, string> MoreHeaders => _moreHeaders;

        public string ContentId => _contentId;

        public string ContentName => _contentName;

        public string RawData => _rawData.ToString();

        public bool HasData => _rawData != null && _rawData.Length > 0;
        #endregion

        #region Functions
        /// <summary>
        /// Decodes the body as text: quoted-printable through QuotedPrintableConverter, Base64
        /// through the charset, and 7bit or 8bit as stored. Binary, Other, Base64 without a
        /// charset, and an empty body all give null.
        /// </summary>
        public string GetText()
        {
            if (_rawData != null && _rawData.Length != 0 && _contentTransferEncoding != ContentTransferEncoding.Other)
            {
                if (_contentTransferEncoding == ContentTransferEncoding.QuotedPrintable)
                {
                    return QuotedPrintableConverter.Decode(_rawData.ToString(), _contentEncoding);
                }
                if (_contentTransferEncoding == ContentTransferEncoding.Base64)
                {
                    // Convert.FromBase64String skips the line breaks that AppendLine added.
                    var buffer = Convert.FromBase64String(_rawData.ToString());
                    if (_contentEncoding != null)
                    {
                        return _contentEncoding.GetString(buffer);
                    }
                }
                else if (_contentTransferEncoding == ContentTransferEncoding.SevenBit || _contentTransferEncoding == ContentTransferEncoding.EightBit)
                {
                    return _rawData.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Base64 bodies are decoded to bytes. For any other transfer encoding, the stored text is
        /// encoded with the charset, or with UTF-8 when there is none. An empty body gives null.
        /// </summary>
        public byte[] GetData()
        {
            if (_rawData != null && _rawData.Length != 0)
            {
                if (_contentTransferEncoding == ContentTransferEncoding.Base64)
                {
                    return Convert.FromBase64String(_rawData.ToString());
                }
                else
                {
                    return (_contentEncoding ?? Encoding.UTF8).GetBytes(_rawData.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Continuation lines are joined only in the header state. Boundary lines only count once
        /// the body has been reached in a Multipart part.
        /// </summary>
        protected void ParseData()
        {
            using (var stringReader = new StringReader(_sourceData))
            {
                _tempPayLoadData = new StringBuilder();
                string tempData = null;
                string data = null;
                while ((data = stringReader.ReadLine()) != null)
                {
                    if (tempData == null)
                    {
                        tempData = data;
                        continue;
                    }

                    if (_state == ProcessingStateType.HeaderParsing
                        && tempData != string.Empty
                        && !string.IsNullOrEmpty(data)
                        && (data[0] == ' ' || data[0] == '\t'))
                    {
                        tempData += data;
                        continue;
                    }

                    // Every boundary line, the first one included, turns the text gathered since
                    // the previous boundary, or since the headers, into a nested payload.
                    var isBoundary = _state == ProcessingStateType.PayLoadParsing && _contentType == Net.ContentType.Multipart && (tempData == _contentBoundaryStart || tempData == _contentBoundaryEnd);
                    var isBoundaryEnd = _state == ProcessingStateType.PayLoadParsing && _contentType == Net.ContentType.Multipart && tempData == _contentBoundaryEnd;
                    if (isBoundary)
                    {
                        if (_hasBoundary)
                        {
                            _payLoads.Add(new Pop3MailPayLoad(_tempPayLoadData.ToString()));
                        }
                        else
                        {
                            _payLoads.Add(new Pop3MailPayLoad(_tempPayLoadData.ToString(), _contentType, _contentSubType, _contentEncoding, _contentTransferEncoding));
                        }
                        _tempPayLoadData = new StringBuilder();

                        // The closing boundary ends parsing; lines after it are not read.
                        if (isBoundaryEnd)
                        {
                            tempData = null;
                            data = null;
                            break;
                        }
                    }
                    else
                    {
                        AnalyseLine(tempData);
                    }

                    tempData = data;
                }

                // Analyses the last pending line unless it is a boundary.
                if (!(_state == ProcessingStateType.PayLoadParsing
                    && _contentType == Net.ContentType.Multipart
                    && (tempData == _contentBoundaryStart || tempData == _contentBoundaryEnd)))
                {
                    AnalyseLine(tempData);
                    tempData = null;
                }

                _state = ProcessingStateType.Finished;
            }
        }

        /// <summary>
        /// In the header state, a blank line ends the headers. A line with no colon also ends them
        /// and becomes the first body line, so text with no header block is still kept as body.
        /// Headers other than Content-Type, Content-Transfer-Encoding and Content-ID go into
        /// _moreHeaders under their lowercased name.
        /// </summary>
        private void AnalyseLine(string line)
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

                var i = line.IndexOf(':');
                if (i == -1)
                {
                    _state = ProcessingStateType.PayLoadParsing;
                    _tempPayLoadData.AppendLine(line);
                    _rawData.AppendLine(line);
                }
                else
                {
                    var id = line.Substring(0, i).ToLower();
                    var content = line.Substring(i + 1).TrimStart();
                    if (id == "content-type")
                    {
                        string boundary = null;
                        // The charset fills _contentEncoding, which GetText and GetData rely on,
                        // and the name parameter fills _contentName.
                        Pop3MailMessage.ParseContentType(content, out _contentType, out _contentSubType, out _contentEncoding, out _contentName, out boundary);
                        if (boundary != null)
                        {
                            _hasBoundary = true;
                            _contentBoundaryStart = "--" + boundary;
                            _contentBoundaryEnd = "--" + boundary + "--";
                        }
                    }
                    else if (id == "content-transfer-encoding")
                    {
                        Pop3MailMessage.ParseContentTransferEncoding(content, out _contentTransferEncoding);
                    }
                    else if (id == "content-id")
                    {
                        _contentId = content;
                    }
                    else
                    {
                        _moreHeaders[id] = content;
                    }
                }
            }
            else
            {
                // Body lines go to both buffers: _rawData for the whole body and _tempPayLoadData
                // for the current nested part.
                _tempPayLoadData.AppendLine(line);
                _rawData.AppendLine(line);
            }
        }
        #endregion
    }
}
