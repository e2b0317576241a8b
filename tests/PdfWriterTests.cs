using System;
using System.IO;
using Example;
using mellarel.WS;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PdfWriter on pages and documents that MellarelClient's requests made from the stand-in service
    /// </summary>
    public class PdfWriterTests : IClassFixture<StandIn>
    {
        private readonly MellarelHost host;
        private readonly MotorVehicle f150;
        /// <summary>
        /// A GUID makes the folder unique to each test instance. The constructor creates it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pdf-" + Guid.NewGuid().ToString("N"));

        public PdfWriterTests(StandIn standIn)
        {
            host = new MellarelHost(standIn.Settings());
            // The vehicle is looked up once per test instance and used for every request in it.
            f150 = host.Vehicle("1FTEW1E80FFA00001");
            Directory.CreateDirectory(folder);
        }

        private string Pdf(string name)
        {
            return Path.Combine(folder, name + ".pdf");
        }

        private static int Pages(string pdfFilename)
        {
            // Import mode is enough to count pages, and the using block closes the file again.
            using (var pdf = PdfReader.Open(pdfFilename, PdfDocumentOpenMode.Import))
                return pdf.PageCount;
        }

        [Fact]
        public void APageIsFollowedByTheDocumentsItLinksTo()
        {
            Assert.Equal(new object[] { "FinishedPdfGeneration", 1 }, host.PdfOfPage(f150, Pdf("page")));
            // Two pages: the page itself followed by one linked document.
            Assert.Equal(2, Pages(Pdf("page")));
        }

        [Fact]
        public void DocumentsThatArePdfsAlreadyAreTakenAsTheyAre()
        {
            host.Request(c => c.RequestDTCReferenceSet(f150, "D300", host.DocsHandler, 0));
            // The request id 2 comes back in the finished event.
            Assert.Equal(new object[] { "FinishedPdfGeneration", 2 }, host.Write(w => w.GeneratePdfForDocs(host.Client, host.DocsHandler, Pdf("docs"), 2)));
            Assert.Equal(2, Pages(Pdf("docs")));
        }

        [Fact]
        public void MaintenancePagesAndCombinedPdfs()
        {
            Assert.Equal(new object[] { "FinishedPdfGeneration", 1 }, host.PdfOfMaintenance(f150, Pdf("maintenance")));
            Assert.Equal(1, Pages(Pdf("maintenance")));

            host.PdfOfPage(f150, Pdf("page"));
            string[] pdfs = { Pdf("maintenance"), Pdf("page"), Pdf("maintenance") };
            // Pages add up as 1 + 2 + 1 = 4, since the maintenance file is listed twice and counts
            // twice. The call returns the output path.
            Assert.Equal(Pdf("all"), host.PdfWriter.CombinePdfs(Pdf("all"), ref pdfs));
            Assert.Equal(4, Pages(Pdf("all")));
        }

        [Fact]
        public void AMissingPageFails()
        {
            // The page file does not exist. The failure event carries request id 5 and a message
            // naming the file, and no PDF is left behind.
            object[] raised = host.Write(w => w.GeneratePdfForHtml(host.Client, host.DocsHandler, Path.Combine(folder, "missing.html"), Pdf("missing"), 5));
            Assert.Equal("FailedPdfGeneration", raised[0]);
            Assert.Equal(5, raised[1]);
            Assert.Contains("missing.html", (string)raised[2]);
            Assert.False(File.Exists(Pdf("missing")));
        }
    }
}
