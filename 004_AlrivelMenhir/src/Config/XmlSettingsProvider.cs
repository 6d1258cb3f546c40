/*
 * Stores .NET application settings as XML, keeping application-scoped values in a file beside the
 * assembly that AssemblyHelper.PeakAssembly names and user-scoped values in the user's application
 * data folder. Each read or write first reloads both in-memory documents from disk where the files
 * exist. It then finds or creates the chain Settings, company, application and optional
 * settings-key elements, with one child element per property. Company, application and file names
 * come from assembly metadata, and each name and folder can be replaced by the static Evaluator
 * hook. A write saves a document only when one of its values actually changed.
 */
#nullable enable

using System;
using System.Xml;
using System.Configuration;
using System.Collections.Specialized;
using System.IO;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Xml;
using Alrivel.Menhir.IO;
using Environment = System.Environment;

namespace Alrivel.Menhir.Config
{
    [Obsolete("Use independent XmlSettingsVendor")]
    public class XmlSettingsProvider : SettingsProvider, IApplicationSettingsProvider
    {

        /// <summary>
        /// Tells the Evaluator which derived name or folder it is being asked to replace.
        /// </summary>
        public enum EvaluationType
        {
            CompanyName,
            ApplicationName,
            SettingsFileName,
            UserScopeFilePath,
            ApplicationScopeFilePath
        }

        /// <summary>
        /// The hook gets the computed value as proposal and returns the value to use instead; being
        /// static, one hook serves every instance, and null leaves computed values unchanged.
        /// </summary>
        public delegate string EvaluatorDelegate(EvaluationType type, string proposal);
        public static EvaluatorDelegate? Evaluator = null;
        /// <summary>
        /// Load replaces these documents whenever the file exists, discarding unsaved in-memory
        /// content; when no file exists, content from earlier calls carries over.
        /// </summary>
        private XmlDocument _appDoc = new XmlDocument();
        private XmlDocument _userDoc = new XmlDocument();


        const string RootTag = "Settings";
        public const string DefaultExtension = ".cfgx";
        private string? _appName;

        /// <summary>
        /// A root element is required because GetCompanyElement dereferences DocumentElement
        /// without a null check.
        /// </summary>
        public XmlSettingsProvider()
        {
            _appDoc.AppendChild(_appDoc.CreateElement(RootTag));
            _userDoc.AppendChild(_userDoc.CreateElement(RootTag));
        }

        public override string Name => "MenhirXmlSettingsProvider";

        public override string Description => "MenhirXmlSettingsProvider";

        public virtual string CompanyName
        {
            get
            {
                // The result becomes an XML element name in GetCompanyElement, so it is passed
                // through StripIllegalTagChars first.
                string result = AssemblyHelper.GetCompany().StripIllegalTagChars().GetValueOrDefault()!;
                if (Evaluator != null)
                {
                    result = Evaluator(EvaluationType.CompanyName, result);
                }
                return result;
            }
        }

        public override string ApplicationName
        {
            get
            {
                // _appName stays null until the setter runs, and the value is re-derived on every
                // read, so an Evaluator change takes effect at once.
                string result = _appName.StripIllegalTagChars().GetValueOrDefault()!;
                if (Evaluator != null)
                {
                    result = Evaluator(EvaluationType.ApplicationName, result);
                }
                return result;
            }
            set
            {
                _appName = value;
            }
        }

        public virtual string SettingsFileName
        {
            get
            {
                // For example, a product name Foo yields Foo.cfgx before the Evaluator sees it.
                string result = AssemblyHelper.GetProduct().StripIllegalTagChars().GetValueOrDefault() + DefaultExtension;
                if (Evaluator != null)
                {
                    result = Evaluator(EvaluationType.SettingsFileName, result);
                }
                return result;
            }
        }

        public string UserScopeFilePath
        {
            get
            {
                // The Evaluator receives only the folder, and SettingsFileName (with its own
                // evaluation) is appended afterwards.
                string result = AssemblyHelper.GetAppDataPath(Environment.SpecialFolder.ApplicationData, false);
                if (Evaluator != null)
                {
                    result = Evaluator(EvaluationType.UserScopeFilePath, result);
                }
                result = Path.Combine(result, SettingsFileName);
                return result;
            }
        }

        public string ApplicationScopeFilePath
        {
            get
            {
                // The application file lives in the directory of the PeakAssembly's location
                // unless the Evaluator redirects it.
                string result = Path.GetDirectoryName(AssemblyHelper.PeakAssembly.Location)!;
                if (Evaluator != null)
                {
                    result = Evaluator(EvaluationType.ApplicationScopeFilePath, result);
                }
                result = Path.Combine(result, SettingsFileName);
                return result;
            }
        }

        public override void
            Initialize(string? name, NameValueCollection? config)
        {
            // The fixed Name is passed on, so the registered provider name ignores the name
            // argument.
            base.Initialize(Name, config);
        }

        /// <summary>
        /// The element indexer returns the first child with that name, and a missing child is
        /// created on demand, so even a read adds elements to the document.
        /// </summary>
        private XmlElement GetCompanyElement(XmlDocument doc)
        {
            if (doc.DocumentElement![CompanyName] == null)
            {
                doc.DocumentElement.AppendChild(doc.CreateElement(CompanyName));
            }
            return doc.DocumentElement[CompanyName]!;
        }

        private XmlElement GetApplicationElement(XmlDocument doc)
        {
            XmlElement company = GetCompanyElement(doc);
            if (company[ApplicationName] == null)
            {
                company.AppendChild(doc.CreateElement(ApplicationName));
            }
            return company[ApplicationName]!;
        }

        /// <summary>
        /// A null or empty SettingsKey puts properties directly under the application element; any
        /// other key adds one more nesting level.
        /// </summary>
        private XmlElement GetRegionElement(XmlDocument doc, SettingsContext context)
        {
            string region = context["SettingsKey"].ToString()!;
            XmlElement application = GetApplicationElement(doc);
            if (string.IsNullOrEmpty(region))
            {
                return application;
            }
            if (application[region] == null)
            {
                application.AppendChild(doc.CreateElement(region));
            }
            return application[region]!;
        }

        public override SettingsPropertyValueCollection
            GetPropertyValues(SettingsContext context,
                              SettingsPropertyCollection collection)
        {
            // The file paths are recomputed on each access, so an Evaluator change between calls
            // switches files.
            if (File.Exists(ApplicationScopeFilePath))
            {
                _appDoc.Load(ApplicationScopeFilePath);
            }
            if (File.Exists(UserScopeFilePath))
            {
                _userDoc.Load(UserScopeFilePath);
            }

            SettingsPropertyValueCollection values = [];
            foreach (SettingsProperty property in collection)
            {
                SettingsPropertyValue value = new(property);
                // Scope is decided per property, so one call can read from both documents.
                XmlDocument doc = IsApplicationScope(property) ? _appDoc : _userDoc;
                XmlElement region = GetRegionElement(doc, context);
                if (region[property.Name] != null)
                {
                    // A value serialized as XML is stored as markup and read back with InnerXml;
                    // any other is stored as escaped text.
                    value.SerializedValue = property.SerializeAs == SettingsSerializeAs.Xml
                        ? region[property.Name]!.InnerXml : region[property.Name]!.InnerText;
                }
                else
                {
                    // The property's declared default is used when no element exists for it.
                    value.SerializedValue = property.DefaultValue;
                }
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context,
                                               SettingsPropertyValueCollection collection)
        {
            if (File.Exists(ApplicationScopeFilePath))
            {
                _appDoc.Load(ApplicationScopeFilePath);
            }
            if (File.Exists(UserScopeFilePath))
            {
                _userDoc.Load(UserScopeFilePath);
            }

            // Dirty flags are tracked per document so that only the file whose values changed gets
            // rewritten.
            bool changedApp = false, changedUser = false;
            foreach (SettingsPropertyValue value in collection)
            {
                bool appScope = IsApplicationScope(value.Property);
                // A null serialized value is stored as an empty string.
                string serializedValue = value.SerializedValue == null ? string.Empty : value.SerializedValue.ToString()!;
                XmlDocument doc = appScope ? _appDoc : _userDoc;
                XmlElement region = GetRegionElement(doc, context);
                if (region[value.Name] == null)
                {
                    // A missing element whose value equals the default is not created, which keeps
                    // defaults out of the file; DefaultValue is compared as an object, so a
                    // non-string default never matches here.
                    if (serializedValue.Equals(value.Property.DefaultValue))
                    {
                        continue;
                    }
                    region.AppendChild(doc.CreateElement(value.Name));
                }
                bool asXml = value.Property.SerializeAs == SettingsSerializeAs.Xml;
                // The current content is read the same way it will be written; an unchanged value
                // leaves the flags false and avoids a save.
                if (!serializedValue.Equals(asXml ? region[value.Name]!.InnerXml : region[value.Name]!.InnerText))
                {
                    if (asXml)
                    {
                        region[value.Name]!.InnerXml = serializedValue;
                    }
                    else
                    {
                        region[value.Name]!.InnerText = serializedValue;
                    }
                    if (appScope)
                    {
                        changedApp = true;
                    }
                    else
                    {
                        changedUser = true;
                    }
                }
            }

            if (changedApp)
            {
                // The directory is created first because the first save may target a folder that
                // does not exist yet.
                IOManager.EnsureDirectoryExists(Path.GetDirectoryName(ApplicationScopeFilePath));
                _appDoc.Save(ApplicationScopeFilePath);
            }
            if (changedUser)
            {
                IOManager.EnsureDirectoryExists(Path.GetDirectoryName(UserScopeFilePath));
                _userDoc.Save(UserScopeFilePath);
            }
        }

        /// <summary>
        /// Only the ApplicationScopedSettingAttribute marks application scope; a property without
        /// it is treated as user-scoped.
        /// </summary>
        private static bool IsApplicationScope(SettingsProperty property)
        {
            foreach (object attribute in property.Attributes.Values)
            {
                if (attribute is ApplicationScopedSettingAttribute)
                {
                    return true;
                }
            }
            return false;
        }

        public SettingsPropertyValue GetPreviousVersion(SettingsContext context,
                                                        SettingsProperty property)
        {
            throw new NotImplementedException();
        }

        public void Reset(SettingsContext context)
        {
            throw new NotImplementedException();
        }

        public void Upgrade(SettingsContext context,
                            SettingsPropertyCollection properties)
        {
            throw new NotImplementedException();
        }

    }

}
