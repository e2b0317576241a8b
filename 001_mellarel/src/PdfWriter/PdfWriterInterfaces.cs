/*
 * COM contracts for building PDFs: a dual interface that makes a PDF from related documents, an
 * HTML file or an HTML body string, combines several PDFs, and has an Init taking a vehicle
 * description and a temporary path. A dispatch-only event interface reports each itemId's success
 * or failure.
 */
using System.Runtime.InteropServices;
using mellarel.Docs;

namespace mellarel.PdfWriter
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("D36E0CC7-9A32-4636-A3F1-141E73BD6438")]
    public interface IPdfWriter
    {
        void GeneratePdfForDocs(MellarelClient mellarelClient, RelatedDocsHandler relatedDocsHandler, string pdfFilename, int itemId);
        void GeneratePdfForHtml(MellarelClient mellarelClient, RelatedDocsHandler relatedDocsHandler, string htmlFilename, string pdfFilename, int itemId);
        void GeneratePdfForMaintHtmlString(string bodyInnerHtml, string pdfFilename, int itemId);
        string CombinePdfs(string combinedFilename, ref string[] pdfFullFilenames);
        void Init(string vehicleDescription, string tempPath);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("B57EDDA7-CDF9-451B-8BEC-9A392F18E554")]
    public interface IPdfWriterEvents
    {
        void FinishedPdfGeneration(int itemId);
        void FailedPdfGeneration(int itemId, string errorText);
    }
}
