/*
 * Runs an expression of a chosen kind against an input and returns the result as one report
 * string. Process strips whole-line // comments from the expression and then switches on the kind.
 * The XPath, XSL, XSD, RegEx and LINQ branches read their input from parameters["SourceStream"],
 * while WQL builds a WMI connection from other dictionary keys. ParseEnumeratable formats
 * collection-valued WMI properties, and Messages.Manager supplies the localized labels used in the
 * output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using Alrivel.Menhir.Xml;

namespace Alrivel.TransformerPad
{
    public class Processor
    {
        /// <summary>
        /// Picks the branch of Process that handles the expression; LambdaExpression and LinqToXml
        /// share one branch.
        /// </summary>
        public enum ProcessorType
        {
            XPath,
            RegEx,
            XSD,
            XSL,
            WQL,
            LinqToXml,
            LambdaExpression
        }

        /// <summary>
        /// Drops each line whose trimmed text starts with // and re-joins the kept lines with
        /// AppendLine, so a non-empty result always ends in a line break. Only the start of the
        /// line is tested, so a // later on a line is kept. Empty input gives an empty string.
        /// </summary>
        internal string CropComments(string expression)
        {
            var sb = new StringBuilder();
            using (StringReader sr = new StringReader(expression))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (!line.Trim().StartsWith("//"))
                        sb.AppendLine(line);
                }
            }
            return sb.ToString();
        }

        public string Process(ProcessorType type, string expression, Dictionary<string, object> parameters)
        {
            StringBuilder sb = new StringBuilder();

            // Stripping happens before the switch, so comment lines are removed for every kind,
            // including regex patterns and WQL queries.
            expression = CropComments(expression);
            switch (type)
            {
                case ProcessorType.XPath:
                    {
                        Stream source = (Stream)parameters["SourceStream"];

                        XPathDocument doc = new XPathDocument(source);
                        XPathNavigator navigator = doc.CreateNavigator();
                        // Evaluate is used to learn the result type. Node sets come back as an
                        // XPathNodeIterator and are printed as each node's OuterXml, joined with
                        // no separator. Numbers, strings and booleans go to the else branch.
                        object obj = navigator.Evaluate(expression);
                        if (obj is XPathNodeIterator)
                        {
                            // Select runs the expression again to get an iterator that is
                            // positioned before the first node.
                            XPathNodeIterator nodeIterator = navigator.Select(expression);
                            while (nodeIterator.MoveNext())
                            {
                                sb.Append(nodeIterator.Current.OuterXml);
                            }
                        }
                        else
                        {
                            // Example: for count(/r/x) over two x elements, the output is the Type
                            // label, a tab, Double, a line break, then the Value label, a tab and
                            // 2.
                            sb.AppendFormat("{0}:\t{1}", Messages.Manager.GetString("Type"), obj.GetType().Name);
                            sb.AppendLine();
                            sb.AppendFormat("{0}:\t{1}", Messages.Manager.GetString("Value"), obj.ToString());
                        }
                    }
                    break;
                case ProcessorType.XSL:
                    {
                        Stream source = (Stream)parameters["SourceStream"];
                        // The stylesheet text is turned into UTF-8 bytes and read through an
                        // XmlReader, so the transform loads it from memory, while the XML input
                        // comes from SourceStream.
                        byte[] bytes = Encoding.UTF8.GetBytes(expression);
                        MemoryStream ms = new MemoryStream(bytes);
                        ms.Seek(0, SeekOrigin.Begin);

                        using (XmlReader r = XmlReader.Create(ms))
                        {
                            MemoryStream buffer = new MemoryStream();
                            buffer.Seek(0, SeekOrigin.Begin);

                            XPathDocument doc = new XPathDocument(source);
                            XPathNavigator navigator = doc.CreateNavigator();

                            XslCompiledTransform xslt = new XslCompiledTransform();
                            xslt.Load(r);
                            // Created after Load so that it takes the stylesheet's xsl:output
                            // settings, such as method="text".
                            XmlWriter w = XmlWriter.Create(buffer, xslt.OutputSettings);
                            xslt.Transform(navigator, w);

                            // Rewinds to the start so that ReadToEnd begins at the first written
                            // byte rather than at the end of the output.
                            buffer.Seek(0, SeekOrigin.Begin);
                            StreamReader sr = new StreamReader(buffer);
                            sb.Append(sr.ReadToEnd());
                            sr.Close();
                        }
                    }
                    break;
                case ProcessorType.XSD:
                    {
                        Stream xmlStream = (Stream)parameters["SourceStream"];
                        // The schema comes from the expression as UTF-8 bytes, and the XML
                        // instance to validate comes from SourceStream.
                        byte[] bytes = Encoding.UTF8.GetBytes(expression);
                        MemoryStream xsdStream = new MemoryStream(bytes);

                        XsdValidator validater = new XsdValidator(xmlStream, xsdStream);

                        // Success yields only the Valid text. Failure yields the NotValid text, a
                        // blank line and the validator's ErrorText.
                        if (validater.Validate())
                            sb.Append(Messages.Manager.GetString("Valid"));
                        else
                        {
                            sb.AppendLine(Messages.Manager.GetString("NotValid"));
                            sb.AppendLine();
                            sb.AppendLine(validater.ErrorText);
                        }
                    }
                    break;
                case ProcessorType.RegEx:
                    {
                        Stream source = (Stream)parameters["SourceStream"];
                        // Only line breaks and tabs at either end are trimmed, so leading or
                        // trailing spaces stay in the pattern. This also removes the line break
                        // that CropComments adds after the last line.
                        string pattern = expression.Trim('\n', '\t', '\r');
                        string snippet = new StreamReader(source).ReadToEnd();

                        // Each match goes on its own line as the quoted value, its zero-based
                        // index and its length. For the pattern \d+ over "a12b3", this gives '12'
                        // at position 1 with length 2, then '3' at position 4 with length 1. No
                        // match gives an empty result.
                        for (Match match = Regex.Match(snippet, pattern); match != null && match.Success; match = match.NextMatch())
                        {
                            sb.AppendFormat("'{0}'\t\t({1}:{2}\t{3}:{4})\n", match.Value, Messages.Manager.GetString("Position"), match.Index, Messages.Manager.GetString("Length"), match.Length);
                        }
                    }
                    break;
                case ProcessorType.LambdaExpression:
                case ProcessorType.LinqToXml:
                    {
                        Stream source = (Stream)parameters["SourceStream"];
                        XDocument xDoc = XDocument.Load(XmlReader.Create(source));

                        // The document and the expression text go to OnTheFlyCompiler. A null
                        // return is reported with the ResultIsNull text.
                        IEnumerable result = OnTheFlyCompiler.CreateMethodReturningIEnumerable(xDoc, expression);
                        if (result != null)
                        {
                            foreach (var obj in result)
                            {
                                // Items that are enumerable themselves are flattened one level and
                                // their elements are appended with no separator; other items use
                                // ToString. A string item counts as enumerable and is appended one
                                // character at a time, which gives the same text.
                                var listNode = obj as IEnumerable;
                                if (listNode == null)
                                    sb.Append(obj.ToString());
                                else
                                {
                                    foreach (var listObj in listNode)
                                    {
                                        sb.Append(listObj.ToString());
                                    }
                                }
                            }
                        }
                        else
                        {
                            sb.Append(Messages.Manager.GetString("ResultIsNull"));
                        }
                    }
                    break;
                case ProcessorType.WQL:
                    {
                        // These two keys are read without a ContainsKey check, so a WQL call must
                        // supply both; every other connection key is optional.
                        bool isRemoteConnection = (bool)(parameters["IsRemoteConnection"]);
                        bool isArrangeResultLineByLine = (bool)(parameters["ArrangeResultLineByLine"]);

                        string computer = "localhost";
                        string path = string.Empty;
                        string userName = null;
                        string password = null;
                        // -1 means no timeout. Only positive values are applied, and they are read
                        // as seconds: a Timeout of 30 becomes a 30-second TimeSpan, while 0 keeps
                        // the default.
                        int timeout = -1;
                        string authority = null;
                        AuthenticationLevel? authenticationLevel = null;
                        ImpersonationLevel? impersonationLevel = null;

                        if (parameters.ContainsKey("Computer") && !string.IsNullOrEmpty((string)parameters["Computer"]))
                            computer = (string)parameters["Computer"];
                        if (parameters.ContainsKey("Path") && !string.IsNullOrEmpty((string)parameters["Path"]))
                            path = (string)parameters["Path"];
                        if (parameters.ContainsKey("Username"))
                            userName = (string)parameters["Username"];
                        if (parameters.ContainsKey("Password"))
                            password = (string)parameters["Password"];
                        if (parameters.ContainsKey("Timeout"))
                            timeout = int.Parse(parameters["Timeout"].ToString());
                        if (parameters.ContainsKey("Authority"))
                            authority = (string)parameters["Authority"];
                        // Level names are parsed case-insensitively, so "packetprivacy" matches
                        // PacketPrivacy; an unknown name makes Enum.Parse throw.
                        if (parameters.ContainsKey("AuthenticationLevel") && !string.IsNullOrEmpty((string)parameters["AuthenticationLevel"]))
                            authenticationLevel = (AuthenticationLevel)Enum.Parse(typeof(AuthenticationLevel), (string)parameters["AuthenticationLevel"], true);
                        if (parameters.ContainsKey("ImpersonationLevel") && !string.IsNullOrEmpty((string)parameters["ImpersonationLevel"]))
                            impersonationLevel = (ImpersonationLevel)Enum.Parse(typeof(ImpersonationLevel), (string)parameters["ImpersonationLevel"], true);

                        ConnectionOptions connectionOptions = new ConnectionOptions();
                        if (timeout > 0) connectionOptions.Timeout = TimeSpan.FromSeconds(timeout);
                        if (authenticationLevel != null) connectionOptions.Authentication = (AuthenticationLevel)authenticationLevel;
                        if (impersonationLevel != null) connectionOptions.Impersonation = (ImpersonationLevel)impersonationLevel;
                        // Authority, user name and password are applied only for remote
                        // connections, and are ignored for local ones even when supplied.
                        if (isRemoteConnection)
                        {
                            if (!string.IsNullOrEmpty(authority)) connectionOptions.Authority = authority;
                            if (!string.IsNullOrEmpty(userName)) connectionOptions.Username = userName;
                            if (!string.IsNullOrEmpty(password)) connectionOptions.Password = password;
                        }

                        // Builds \\computer\path, for example \\localhost\root\cimv2. With no Path
                        // given, the scope is \\localhost\ followed by nothing.
                        ManagementScope managementScope = new ManagementScope(
                            string.Format("\\\\{0}\\{1}",
                                computer,
                                path),
                            connectionOptions);

                        ObjectQuery query = new ObjectQuery(expression);
                        var managementObjectSearcher = new ManagementObjectSearcher(managementScope, query);
                        var managementObjectCollection = managementObjectSearcher.Get();

                        if (managementObjectCollection.Count > 0)
                        {
                            foreach (ManagementObject item in managementObjectCollection)
                            {
                                foreach (PropertyData property in item.Properties)
                                {
                                    // Each property prints as "Name : value". Null prints as
                                    // <null>, non-string collections such as arrays are joined by
                                    // ParseEnumeratable, and anything else uses ToString.
                                    // Properties are separated by line breaks or tabs according to
                                    // ArrangeResultLineByLine, and each object ends with one more
                                    // line break.
                                    string buffer = String.Empty;
                                    if (property.Value == null)
                                        buffer = "<null>";
                                    else if (!(property.Value is string) && property.Value is IEnumerable)
                                        buffer = ParseEnumeratable((IEnumerable)property.Value);
                                    else
                                        buffer = property.Value.ToString();

                                    sb.AppendFormat("{0} : {1}", property.Name, buffer);

                                    if (isArrangeResultLineByLine)
                                        sb.AppendLine();
                                    else
                                        sb.Append('\t');
                                }
                                sb.AppendLine();
                            }
                        }
                        else
                        {
                            // An empty result prints this fixed English text instead of a
                            // localized message.
                            sb.Append("Returned empty Collection");
                        }
                    }
                    break;
                default:
                    // Any kind without a case above reaches this line and throws, with the kind's
                    // name put into the localized message.
                    throw new NotSupportedException(string.Format(Messages.Manager.GetString("TypeNotSupported"), type.ToString()));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Appends " | " after every item and then cuts the last three characters. For {1, 2, 3}
        /// this gives "1 | 2 | 3". An empty sequence leaves the buffer empty, so the Remove is
        /// skipped.
        /// </summary>
        public string ParseEnumeratable(IEnumerable value)
        {
            StringBuilder buffer = new StringBuilder();

            foreach (var item in value)
            {
                buffer.AppendFormat("{0} | ", item);
            }

            if (buffer.Length > 0) { buffer.Remove(buffer.Length - 3, 3); }

            return buffer.ToString();
        }

        private void XsdValidaitionHandler(object sender, ValidationEventArgs args)
        {
            throw new XmlSchemaException(args.Message, args.Exception);
        }
    }
}
