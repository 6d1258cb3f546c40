using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Alrivel.Menhir.Finance;
using Xunit;

namespace Menhir.Tests
{
    public class FinanceTests
    {
        [Fact]
        public void IbanIsValidatedBuiltAndDetected()
        {
            Assert.True(Iban.TryParse("CH93 0076 2011 6238 5295 7").IsValid);
            Assert.False(Iban.TryParse("CH94 0076 2011 6238 5295 7").IsValid);

            var built = new Iban();
            built.Set("ch", "762", "11623852957");
            Assert.Equal("CH93 0076 2011 6238 5295 7", built.ToFormatted());
            Assert.Equal("00762", built.BankNumber);
            Assert.Equal("007547034", Iban.TryParse("BE68539007547034").AccountNumber);

            var found = Iban.Detect("Bitte auf CH93 0076 2011 6238 5295 7 bis Freitag, nicht auf XCH9300762011623852957.").ToList();
            Assert.Equal(new[] { "CH9300762011623852957" }, found.Select(x => x.ToCode()));
        }

        private static string QrBill0200(string ccy, string creditor, string tp, string reference)
        {
            return string.Join("\r\n", "SPC", "0200", "1", "CH4431999123000889012",
                "S", creditor, "Rue du Lac", "1268", "2501", "Biel", "CH",
                "", "", "", "", "", "", "",
                "1949.75", ccy,
                "S", "Pia-Maria Rutschmann-Schnyder", "Grosse Marktgasse", "28", "9400", "Rorschach", "CH",
                tp, reference, "Order of 15 June 2020", "EPD", "//S1/10/10201409/11/200701");
        }

        [Fact]
        public void QrBill0200IsParsedAndWrittenAgain()
        {
            var text = QrBill0200("CHF", "Robert Schneider AG", "QRR", "210000000003139471430009017");
            Assert.True(SwissQrInvoice.CanParse(text));

            var bill = Assert.IsType<SwissQrInvoiceContent0200>(SwissQrInvoice.TryParse(text));
            Assert.True(bill.IsValid);
            Assert.Equal(1949.75m, bill.Amt);
            Assert.Equal("Robert Schneider AG", bill.CdtrInf.Name);
            Assert.Null(bill.UltmtCdtr);
            Assert.Equal("Rorschach", bill.UltmtDbtr.TwnNm);
            Assert.Equal("21 00000 00003 13947 14300 09017", bill.RefDisplayFormatted);

            var code = new StringBuilder("SPC\r\n0200\r\n1\r\n");
            bill.ToCode(code);
            Assert.Equal(text, code.ToString());

            var saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                Assert.Equal(1949.75m, SwissQrInvoice.TryParse(text).Amt);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void QrBill0100IsParsedAlsoWithoutMessageLine()
        {
            var lines = new[] { "SPC", "0100", "1", "CH4431999123000889012",
                "Robert Schneider AG", "Rue du Lac", "1268", "2501", "Biel", "CH",
                "", "", "", "", "", "",
                "199.95", "CHF", "2019-10-31",
                "Pia-Maria Rutschmann-Schnyder", "Grosse Marktgasse", "28", "9400", "Rorschach", "CH",
                "SCOR", "RF18539007547034", "Order 4711" };

            var bill = Assert.IsType<SwissQrInvoiceContent0100>(SwissQrInvoice.TryParse(string.Join("\n", lines)));
            Assert.True(bill.IsValid);
            Assert.Equal(new System.DateTime(2019, 10, 31), bill.ReqdExctnDt);
            Assert.Equal("Order 4711", bill.Ustrd);

            var saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                Assert.Equal(199.95m, SwissQrInvoice.TryParse(string.Join("\n", lines)).Amt);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }

            // The message is optional: a text that ends with the reference still parses.
            var shortBill = SwissQrInvoice.TryParse(string.Join("\n", lines.Take(27)));
            Assert.NotNull(shortBill);
            Assert.Equal("RF18539007547034", shortBill.Ref);

            Assert.False(SwissQrInvoice.CanParse("SPC\n0300\n1"));
        }

        [Fact]
        public void QrBillErrorsAreListed()
        {
            var bill = SwissQrInvoice.TryParse(QrBill0200("USD", " ", "SCOR", "RF19539007547034"));

            Assert.False(bill.IsValid);
            Assert.Equal(new[]
            {
                "Creditor address is invalid.",
                "Address name is empty.",
                "Currency must be CHF or EUR.",
                "Reference must be set with ISO 11649 reference when having reference type SCOR.",
            }, bill.GetErrors());
            Assert.True(Iso11649CreditorReference.Is("RF18539007547034"));
        }

        [Fact]
        public void SwissReferenceGetsCheckDigitAndWrongOneIsRefused()
        {
            var reference = new SwissReferenceNumber { BankNumber = "210000", CustomerNumber = "00000313947143000901" };
            reference.Create();
            Assert.Equal("210000000003139471430009017", reference.Text);

            Assert.True(SwissReferenceNumber.Validate("210000000003139471430009017"));
            Assert.False(SwissReferenceNumber.Validate("210000000003139471430009018"));
            Assert.False(SwissReferenceNumber.Parse("21 00000 00003 13947 14300 09018").ChecksumCorrect);
        }

        [Fact]
        public void PayInSlipCodingLineAndPostalAccountsAreChecked()
        {
            var slip = SwissReferenceNumberPayInSlip.TryParse("0100003949753>120000000000234478943216899+ 010001628>");
            Assert.True(slip.ChecksumsCorrect);
            Assert.Equal(3949.75m, slip.Amount);
            Assert.Equal("01-162-8", slip.AccountNumber.Formatted);

            Assert.False(SwissReferenceNumberPayInSlip.TryParse("0100003949754>120000000000234478943216899+ 010001628>").ChecksumsCorrect);
            Assert.Null(SwissReferenceNumberPayInSlip.TryParse("0100003949753 120000000000234478943216899"));

            var accounts = SwissAccountNumber.Detect("Konto 01-162-8, alt 01-162-9, Tel. 031-123-45", true);
            Assert.Equal(new[] { "01-162-8" }, accounts.Select(x => x.Formatted));
        }

        [Fact]
        public void CreditorReferencesAreMadeFromText()
        {
            var iso = CreditorReferenceFactory.Create("Invoice 4711", CreditorReferenceFactory.FormatKind.Iso11649);
            Assert.StartsWith("RF", iso.Text);
            Assert.True(Iso11649CreditorReference.Is(iso.Text));

            var qr = CreditorReferenceFactory.Create("Invoice 4711", CreditorReferenceFactory.FormatKind.QrEsr);
            Assert.Equal(27, qr.Text.Length);
            Assert.True(SwissReferenceNumber.Validate(qr.Text));
        }
    }
}
