/*
 * Holds one directory entry for a company or person: name parts, a postal address, and lists of
 * phones, e-mails and websites. Display strings such as Name, FullName, Location and Summary are
 * rebuilt from those fields on every read. Entries are filled field by field through the Add
 * methods, which drop empty values, or from a parsed VCard by CreateByVcard, which writes to the
 * lists directly. AutoSetType picks Type from whichever name fields are set, and Type then steers
 * Name, FullName and Summary. Normalize rewrites stored phone numbers and websites in place into
 * one layout.
 */
namespace Alrivel.Menhir.Net
{
	using Alrivel.Menhir.IO;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Text;

	[DebuggerDisplay("{Name} | {Location}")]
	public class DirectoryAddress
	{
		/// <summary>
		/// The declared order matters, because TypeOrderedPhones sorts by it: MainLine numbers come
		/// first and Fax numbers last in AnyNumber and Summary.
		/// </summary>
		public enum PhoneType 
		{ 
			MainLine, 
			Line, 
			Mobile, 
			Fax 
		}

		/// <summary>
		/// A new instance starts as Unknown, the enum's zero value, until Type is set or
		/// AutoSetType finds a name.
		/// </summary>
		public enum AddressType 
		{ 
			Unknown, 
			Company, 
			Person 
		}

		private const string HttpDetectionWord = "http://";
		private const string MailDetectionWord = "@";
		private const string WwwDetectionWord = "www.";

		public string Id { get; set; }
		public string Provider { get; set; }
		public AddressType Type { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public string Company { get; set; }
		public string Street { get; set; }
		public string Zip { get; set; }
		public string City { get; set; }
		public string Country { get; set; }
		/// <summary>
		/// Phones and Emails can be changed but not replaced. AddPhone and AddEmail skip null or
		/// empty values, but items added to the lists directly are kept as given.
		/// </summary>
		public List<PhoneItem> Phones { get; private set; } = new List<PhoneItem>();
		public List<string> Emails { get; private set; } = new List<string>();
		public List<string> Websites { get; set; } = new List<string>();
		public string AdditionalDescription { get; set; }
		public Dictionary<string, object> AdditionalInfo { get; set; }

		public DirectoryAddress()
		{
			AdditionalInfo = new Dictionary<string, object>();
		}

		/// <summary>
		/// Any Country of one to three characters counts as a code, e.g. "ch" or "CHE". A longer
		/// value counts as a country name, and null or empty counts as neither.
		/// </summary>
		public bool IsCountryCode
		{
			get { return Country != null && Country.Length > 0 && Country.Length <= 3; }
		}

		public string CountryCode
		{
			get { return IsCountryCode ? Country.ToUpper() : string.Empty; }
		}

		/// <summary>
		/// The Company name is used only when Type is Company and Company is non-empty. Otherwise
		/// Lastname is used, and a null Lastname gives an empty string.
		/// </summary>
		public string Name
		{
			get
			{
				StringBuilder name = new StringBuilder();
				if (Type == AddressType.Company && !string.IsNullOrEmpty(Company))
				{
					name.Append(Company);
				}
				else
				{
					name.Append(Lastname);
				}
				return name.ToString();
			}
		}
		public string FullName
		{
			get
			{
				StringBuilder fullName = new StringBuilder();
				if (Type == AddressType.Person)
				{
					fullName.AppendFormat("{0} {1}", Lastname, Firstname);
				}
				else if (Type == AddressType.Company)
				{
					fullName.Append(Company);
				}
				else
				{
					// Unknown joins the non-empty parts. For example, Lastname "A", Firstname null
					// and Company "B" format to "A##B", which splits into "A" and "B" and gives "A
					// B".
					fullName.Append(string.Join(" ", string.Format("{0}#{1}#{2}", Lastname, Firstname, Company).Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries)));
				}
				return fullName.ToString();
			}
		}
		/// <summary>
		/// Country "ch", Zip "1234" and City "Town" give "CH - 1234 Town". A Country longer than
		/// three characters is appended instead, e.g. "1234 Town (Country)".
		/// </summary>
		public string Location
		{
			get
			{
				StringBuilder location = new StringBuilder();

				if (IsCountryCode)
				{
					location.Append(CountryCode + " - ");
				}

				if (!string.IsNullOrEmpty(Zip))
				{
					location.Append(Zip + " ");
				}

				location.Append(City);

				if (!string.IsNullOrEmpty(Country) && !IsCountryCode)
				{
					location.Append(" (" + Country + ")");
				}

				return location.ToString();
			}
		}

		/// <summary>
		/// OrderBy is stable, so numbers of the same type keep the order in which they were added.
		/// </summary>
		private IEnumerable<PhoneItem> TypeOrderedPhones
		{
			get
			{
				return Phones.OrderBy(x => x.Type);
			}
		}

		/// <summary>
		/// Empty numbers added directly to Phones are not skipped here. With no phones at all, the
		/// result is an empty string.
		/// </summary>
		public string AnyNumber
		{
			get { return TypeOrderedPhones.Select(x => x.Number).FirstOrDefault() ?? string.Empty; }
		}

		/// <summary>
		/// FirstNumber keeps insertion order, not type order, so a Line added before a MainLine is
		/// the one returned.
		/// </summary>
		public string FirstPhone
		{
			get { return FirstNumber(PhoneType.MainLine, PhoneType.Line); }
		}

		public string FirstFax
		{
			get { return FirstNumber(PhoneType.Fax); }
		}

		public string FirstMobile
		{
			get { return FirstNumber(PhoneType.Mobile); }
		}

		public string FirstEmail
		{
			get { return Emails.Where(x => !string.IsNullOrEmpty(x)).FirstOrDefault() ?? string.Empty; }
		}

		public string FirstWebsite
		{
			get { return Websites.Where(x => !string.IsNullOrEmpty(x)).FirstOrDefault() ?? string.Empty; }
		}

		/// <summary>
		/// With no types passed, nothing matches and the result is an empty string; a matching item
		/// with a null Number also yields an empty string.
		/// </summary>
		public string FirstNumber(params PhoneType[] types)
		{
			return Phones.FirstOrDefault(x => types.Contains(x.Type))?.Number ?? string.Empty;
		}

		public IEnumerable<string> AllNumbers(params PhoneType[] types)
		{
			// The query runs lazily, so it reflects changes to Phones made after the call until it
			// is enumerated.
			return Phones.Where(x => types.Contains(x.Type) && !string.IsNullOrEmpty(x.Number)).Select(x => x.Number);
		}

		public void AddPhone(PhoneType type, string number)
		{
			if (!string.IsNullOrEmpty(number))
				Phones.Add(new PhoneItem(type, number));
		}

		public void AddEmail(string value)
		{
			if (!string.IsNullOrEmpty(value))
				Emails.Add(value);
		}

		public void AddWebsite(string value)
		{
			if (!string.IsNullOrEmpty(value))
				Websites.Add(value);
		}

		/// <summary>
		/// Company wins over the person names. If none of the three is set, Type keeps its current
		/// value rather than falling back to Unknown.
		/// </summary>
		public void AutoSetType()
		{
			if (!string.IsNullOrEmpty(Company))
			{
				Type = AddressType.Company;
			}
			else if (!string.IsNullOrEmpty(Lastname) || !string.IsNullOrEmpty(Firstname))
			{
				Type = AddressType.Person;
			}
		}

		public string Summary()
		{
			return Summary(" | ", null);
		}

		public string Summary(string delimiter)
		{
			return Summary(delimiter, null);
		}

		/// <summary>
		/// The result starts with the Type name, then the person or company name, and Unknown adds
		/// no name. Street and "Zip City" follow, then phones in type order, e-mails and websites,
		/// each after a delimiter. Empty entries are skipped.
		/// </summary>
		public string Summary(string delimiter, int? length)
		{
			var summary = new StringBuilder();
			summary.Append(Type);
			if (Type == AddressType.Person)
			{
				summary.Append(Lastname + " " + Firstname);
			}
			else if (Type == AddressType.Company)
			{
				summary.Append(Company);
			}
			summary.Append(delimiter);
			summary.Append(Street);
			summary.Append(delimiter);
			summary.Append(Zip + " " + City);
			foreach (string phone in TypeOrderedPhones.Select(x => x.Number))
			{
				if (!string.IsNullOrEmpty(phone))
				{
					summary.Append(delimiter);
					summary.Append(phone);
				}
			}
			foreach (string email in Emails)
			{
				if (!string.IsNullOrEmpty(email))
				{
					summary.Append(delimiter);
					summary.Append(email);
				}
			}
			foreach (string website in Websites)
			{
				if (!string.IsNullOrEmpty(website))
				{
					summary.Append(delimiter);
					summary.Append(website);
				}
			}

			// With length 10 and a 25-character summary, the first 10 characters are kept and
			// "..." is added, so the result has 13 characters.
			if (length.HasValue && summary.Length > length.Value)
			{
				summary.Remove(length.Value, summary.Length - length.Value);
				summary.Append("...");
			}

			return summary.ToString();
		}

		/// <summary>
		/// Phone numbers are changed on the shared PhoneItem objects. Websites are written back by
		/// index, because the strings can't be changed through a foreach variable.
		/// </summary>
		public void Normalize()
		{
			foreach (var phone in Phones)
			{
				string normalizedPhoneNumber = NormalizePhoneNumber(phone.Number);
				if (phone.Number != normalizedPhoneNumber)
				{
					phone.Number = normalizedPhoneNumber;
				}
			}
			for (int i = 0; i < Websites.Count; i++)
			{
				string normalizedHomepage = NormalizeHomepage(Websites[i]);
				if (Websites[i] != normalizedHomepage)
				{
					Websites[i] = normalizedHomepage;
				}
			}
		}

		private static string NormalizePhoneNumber(string number)
		{
			if (!string.IsNullOrEmpty(number))
			{
				string normalizedNumber = string.Empty;
				// Only digits and '+' are kept, so spaces, dashes, slashes and parentheses drop
				// out.
				for (int i = 0; i < number.Trim().Length; i++)
				{
					char character = number.Trim()[i];
					if (char.IsNumber(character) || character == '+')
					{
						normalizedNumber += character;
					}
				}

				bool hasInternationalPrefix = normalizedNumber.StartsWith("+");
				bool hasInternationalAlternative = normalizedNumber.StartsWith("00");
				bool isCountryCodeSwitzerland = normalizedNumber.StartsWith("0041") || normalizedNumber.StartsWith("+41");
				bool isInternational = hasInternationalPrefix || hasInternationalAlternative;
				// "+41441234567" has 12 characters: substrings 44, 123, 45 and 67 give "044 123 45
				// 67".
				if (hasInternationalPrefix && isCountryCodeSwitzerland && normalizedNumber.Length == 12) // +41XXXXXXXXX
				{
					return string.Format("0{0} {1} {2} {3}", normalizedNumber.Substring(3, 2), normalizedNumber.Substring(5, 3), normalizedNumber.Substring(8, 2), normalizedNumber.Substring(10, 2));
				}
				else if (hasInternationalAlternative  && isCountryCodeSwitzerland && normalizedNumber.Length == 13) // 0041XXXXXXXXX
				{
					// "0041441234567" has 13 characters and gives the same "044 123 45 67" through
					// shifted offsets.
					return string.Format("0{0} {1} {2} {3}", normalizedNumber.Substring(4, 2), normalizedNumber.Substring(6, 3), normalizedNumber.Substring(9, 2), normalizedNumber.Substring(11, 2));
				}
				else if (!isInternational && normalizedNumber.Length == 10) // 0XXXXXXXXX
				{	
					// A ten-digit number without a prefix, such as "044-123 45 67", gives "044 123
					// 45 67".
					return string.Format("{0} {1} {2} {3}", normalizedNumber.Substring(0, 3), normalizedNumber.Substring(3, 3), normalizedNumber.Substring(6, 2), normalizedNumber.Substring(8, 2));
				}
			}
			// When no pattern fits, the original input is returned, not the stripped digits. For
			// example, "+41 (0)44 123 45 67" strips to 13 characters starting with '+', which
			// matches none of the three cases.
			return number;
		}

		private static string NormalizeHomepage(string homepage)
		{
			if (!string.IsNullOrEmpty(homepage))
			{
				homepage = homepage.Trim().TrimEnd('/');

				if (homepage.StartsWith(HttpDetectionWord))
				{
					return homepage.Substring(HttpDetectionWord.Length).TrimEnd('/');
				}
			}

			return homepage;
		}

		public static DirectoryAddress CreateByVcard(VCard vcard)
		{
			// A VCard starts as a Person. A non-empty Organization switches it to Company but
			// keeps the family and given names.
			DirectoryAddress addr = new DirectoryAddress() { Type = AddressType.Person, Lastname = vcard.FamilyName, Firstname = vcard.GivenName };
			if (!string.IsNullOrEmpty(vcard.Organization))
			{
				addr.Type = AddressType.Company;
				addr.Company = vcard.Organization;
			}
			// Only the first delivery address is copied.
			if (vcard.DeliveryAddresses.Count > 0)
			{
				addr.City = vcard.DeliveryAddresses[0].City;
				addr.Street = vcard.DeliveryAddresses[0].Street;
				addr.Zip = vcard.DeliveryAddresses[0].PostalCode;
				addr.Country = vcard.DeliveryAddresses[0].Country;
			}
			foreach (var email in vcard.EmailAddresses)
			{
				// E-mails and website URLs are added without the empty-value check that AddEmail
				// and AddWebsite apply.
				addr.Emails.Add(email.Address);
			}
			foreach (var page in vcard.WebSites)
			{
				addr.Websites.Add(page.Url);
			}
			foreach (var phone in vcard.Phones)
			{
				// The checks run in this order, so a phone flagged both work and cellular becomes
				// MainLine. Phones matching no flag are dropped, and Line is never produced here.
				if (phone.IsWork || phone.IsHome)
				{
					addr.Phones.Add(new PhoneItem(PhoneType.MainLine, phone.FullNumber));
				}
				else if (phone.IsCellular)
				{
					addr.Phones.Add(new PhoneItem(PhoneType.Mobile, phone.FullNumber));
				}
				else if (phone.IsFax)
				{
					addr.Phones.Add(new PhoneItem(PhoneType.Fax, phone.FullNumber));
				}
			}
			return addr;
		}

		/// <summary>
		/// Number is settable, so Normalize can rewrite it on the same object held in Phones.
		/// </summary>
		public class PhoneItem
		{
			public PhoneType Type { get; set; }
			public string Number { get; set; }

			public PhoneItem(PhoneType type, string number)
			{
				Type = type;
				Number = number;
			}
		}
	}
}
