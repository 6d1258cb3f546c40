/*
 * Represents a product licence read from an XML document, finds licence files on disk and decides
 * whether a loaded licence holds. Load fills the fields and decrypts the Cipher element into
 * _hash, using the N and E numbers stored beside it. IsValid checks count, hardware, product, date
 * and version, then rebuilds a hash from the fields and compares it with that key. A document in
 * redirect mode names another file, which is loaded in its place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Security;

namespace Alrivel.Menhir.Base
{
	public class AlrivelLicense : System.ComponentModel.License, IDisposable
	{
		public const string LicenseExtension = ".license";
		public const string LicenseDialogFilter = "License Files (*.license)|*.license";
		protected const string DefaultName = "Default";
        protected const string LicenseExtensionOld = ".licence";

        /// <summary>
        /// Field order of the signed string: number, company, product, edition, lifecycle, from and
        /// until date to the minute, from and until version, count, hardware value, then the
        /// feature, remarks and tag digests. Changing the order or the date pattern makes the key
        /// of every existing licence stop matching.
        /// </summary>
        protected const string LicenseHashFormat = "LICENSE-HASH-SALT {0}-{1}-{2}-{3}-{4}-{5:dd.MM.yyyy HH:mm}-{6:dd.MM.yyyy HH:mm}-{7}-{8}-{9}-{10}-{11}-{12}-{13}";

        public const string UpdateFeatureName = "alrivel.update";

		public AlrivelLicense()
		{
		}

		/// <summary>
		/// Loads the licence found for the type's assembly folder (see CreateLicenseFileName);
		/// without a licence file it stays empty and is not valid.
		/// </summary>
		public AlrivelLicense(Type type)
		{
			// The assembly's folder is searched first, ahead of the common and executing folders.
			string filename = CreateLicenseFileName(Path.GetDirectoryName(type.Assembly.Location));
			if( File.Exists(filename) )
			{
				Load(File.ReadAllText(filename));
			}
		}

		~AlrivelLicense()
		{
			Dispose(false);
		}
		/// <summary>
		/// Load sets this from the root's Mode attribute, or to Content when that attribute is
		/// absent. After a redirect it holds the target file's mode, and ToString uses it to choose
		/// what to print.
		/// </summary>
		protected FileMode Mode { get; set; }		
		public Int64 Number { get; set; }
		public string Company { get; set; }
		public string Product { get; set; }		
		public Editions Edition { get; set; }
		public LifeCycles LifeCycle { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? UntilDate { get; set; }
		public Version FromVersion { get; set; }
		public Version UntilVersion { get; set; }
        public HardwareType Hardware { get; set; }
		public string HardwareValue { get; set; }	
        public int Count { get; set; }
		public List<string> Features { get; set; }		
		public string Remarks {	get; set; }
		public byte[] Tag { get; set; }
        public string RedirectFile { get; set; }

        /// <summary>
        /// Holds the key that Load decrypted from the Cipher element. It is null until a Content
        /// document has been loaded.
        /// </summary>
        public override string LicenseKey
        {
            get { return _hash; }
        }

		/// <summary>
		/// Features are joined with '|' in list order before hashing, so order matters: ["a","b"]
		/// hashes "a|b", not "b|a". An empty or null list gives null, which string.Format turns
		/// into an empty segment of the signed string.
		/// </summary>
		protected string FeatureHash 
        {
			get
            {
                if( Features != null && Features.Count != 0 )
					return _entryHasher.Calculate(string.Join("|", (string[])Features.ToArray()));
				else
					return null;
			}
		}

		protected string TagB64 
        {
			get
				{
				if( Tag!=null && Tag.Length!=0 )
					return Convert.ToBase64String(Tag);
				else
					return null;
			}
			// Convert.FromBase64String throws FormatException for text that is not base64, so a
			// bad Tag element aborts Load.
			set { Tag=Convert.FromBase64String(value); }
		}

		/// <summary>
		/// Like RemarksHash, this is null when its source is empty, which again leaves an empty
		/// segment in the signed string.
		/// </summary>
		protected string TagHash
		{
			get 
            {
				if( !string.IsNullOrEmpty(TagB64) )
					return _entryHasher.Calculate(TagB64);
				else
					return null;
			}
		}

		protected string RemarksHash
		{
			get	
            {
				if( !string.IsNullOrEmpty(Remarks) )
					return _entryHasher.Calculate(Remarks);
				else
					return null;
			}
		}

		static readonly System.Text.Encoding LicenseEncoding = IOManager.Latin1Encoding;

		/// <summary>
		/// _entryHasher belongs to each instance and is released by Dispose. _keyHasher is static
		/// and is shared by every instance through CreateHash.
		/// </summary>
		private Security.HashAlgorithmEngine _entryHasher = new Security.HashAlgorithmEngine(Security.HashAlgorithmEngine.HashType.MD5) { Encoding=LicenseEncoding };
		static Security.HashAlgorithmEngine _keyHasher = new Security.HashAlgorithmEngine(Security.HashAlgorithmEngine.HashType.SHA512) { Encoding=LicenseEncoding };

	    protected string _hash;
		
		
		#region IDispose Member
		private bool _disposed;

		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The hasher is released only when called from Dispose, not from the finalizer. After that
		/// the three digest properties use a null _entryHasher, so call IsValid before disposing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					if (_entryHasher!=null)
					{
						_entryHasher.Dispose();
						_entryHasher = null;
					}
				}

				// Shared cleanup logic.
				_disposed = true;
			}
		}
		#endregion

		/// <summary>
		/// Throws FileNotFoundException when the file is missing. Parse and decryption errors from
		/// Load propagate to the caller.
		/// </summary>
		public static AlrivelLicense LoadFile(string filename)
		{
			AlrivelLicense license = new AlrivelLicense();

			if( !File.Exists(filename) )
			{
				throw new FileNotFoundException( "The license file " + filename + " could not be found.", filename);
			}

            string content = File.ReadAllText(filename);
            license.Load(content);
			
			return license;
		}

		public static AlrivelLicense LoadContent(string content)
		{
			AlrivelLicense license = new AlrivelLicense();

            license.Load(content);

			return license;
		}

        /// <summary>
        /// When nothing is found, the returned name is the Default.license fallback, so Find throws
        /// FileNotFoundException unless that file exists.
        /// </summary>
        public static AlrivelLicense Find(params string[] licensePathes)
        {
            return LoadFile(CreateLicenseFileName(licensePathes));
        }

        public enum CreateFallbackPath
        {
            Default,
            FirstListed,
            LastListed,
        }

        public static string CreateLicenceFileName(params string[] licensePathes)
        {
            // The programs copy an upgraded licence to this name: the common folder is made first.
            AssemblyHelper.GetCommonAppPath(true);
            return CreateLicenseFileName(licensePathes);
        }

        public static string CreateLicenseFileName(params string[] licensePathes)
        {
            return CreateLicenseFileName(CreateFallbackPath.Default, licensePathes);
        }

        /// <summary>
        /// Folders are searched in this order: the given ones, the common application folder, then
        /// the folder of AssemblyHelper.PeakAssembly, each added once. In an existing folder with
        /// *.license or *.licence files, the only file is taken, or the most recently written one
        /// when there are several. The search stops if that file can be read; otherwise a later
        /// folder's pick replaces it, and if none does, it is still returned.
        /// </summary>
        public static string CreateLicenseFileName(CreateFallbackPath fallbackPath, params string[] licensePathes )
        {
			string licenseFile = null;

			
			List<string> searchLocations = new List<string>(licensePathes);
			string common = AssemblyHelper.GetCommonAppPath(false);
			if( !searchLocations.Contains(common) )
				searchLocations.Add(common);

			string execution = Path.GetDirectoryName(AssemblyHelper.PeakAssembly.Location);
			if( !searchLocations.Contains(execution) )
				searchLocations.Add(execution);


			foreach(string licenseDir in searchLocations) 
            {

				if( Directory.Exists(licenseDir) )
					{
					List<string> dirLicenses = new List<string>();
					dirLicenses.AddRange( Directory.GetFiles(licenseDir,"*"+LicenseExtension) );
					dirLicenses.AddRange( Directory.GetFiles(licenseDir,"*"+LicenseExtensionOld) );

					if( dirLicenses.Count != 0 )
						{
						if( dirLicenses.Count==1 )
							{
							licenseFile=dirLicenses[0];
							}
						else 
							if( dirLicenses.Count>1 )
							{
							// The sort is ascending by LastWriteTime, so the last element is the
							// newest: a.license written before b.licence gives b.licence.
							dirLicenses.Sort( new Comparison<string>( (x,y) => new FileInfo(x).LastWriteTime.CompareTo(new FileInfo(y).LastWriteTime) )); 
							licenseFile = dirLicenses[dirLicenses.Count-1];
							}

						if( File.Exists(licenseFile) 
							&& new Alrivel.Menhir.IO.PermissionManager(licenseFile).HasRights(System.Security.AccessControl.FileSystemRights.Read) ) 
							{
							break;
							}
						}
					}
            }


			// No folder held a licence, so a Default.license name is built: in the common folder
			// by default, or in the first or last search location for FirstListed and LastListed.
			// With folder A passed, FirstListed gives A's Default.license.
			if( licenseFile==null ) 
				{
				licenseFile = IOManager.PathCombine(common,DefaultName + LicenseExtension);

                if (fallbackPath != CreateFallbackPath.Default && searchLocations.Count != 0)
                {
                    if (fallbackPath == CreateFallbackPath.FirstListed)
                    {
                        licenseFile = IOManager.PathCombine(searchLocations[0], DefaultName + LicenseExtension);
                    }

                    if (fallbackPath == CreateFallbackPath.LastListed)
                    {
                        licenseFile = IOManager.PathCombine(searchLocations[searchLocations.Count - 1], DefaultName + LicenseExtension);
                    }
                }
			}

			return licenseFile;
		}

		private bool IsDateTimeConstraintValid(DateTime referenceDate)
        {
			// A missing bound is open, and both bounds are inclusive against the full DateTime.
			// Because IsValid passes DateTime.Today (midnight), an UntilDate of 18:00 still passes
			// on that day.
			return 	   (FromDate==null  || FromDate<=referenceDate)
					&& (UntilDate==null || UntilDate>=referenceDate); 
		}

		private bool IsVersionConstraintValid(Version version)
		{
			return    (FromVersion==null  || FromVersion<version)
					&&(UntilVersion==null || UntilVersion>version); 
		}

		private bool IsHardwareConstraintValid()
		{
			if( Hardware==HardwareType.None )
				return true;


			if( Hardware==HardwareType.MacAddress )
			{
				foreach (string macAddress in Alrivel.Menhir.Env.Computer.Hardware.MacAddresses)
					if (macAddress.Trim().ToLower() == HardwareValue.Trim().ToLower())
						{
						return true;
						}
			}
			else if( Hardware==HardwareType.VolumeSerial )
				{
				UInt32 serial = 0;
				// HardwareValue must be a decimal UInt32 matching either the executing or the
				// system volume serial. A value that does not parse fails the check.
				if( UInt32.TryParse(HardwareValue,out serial) )
					{
					if (serial==Alrivel.Menhir.Env.ComputerOsInfo.Hardware.ExecutingVolumeSerial 
						|| serial==Alrivel.Menhir.Env.ComputerOsInfo.Hardware.SystemVolumeSerial )
						{
						return true;
						}
					}
				}
			
			return false;
		}

        /// <summary>
        /// Only the date range is checked, at today plus days. With days 30 and UntilDate ten days
        /// ahead this returns false.
        /// </summary>
        public bool IsFutureValid(UInt16 days)
        {
			DateTime refDate = DateTime.Today.AddDays(days);

			return IsDateTimeConstraintValid(refDate);
		}

        public bool IsValid()
        {
			return IsValid(true,true,true);
		}

		/// <summary>
		/// Each false flag leaves its reference null, which the three-argument overload treats as
		/// skipping that check.
		/// </summary>
		public bool IsValid(bool checkProduct, bool checkDate, bool checkVersion)
		{
			string refProduct = null;
			DateTime? refDate = null;
			Version refVersion = null;

			if( checkProduct )
				{
				refProduct = AssemblyHelper.GetAlrivelProductName();
				}

			if( checkDate )
				{
				refDate = DateTime.Today;
				}

			if( checkVersion )
				{
				refVersion = AssemblyHelper.PeakAssembly.GetName().Version;
				}

			return IsValid( refProduct, refDate, refVersion); 
		}
				
		/// <summary>
		/// The hash comparison runs last and fails if any field that feeds CreateHash differs from
		/// what the key was made from. Count 0, the value of a licence never loaded, always fails.
		/// An empty productName skips the product check.
		/// </summary>
		public bool IsValid(string productName, DateTime? refDate, Version refVersion)
		{
			if( Count <= 0 )
				return false;
			
			if( !IsHardwareConstraintValid() )
				return false;

			if( !string.IsNullOrEmpty(productName) && Product!=productName )
				return false;

			if( refDate.HasValue && !IsDateTimeConstraintValid(refDate.Value ) )
				return false;

			if( refVersion!=null && !IsVersionConstraintValid(refVersion ) )
				return false;

			string hash = CreateHash(this);

			return LicenseKey == hash;
		}

		public bool HasFeature(string feature)
		{
			if( Features==null )
				return false;

			return Features.Contains(feature);
		}

		public override string ToString()
		{
			return ToString("| ");
		}

		/// <summary>
		/// Content licences list the signed fields separated by delimiter, with optional ones only
		/// when set; Remarks and Tag are not printed. Redirect mode shows the target path, and
		/// anything else falls back to the base ToString.
		/// </summary>
		public string ToString(string delimiter)
		{
			if( Mode==FileMode.Content )
			{
				StringBuilder strb = new StringBuilder();
				strb.AppendFormat("Number: {0}",Number); strb.AppendFormat(delimiter); 
				strb.AppendFormat("Company: {0}", Company); strb.AppendFormat(delimiter); 
				strb.AppendFormat("Product: {0}",Product); strb.AppendFormat(delimiter); 
				strb.AppendFormat("Count: {0}",Count); strb.AppendFormat(delimiter); 

				if ( Edition != Editions.None ) 
				{
					strb.AppendFormat("Edition: {0}", Edition); strb.AppendFormat(delimiter); 
				}

				if ( LifeCycle != LifeCycles.None ) 
				{
					strb.AppendFormat("LifeCycle: {0}", LifeCycle); strb.AppendFormat(delimiter); 
				}

				if( FromDate.HasValue )
				{
					// The "g" format is the current culture's short date and time, the same
					// pattern Load parses.
					strb.AppendFormat("FromDate: {0}",FromDate.Value.ToString("g")); strb.AppendFormat(delimiter); 
				}

				if( UntilDate.HasValue )
				{
					strb.AppendFormat("UntilDate: {0}",UntilDate.Value.ToString("g")); strb.AppendFormat(delimiter); 
				}

				if( FromVersion!=null )
				{
					strb.AppendFormat("FromVersion: {0}",FromVersion); strb.AppendFormat(delimiter); 
				}
				
				if( UntilVersion!=null )
				{
					strb.AppendFormat("UntilVersion: {0}",UntilVersion); strb.AppendFormat(delimiter); 
				}

				if( Hardware!=HardwareType.None )
				{
					strb.AppendFormat("Hardware: {0} -> {1}",Hardware,HardwareValue);
				}

				if( Features!=null && Features.Count!=0 )
				{
					strb.AppendFormat("Features: {0}", string.Join(" | ", (string[])Features.ToArray()) );
				}

				return strb.ToString();
			}
			else if( Mode==FileMode.Redirect )
			{
				return string.Format("RedirectFile: {0}",RedirectFile);
			}
			else
			{
				return base.ToString();
			}
		}

		protected static string CreateHash(AlrivelLicense item)
		{			
			// A missing date becomes DateTime.MinValue, and a null version or hardware value
			// becomes an empty segment. Seconds are not part of the format, so they never affect
			// the key.
			DateTime from = item.FromDate==null ? DateTime.MinValue : item.FromDate.Value;
			DateTime until = item.UntilDate==null ? DateTime.MinValue : item.UntilDate.Value;
			
			var str = string.Format(LicenseHashFormat,item.Number,item.Company,item.Product,item.Edition,item.LifeCycle,
				from,until,item.FromVersion,item.UntilVersion,item.Count,item.HardwareValue,item.FeatureHash,item.RemarksHash,item.TagHash);
			
			
			return _keyHasher.Calculate(str);
		}

		/// <summary>
		/// Only a root element named Alrivel whose Item attribute is license or licence, in any
		/// case and with surrounding spaces ignored, is accepted; any other structure throws. DTDs
		/// are prohibited and no resolver is used.
		/// </summary>
		protected void Load(string content)
		{
            XmlNamespaceManager namespaceMgr = new XmlNamespaceManager(new NameTable());
            XmlParserContext context = new XmlParserContext(null, namespaceMgr, null, XmlSpace.None);

			using(XmlReader reader = new XmlTextReader(content, XmlNodeType.Element, context) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
            {
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
                doc.Load(reader);
				
				XmlElement root = doc.DocumentElement;
			
                if (root.Name == "Alrivel" && root.Attributes["Item"] != null)
                {
                    if (root.Attributes["Item"].Value.Trim().ToLower()=="licence" || root.Attributes["Item"].Value.Trim().ToLower()=="license")
                    {
						Mode = FileMode.Content;
						if (root.Attributes["Mode"]!=null)
						{
							// The Mode value is matched case-insensitively, and an unknown name
							// makes Enum.Parse throw. A number outside the enum, or None, reaches
							// the "not handled" exception below.
							Mode = (FileMode)Enum.Parse(typeof(FileMode),root.Attributes["Mode"].Value,true);
						}

						if( Mode == FileMode.Redirect )
						{
							// The nested Load overwrites Product, Mode and the licence fields with
							// the target file's values, while RedirectFile keeps this document's
							// path. A relative path is resolved against the current directory.
							Product = DefaultName;

							RedirectFile = root.SelectSingleNode("./File").InnerText;
							
							if( !File.Exists( RedirectFile ) ) 
							{
								throw new Exception(string.Format("License file {0} does not exist.",RedirectFile));
							}

							string currContent = File.ReadAllText( RedirectFile );
							Load( currContent );
						}
						else if( Mode == FileMode.Content )
						{
						    // Number, Company, Product, Edition, LifeCycle, Count, Features and
						    // the Cipher elements are required. A missing one leaves
						    // SelectSingleNode returning null, so the access throws, and malformed
						    // numbers throw FormatException.
						    Number = Int64.Parse(root.SelectSingleNode("./Number").InnerText);
							Company = root.SelectSingleNode("./Company").InnerText;
							Product = root.SelectSingleNode("./Product").InnerText;
							Edition = (Editions)Enum.Parse(typeof(Editions), root.SelectSingleNode("./Edition").InnerText, true);
							LifeCycle = (LifeCycles)Enum.Parse(typeof(LifeCycles), root.SelectSingleNode("./LifeCycle").InnerText,true);

							Count = int.Parse(root.SelectSingleNode("./Count").InnerText);

							XmlNode node;
							
							node = root.SelectSingleNode("./FromDate");
							if (node != null)
							{
								// The text must be in the current culture's short date and time
								// pattern.
								FromDate = DateTime.ParseExact(node.InnerText, "g", null);
							}
														
							node = root.SelectSingleNode("./UntilDate");
							if (node != null)
							{
								UntilDate = DateTime.ParseExact(node.InnerText, "g", null);
							}
							
							node = root.SelectSingleNode("./FromVersion");
							if (node != null)
							{
								FromVersion = new Version(node.InnerText);
							}
							
							node = root.SelectSingleNode("./UntilVersion");
							if (node != null)
							{
								UntilVersion = new Version(node.InnerText);
							}
							
							node = root.SelectSingleNode("./Hardware");
							if (node != null)
							{
								Hardware = (HardwareType)Enum.Parse(typeof(HardwareType),node.Attributes["Type"].Value,true);
								HardwareValue = node.InnerText;
							}
							
							node = root.SelectSingleNode("./Remarks");
							if (node != null)
							{
								Remarks = node.InnerText;
							}
							
							node = root.SelectSingleNode("./Tag");
							if (node != null)
							{
								TagB64 = node.InnerText;
							}

							// Each child node's text becomes one feature, in document order, which
							// FeatureHash depends on.
							Features = new List<string>();
							XmlNode featNode = root.SelectSingleNode("./Features");
							foreach(XmlNode featXml in featNode.ChildNodes)
								{
								Features.Add(featXml.InnerText);
								}

							Int512 secureN = new Int512(root.SelectSingleNode("./Cipher/N").InnerText,10);
							Int512 secureE = new Int512(root.SelectSingleNode("./Cipher/E").InnerText,10);
							
							var cryptoInf = LicenseCrypter.Create( secureN, secureE );

							string cipheredKey = root.SelectSingleNode("./Cipher/Key").InnerText;
							string cipheredHash = root.SelectSingleNode("./Cipher/Data").InnerText;
							
							// _hash is cleared first, so a decryption that throws cannot leave the
							// key of an earlier load in place.
							_hash = null;
							LicenseCrypter.DecryptAsymetricData(cryptoInf, cipheredHash, cipheredKey, out _hash );
						}
						else
						{
							throw new Exception(string.Format("License Mode {0} is not handled.",Mode));
						}

                        return;
                    }
                }

                throw new Exception("The structure of the given xml is not valid.");
			}
		}

		/// <summary>
		/// These are flag values, so Basic|Standard is 3. Enum.Parse in Load also accepts names
		/// such as "Basic, Standard".
		/// </summary>
		[Flags]
		public enum Editions
		{
			None = 0,
			Basic = 1,
			Standard = 2,
			Professional = 4,
		}

		protected enum FileMode
		{
			None = 0,
			Content = 1,
			Redirect = 2,
		}

		public enum HardwareType
		{
			None = 0,
			MacAddress = 1,
			VolumeSerial = 2,
		}

		[Flags]
		public enum LifeCycles
		{
			None = 0,
			Alpha = 1,
			Beta = 2,
			ReleaseCandidate = 4,
			Release = 8,
			/// <summary>
			/// Development equals Alpha|Beta|ReleaseCandidate (1+2+4), so that combination prints
			/// as Development.
			/// </summary>
			Development = 7,
		}
	}
}
