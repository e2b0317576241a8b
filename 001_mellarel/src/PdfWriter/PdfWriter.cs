using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using HtmlAgilityPack;
using mellarel.Docs;
using mellarel.HtmlOut;
using PdfSharp;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using TheArtOfDev.HtmlRenderer.PdfSharp;

namespace mellarel.PdfWriter
{
    /// <summary>
    /// Writes PDFs of what the host shows: a page with its documents, the documents alone, a maintenance page, or
    /// several PDFs in one
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IPdfWriterEvents))]
    [Guid("8F3A6C21-5D4B-4E97-A2C0-7B1E9D4F6A35")]
    public class PdfWriter : IPdfWriter
    {
        private static readonly log4net.ILog log = Logger.GetLog(typeof(PdfWriter));

        public delegate void FinishedPdfGenerationDel(int itemId);
        public event FinishedPdfGenerationDel FinishedPdfGeneration;

        public delegate void FailedPdfGenerationDel(int itemId, string errorText);
        public event FailedPdfGenerationDel FailedPdfGeneration;

        private string _vehicleDescription;
        private string _tempPath;

        static PdfWriter()
        {
            // Under Mono PdfSharp cannot read fonts through GDI: it reads the machine's TrueType files instead
            if (Type.GetType("Mono.Runtime") != null && GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new TrueTypeFileFontResolver();
        }

        public void Init(string vehicleDescription, string tempPath)
        {
            _vehicleDescription = vehicleDescription;
            _tempPath = tempPath;
        }

        /// <summary>
        /// The page as the user left it (broken hidden blocks shown), then each document of the page
        /// </summary>
        public void GeneratePdfForHtml(MellarelClient mellarelClient, RelatedDocsHandler relatedDocsHandler, string htmlFilename, string pdfFilename, int itemId)
        {
            Run(itemId, () =>
            {
                var page = new HtmlDocument();
                page.Load(htmlFilename);
                foreach (HtmlNode node in page.DocumentNode.Descendants().Where(n => n.IsBrokenHiddenBlock()).ToList())
                    node.UnhideBrokenHiddenBlock();
                string pagePdf = Path.Combine(_tempPath, Path.GetFileName(htmlFilename) + MellarelFileInfo.PDF_TMP_FILE_EXT);
                WriteHtmlPdf(page.DocumentNode.OuterHtml, pagePdf);
                var pdfs = new List<string> { pagePdf };
                pdfs.AddRange(GetDocPdfs(mellarelClient, relatedDocsHandler));
                Combine(pdfFilename, pdfs);
                File.Delete(pagePdf);
            });
        }

        public void GeneratePdfForDocs(MellarelClient mellarelClient, RelatedDocsHandler relatedDocsHandler, string pdfFilename, int itemId)
        {
            Run(itemId, () => Combine(pdfFilename, GetDocPdfs(mellarelClient, relatedDocsHandler)));
        }

        public void GeneratePdfForMaintHtmlString(string bodyInnerHtml, string pdfFilename, int itemId)
        {
            Run(itemId, () => WriteHtmlPdf(HtmlGenerator.GetHtmlStart(_vehicleDescription) + bodyInnerHtml + HtmlGenerator.GetHtmlEnd(false), pdfFilename));
        }

        public string CombinePdfs(string combinedFilename, ref string[] pdfFullFilenames)
        {
            Combine(combinedFilename, pdfFullFilenames);
            return combinedFilename;
        }

        /// <summary>
        /// Each document downloaded and wrapped for printing, as a PDF; a PDF document as it is
        /// </summary>
        private List<string> GetDocPdfs(MellarelClient mellarelClient, RelatedDocsHandler relatedDocsHandler)
        {
            var pdfs = new List<string>();
            foreach (MellarelFileInfo info in relatedDocsHandler.Docs)
            {
                info.PrepForPdfWrite(mellarelClient.WSClient);
                if (Path.GetExtension(info.DisplayFilename) != MellarelFileInfo.PDF_FILE_EXT)
                    WriteHtmlPdf(File.ReadAllText(info.PdfReadyWrapperFilename), info.PdfFilename);
                pdfs.Add(info.PdfFilename);
            }
            return pdfs;
        }

        private static void WriteHtmlPdf(string html, string pdfFilename)
        {
            using (PdfDocument pdf = PdfGenerator.GeneratePdf(html, PageSize.Letter, 20, null,
                (s, e) => e.SetStyleSheet = "", (s, e) => { if (!File.Exists(e.Src)) e.Handled = true; }))
            {
                pdf.Save(pdfFilename);
            }
        }

        private static void Combine(string combinedFilename, IEnumerable<string> pdfFilenames)
        {
            using (var combined = new PdfDocument())
            {
                foreach (string filename in pdfFilenames)
                {
                    using (PdfDocument pdf = PdfReader.Open(filename, PdfDocumentOpenMode.Import))
                    {
                        foreach (PdfPage page in pdf.Pages)
                            combined.AddPage(page);
                    }
                }
                combined.Save(combinedFilename);
            }
        }

        private void Run(int itemId, Action write)
        {
            Task.Factory.StartNew(write).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Exception ex = t.Exception.GetInnerMostException();
                    log.Error(ex.Message + ex.StackTrace);
                    FailedPdfGeneration?.Invoke(itemId, ex.Message);
                }
                else
                {
                    FinishedPdfGeneration?.Invoke(itemId);
                }
            });
        }

        /// <summary>
        /// Every font family as DejaVu Sans, read from the machine's TrueType files
        /// </summary>
        private class TrueTypeFileFontResolver : IFontResolver
        {
            private const string FONT_PATH = "/usr/share/fonts/truetype/dejavu";

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo("DejaVuSans" + (isBold ? "-Bold" : "") + (isItalic ? (isBold ? "Oblique" : "-Oblique") : ""));
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes(Path.Combine(FONT_PATH, faceName + ".ttf"));
            }
        }
    }
}
