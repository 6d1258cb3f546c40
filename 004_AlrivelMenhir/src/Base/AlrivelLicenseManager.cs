/*
 * Finds and checks licences through AlrivelLicense, and runs a validation loop that may ask the
 * user to accept an agreement once. Validate checks only the date range, count, hardware and
 * signed key. For commercial use, ExecuteValidation also requires the full IsValid with product
 * and version; an accepted non-commercial use needs no licence.
 */
using System;
using System.IO;
using System.Linq;
using Alrivel.Menhir.Content;


namespace Alrivel.Menhir.Base
{
    public class AlrivelLicenseManager 
	{
		public bool LicenseFileExists()
		{
			// CreateLicenseFileName returns the fallback name when no licence was found. This is
			// therefore true for a found licence or for an existing Default.license.
			string licenseFile = AlrivelLicense.CreateLicenseFileName();

			return File.Exists(licenseFile);
		}

		public bool LicenseFileExists(params string[] licensePathes)
		{
			string licenseFile = AlrivelLicense.CreateLicenseFileName(licensePathes);

			return File.Exists(licenseFile);
		}
		
		public AlrivelLicense Validate(params string[] licensePathes)
		{
			return Validate(true,licensePathes);
		}


		/// <summary>
		/// Any exception, including FileNotFoundException when only the missing fallback name was
		/// found, is rethrown when allowException is set. Otherwise it yields null, as an invalid
		/// licence does.
		/// </summary>
		public AlrivelLicense Validate(bool allowException, params string[] licensePathes)
		{
			try
			{
				AlrivelLicense license = AlrivelLicense.Find(licensePathes);
				
				if( license.IsValid(false, true, false) )
				{
					return license;
				}
			}
			catch (Exception ex)
			{
				if( allowException)
				{
					throw ex;
				}
			}
			
			return null;
		}

		/// <summary>
		/// With UntilDate five days ahead and days 14, the handler gets five days; an already
		/// expired licence gives a negative span.
		/// </summary>
		public static void CheckExpirationPeriode(ILicenceExpirationWarning warningHandler, AlrivelLicense license, UInt16 days)
		{
			if( warningHandler!=null && license!=null )
			{
				if( license.UntilDate.HasValue && !license.IsFutureValid(days) )
				{
					TimeSpan timeToGo = license.UntilDate.Value - DateTime.Today;

					warningHandler.ShowLicenceWarning(timeToGo);
				}
			}
		}
		
		public static bool ExecuteValidation(Type type, bool allowException, out AlrivelLicense license, params string[] licensePathes)
		{
			bool agreementAccepted = true;
			bool commercialSettingAccepted = true;

			AutoLicenseAgreement agreement = new AutoLicenseAgreement();
			return ExecuteValidation( type, agreement, ref agreementAccepted, ref commercialSettingAccepted, allowException, out license, licensePathes );
		}


		/// <summary>
		/// The licence is looked for in the given paths, then in the folder of the type's assembly.
		/// </summary>
		public static bool ExecuteValidation(Type type, ILicenseAgreement agreement, ref bool agreementAccepted, ref bool isCommercialUse, bool allowException, out AlrivelLicense license, params string[] licensePathes )
		{
			UInt16 loopCounter = 0;
			license = null;
			bool isValid = false;
			// The type's assembly folder is searched after the given paths.
			licensePathes = licensePathes.Concat(new[] { Path.GetDirectoryName(type.Assembly.Location) }).ToArray();

			while(true) 
			{
				loopCounter++;

				if( agreementAccepted && !isCommercialUse )
				{
					//non commercial use => keine Lizenz notwendig
					isValid=true;
					break;
				}
				else if( agreementAccepted && isCommercialUse )
				{
					//commercial use => Lizenz prüfen
					license = new AlrivelLicenseManager().Validate(allowException,licensePathes);
					isValid = license!=null ? license.IsValid() : false;
				}

				if( isValid ) 
				{
					break;
				}
					
				// Only the first pass may ask again, so a second failed pass returns false.
				// Without an agreement the first failure returns false, and a refusal ends with
				// isValid false.
				if( agreement!=null && loopCounter<=1 )
				{
					//kann nur maximal 1x wiederholt werden un endet ansonsten mit false
					agreementAccepted = agreement.AskAcceptance();
					if( !agreementAccepted ) 
					{
						break;
					}
					
					isCommercialUse = agreement.IsCommercialUse;
				}
				else
					return false;
			}

			return isValid;
		}
	}
}
