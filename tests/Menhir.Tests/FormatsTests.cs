using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Alrivel.Menhir.Formats;
using Alrivel.Menhir.Formats.Sage;
using Alrivel.Menhir.Utils;
using Pain001 = Alrivel.Menhir.Formats.PaymentInitiation.CustomerCreditTransferInitiation.Pain001;
using Xunit;

namespace Menhir.Tests
{
    public class FormatsTests
    {
        [Theory]
        [InlineData("CHE-123.456.788", "CH", true)]
        [InlineData("CHE-123.456.789", "CH", false)]
        [InlineData("CHE-116.281.710", "CH", true)]
        [InlineData("FI20774740", "FI", true)]
        [InlineData("FI20774741", "FI", false)]
        [InlineData("DE136695976", "DE", true)]
        [InlineData("DE136695977", "DE", false)]
        [InlineData("NL004495445B01", "NL", true)]
        [InlineData("NL004495446B01", "NL", false)]
        [InlineData("EL100000090", "GR", true)]
        [InlineData("IT07431101570", "IT", true)]
        [InlineData("PT501964800", "PT", true)]
        [InlineData("ESA28015980", "ES", true)]
        [InlineData("SE556012579001", "SE", true)]
        public void CompanyIdChecksumsAreChecked(string text, string country, bool correct)
        {
            var id = CompanyIdentification.Parse(text);
            Assert.Equal(country, id.Country);
            Assert.Equal(correct, id.ChecksumCorrect);
        }

        [Fact]
        public void CompanyIdsAreFoundInText()
        {
            var found = CompanyIdentification.Detect("Lieferant CHE-123.456.788 MWST, Kunde DE 136695976 und ATU-Bogus").ToList();
            Assert.Equal(new[] { "CHE-123.456.788", "DE 136695976" }, found.Select(x => x.Text));
        }

        [Fact]
        public void NumbersDatesEmailsAndAmountsAreFound()
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-CH");
            try
            {
                var text = "Rechnung 4711 vom 24.12.2024\nTotal CHF 1'234.50 an info@example.ch\nFragen: support@example.com oder x@y@example.com";

                Assert.Equal(new[] { 4711m, 24.12m, 2024m, 1234.50m }, new NumberDetector().Detect("Position 4711: 24.12 x 2024, Total 1'234.50").ToArray());
                Assert.Equal(new[] { new DateTime(2024, 12, 24) }, new DateDetector().Detect(text));
                Assert.Equal(new[] { "info@example.ch", "support@example.com" }, EmailDetector.Detect(text).Select(x => x.Address));
                Assert.Equal(new[] { 1234.50m }, new AmountDetector().Detect(text, new[] { "total" }));

                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
                Assert.Equal(1234.5, ConvertHelper.ToDouble(1234.5));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void SageBlockIsWrittenAsText()
        {
            var taf = new SageTaf();
            taf.SysBlock.FmtD = "dd.MM.yyyy";
            var block = taf.CreateBlock("Bk", new Dictionary<string, object>
            {
                { "AccId", "1020" }, { "Date", new DateTime(2024, 12, 24) }, { "Text", "Rent \"Dec\"" }, { "Done", true },
            });
            block.Blocks.Add(taf.CreateComment("checked"));

            Assert.Equal("{Bk AccId=1020 Date=24.12.2024 Text=\"Rent \"\"Dec\"\"\" Done=1\r\n  // checked\r\n}".Replace("\r\n", Environment.NewLine), block.ToText("  "));
            Assert.Equal("{Sys FmtD=dd.MM.yyyy}", taf.SysBlock.ToText(""));
        }

        [Fact]
        public void Pain001FileIsDetectedAndLoaded()
        {
            var dir = Path.Combine(Path.GetTempPath(), "menhir-formats-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var file = Path.Combine(dir, "pain.001.001.09_order.xml");
                File.WriteAllText(file,
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                    "<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:pain.001.001.09\"><CstmrCdtTrfInitn>" +
                    "<GrpHdr><MsgId>MSG-1</MsgId><CreDtTm>2024-12-24T10:00:00</CreDtTm><NbOfTxs>1</NbOfTxs><CtrlSum>1949.75</CtrlSum><InitgPty><Nm>Muster AG</Nm></InitgPty></GrpHdr>" +
                    "<PmtInf><PmtInfId>P-1</PmtInfId><PmtMtd>TRF</PmtMtd><ReqdExctnDt><Dt>2024-12-27</Dt></ReqdExctnDt><Dbtr><Nm>Muster AG</Nm></Dbtr>" +
                    "<DbtrAcct><Id><IBAN>CH9300762011623852957</IBAN></Id></DbtrAcct>" +
                    "<CdtTrfTxInf><PmtId><EndToEndId>E2E-1</EndToEndId></PmtId><Amt><InstdAmt Ccy=\"CHF\">1949.75</InstdAmt></Amt>" +
                    "<Cdtr><Nm>Robert Schneider AG</Nm></Cdtr><CdtrAcct><Id><IBAN>CH4431999123000889012</IBAN></Id></CdtrAcct>" +
                    "<RmtInf><Strd><CdtrRefInf><Ref>210000000003139471430009017</Ref></CdtrRefInf></Strd></RmtInf></CdtTrfTxInf></PmtInf>" +
                    "</CstmrCdtTrfInitn></Document>");

                var format = FormatFileFactory.DetectFormat(file);
                Assert.Equal(FormatFileFactory.Format.Pain001, format);
                Assert.Equal(FormatFileFactory.Format.Camt53, FormatFileFactory.DetectFormat(Path.Combine(dir, "camt.053.001.08.xml")));
                Assert.Equal(FormatFileFactory.Format.Unknown, FormatFileFactory.DetectFormat(Path.Combine(dir, "camt.053.txt")));

                var doc = Assert.IsType<Pain001.Document>(FormatFileFactory.Create(file, format));
                Assert.Equal("MSG-1", doc.CstmrCdtTrfInitn.GrpHdr.MsgId);
                var payment = doc.CstmrCdtTrfInitn.PmtInf.Single();
                Assert.Equal(new DateTime(2024, 12, 27), payment.ReqdExctnDt.Dt);
                var tx = payment.CdtTrfTxInf.Single();
                Assert.Equal(1949.75m, tx.Amt.InstdAmt.Value);
                Assert.Equal("CHF", tx.Amt.InstdAmt.Ccy);
                Assert.Equal("CH4431999123000889012", tx.CdtrAcct.Id.IBAN);
                Assert.Equal("210000000003139471430009017", tx.RmtInf.Strd.Single().CdtrRefInf.Ref);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
