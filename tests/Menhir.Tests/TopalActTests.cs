using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Alrivel.Menhir.Formats.Act;
using Alrivel.Menhir.Formats.Act.Objects;
using Alrivel.Menhir.Formats.Topal;
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;
using Xunit;

namespace Menhir.Tests
{
    public class TopalActTests
    {
        [Fact]
        public async Task TopalClientSignsInAndKeepsRecords()
        {
            using (var stub = new StubWebApi("topal_api.py", "fibu", "geheim"))
            {
                var config = new TopalConfiguration { BaseAddress = stub.BaseAddress, Username = "fibu", Password = "geheim", Server = "topal", Localization = "de-CH" };
                using (var topal = new TopalWebApiClient(config))
                {
                    var created = await topal.Clients.Insert(new TopalClient { name = "Muster AG", code = "MA" }, new TopalQuery());
                    Assert.Equal(new[] { "Muster AG" }, (await topal.Clients.GetAll(new TopalQuery())).Select(c => c.name));

                    var query = new TopalQuery { ClientId = created.id, FiscalYearId = 2024 };
                    var payment = new TopalPaymentPosting { amount = 600.25m, exchangeRate = 1.5f, vatPercent = 8.1f };
                    var invoice = await topal.PayableInvoices.Insert(new TopalPayableInvoice { text = "Miete", totalAmount = 1200.50m, invoiceDate = new DateTime(2024, 5, 1), paymentPostings = new List<TopalPaymentPosting> { payment } }, query);
                    Assert.NotEqual(Guid.Empty, invoice.id);
                    invoice.text = "Miete Mai";
                    await topal.PayableInvoices.Update(invoice, query);

                    var found = await topal.PayableInvoices.FindById(invoice.id, query);
                    Assert.Equal("Miete Mai", found.text);
                    Assert.Equal(1200.50m, found.totalAmount);
                    Assert.Equal(new object[] { 600.25m, 1.5f, 8.1f }, new object[] { found.paymentPostings[0].amount, found.paymentPostings[0].exchangeRate, found.paymentPostings[0].vatPercent });
                    Assert.Equal(new DateTime(2024, 5, 1), found.invoiceDate);
                    Assert.Empty(await topal.PayableInvoices.GetAll(new TopalQuery { ClientId = created.id, FiscalYearId = 2025 }));

                    await topal.PayableInvoices.Delete(invoice.id, query);
                    Assert.Null(await topal.PayableInvoices.FindById(invoice.id, query));
                    Assert.Empty(await topal.PayableInvoices.GetAll(query));
                }

                config.Password = "falsch";
                using (var topal = new TopalWebApiClient(config))
                {
                    var error = await Assert.ThrowsAsync<HttpRequestException>(() => topal.Clients.GetAll(new TopalQuery()));
                    Assert.Contains("The user name or password is incorrect.", error.Message);
                }
            }
        }

        [Fact]
        public async Task ActClientQueriesContactsAndDownloadsAnAttachment()
        {
            string folder = Path.Combine(Path.GetTempPath(), "menhir-act-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "H-17"));
            File.WriteAllBytes(Path.Combine(folder, "H-17", "offer.pdf"), new byte[] { 37, 80, 68, 70, 0, 255, 10 });
            try
            {
                using (var stub = new StubWebApi("act_api.py", "anna", "pw", "CRM", folder))
                using (var act = new ActWebApiClient(new ActConfiguration { BaseAddress = stub.BaseAddress, Database = "CRM", Username = "anna", Password = "pw" }))
                {
                    foreach (var name in new[] { "Hans Muster", "Eva Meier", "Anna Muster" })
                        await act.Contacts.Insert(new ActContact { firstName = name.Split(' ')[0], lastName = name.Split(' ')[1] });

                    var musters = await act.Contacts.FindByQuery(new ODataQuery { Filter = "lastName eq 'Muster'", OrderBy = "firstName" });
                    Assert.Equal(new[] { "Anna", "Hans" }, musters.Select(c => c.firstName));
                    Assert.Equal("Hans", (await act.Contacts.FindById(musters[1].id)).firstName);

                    var attachment = await act.Attachments.GetByHistoryId("H-17");
                    Assert.Equal("offer.pdf", attachment.Name);
                    Assert.Equal(7, attachment.Length);
                    string saved = Path.Combine(folder, "saved.pdf");
                    attachment.Save(saved);
                    Assert.Equal(new byte[] { 37, 80, 68, 70, 0, 255, 10 }, File.ReadAllBytes(saved));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A stand-in web API of stubs/ run by python3 on 127.0.0.1; it prints the port it took.
        /// </summary>
        private sealed class StubWebApi : IDisposable
        {
            private readonly Process _process;

            public StubWebApi(string script, params string[] args)
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                var info = new ProcessStartInfo("python3", string.Join(" ", new[] { Path.Combine(dir, "stubs", script) }.Concat(args).Select(a => "\"" + a + "\"")))
                    { UseShellExecute = false, RedirectStandardOutput = true };
                _process = Process.Start(info);
                BaseAddress = "http://127.0.0.1:" + int.Parse(_process.StandardOutput.ReadLine()) + "/";
            }

            public string BaseAddress { get; private set; }

            public void Dispose()
            {
                _process.Kill();
                _process.WaitForExit();
                _process.Dispose();
            }
        }
    }
}
