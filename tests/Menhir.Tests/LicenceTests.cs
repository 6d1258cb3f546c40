using System;
using System.IO;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Content;
using Alrivel.Menhir.Security;
using Xunit;

namespace Menhir.Tests
{
    public class LicenceTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "menhir-licence-" + Guid.NewGuid().ToString("N"));

        public LicenceTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private class Agreement : ILicenseAgreement
        {
            public int Asked;
            public bool IsCommercialUse { get; set; }
            public bool AskAcceptance() { Asked++; return true; }
        }

        private class Warning : ILicenceExpirationWarning
        {
            public TimeSpan? Delta;
            public void ShowLicenceWarning(TimeSpan delta) { Delta = delta; }
        }

        [Fact]
        public void PrivateUseAcceptedPassesWithoutLicenceFile()
        {
            bool accepted = true, commercial = false;
            var agreement = new Agreement();

            Assert.True(AlrivelLicenseManager.ExecuteValidation(typeof(LicenceTests), agreement, ref accepted, ref commercial, false, out var license, _dir));
            Assert.Null(license);
            Assert.Equal(0, agreement.Asked);
        }

        [Fact]
        public void CommercialUseWithoutLicenceFileFails()
        {
            bool accepted = true, commercial = true;
            var agreement = new Agreement { IsCommercialUse = true };

            Assert.False(AlrivelLicenseManager.ExecuteValidation(typeof(LicenceTests), agreement, ref accepted, ref commercial, false, out var license, _dir));
            Assert.Null(license);
            Assert.Equal(1, agreement.Asked);
            // The automatic agreement stands for commercial use too.
            Assert.False(AlrivelLicenseManager.ExecuteValidation(typeof(LicenceTests), false, out license, _dir));
        }

        [Fact]
        public void UpgradeWithAFileThatIsNoLicenceIsRefused()
        {
            // As Help > Upgrade licence does it: copy the chosen file, then check for commercial use.
            string chosen = Path.Combine(_dir, "chosen.licence");
            File.WriteAllText(chosen, "no licence");
            string common = AssemblyHelper.GetCommonAppPath(false);
            string top = Path.GetDirectoryName(common);
            bool hadTop = Directory.Exists(top), hadCommon = Directory.Exists(common);
            string target = AlrivelLicense.CreateLicenceFileName();
            try
            {
                File.Copy(chosen, target, true);
                bool accepted = true, commercial = true;
                Assert.False(AlrivelLicenseManager.ExecuteValidation(typeof(LicenceTests), new Agreement { IsCommercialUse = true }, ref accepted, ref commercial, false, out var license));
                Assert.Null(license);
            }
            finally
            {
                File.Delete(target);
                if (!hadCommon && Directory.Exists(common))
                    Directory.Delete(common);
                if (!hadTop && Directory.Exists(top))
                    Directory.Delete(top);
            }
        }

        [Fact]
        public void LicenceWithEditedFieldsFailsHashCheck()
        {
            // Fields that pass every other rule but do not hash to the licence's key.
            using (var license = new AlrivelLicense { Number = 7, Company = "Edited AG", Product = "Grasshopper", Count = 5 })
            {
                Assert.False(license.IsValid(null, null, null));
            }
        }

        [Fact]
        public void ExpirationWarnsInsidePeriodOnly()
        {
            var warning = new Warning();
            AlrivelLicenseManager.CheckExpirationPeriode(warning, new AlrivelLicense { UntilDate = DateTime.Today.AddDays(100) }, 60);
            Assert.Null(warning.Delta);

            AlrivelLicenseManager.CheckExpirationPeriode(warning, new AlrivelLicense { UntilDate = DateTime.Today.AddDays(10) }, 60);
            Assert.Equal(TimeSpan.FromDays(10), warning.Delta);
        }
    }
}
