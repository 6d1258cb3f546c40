using System;
using System.IO;
using System.Text;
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
        public void LicenceWithEditedFieldsFailsHashCheck()
        {
            // The stored key is not the hash of the fields; E = 1 leaves the key bytes as they are.
            const string desKey = "test-key", storedKey = "NOT-THE-HASH-OF-THESE-FIELDS";
            var keyBlob = new MemoryStream();
            using (var w = new BinaryWriter(keyBlob))
            {
                w.Write((byte)0);
                w.Write(desKey.Length);
                foreach (var b in Encoding.UTF8.GetBytes(desKey)) { w.Write((byte)1); w.Write(b); }
            }
            var data = new TripleDesCrypter(desKey).Encrypt(Encoding.UTF8.GetBytes(storedKey));
            var file = Path.Combine(_dir, "edited.license");
            File.WriteAllText(file, "<Alrivel Item=\"license\"><Number>7</Number><Company>Edited AG</Company><Product>Grasshopper</Product>"
                + "<Edition>Standard</Edition><LifeCycle>Release</LifeCycle><Count>5</Count><Features><Feature>alrivel.update</Feature></Features>"
                + "<Cipher><N>1000003</N><E>1</E><Key>" + Convert.ToBase64String(keyBlob.ToArray()) + "</Key><Data>" + Convert.ToBase64String(data) + "</Data></Cipher></Alrivel>");

            using (var license = AlrivelLicense.LoadFile(file))
            {
                Assert.Equal(storedKey, license.LicenseKey);
                Assert.True(license.HasFeature(AlrivelLicense.UpdateFeatureName));
                Assert.False(license.IsValid(null, null, null));
            }
            Assert.Equal(file, AlrivelLicense.CreateLicenceFileName(_dir));
            Assert.Null(new AlrivelLicenseManager().Validate(false, _dir));
            Assert.False(AlrivelLicenseManager.ExecuteValidation(typeof(LicenceTests), false, out var found, _dir));
            Assert.Null(found);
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
