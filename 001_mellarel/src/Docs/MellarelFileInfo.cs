using mellarel.HtmlOut;
using mellarel.WS;
using System;
using System.IO;

namespace mellarel.Docs
{
    class MellarelFileInfo
    {
        public const string PDF_FILE_EXT = ".pdf";
        public const string PDF_TMP_FILE_EXT = ".tmp.pdf";
        public const string HTML_FILE_EXT = ".html";
        public const string PNG_FILE_EXT = ".png";
        public const string SVG_FILE_EXT = ".svg";

        /// <summary>
        /// Native WinDocId
        /// </summary>
        internal string WinDocId;

        /// <summary>
        /// The name of the file after downloading and preparing for display
        /// </summary>
        internal string DisplayFilename;

        /// <summary>
        /// Initially, after being downloaded, the names has the form <link>.<extension>
        /// </summary>
        protected string _downloadedFilename;

        /// <summary>
        /// True to wrap with autosizing HTML
        /// </summary>
        protected bool _displayAutoSizedHtml = false;

        /// <summary>
        /// The part of the URL that is specific to this icon or document
        /// </summary>
        protected string _link;

        /// <summary>
        /// From WinDocDetail
        /// </summary>
        protected string _docId;

        /// <summary>
        /// From LinkType => Value where Name = "WinTechId'
        /// </summary>
        protected string _detailAppId;

        /// <summary>
        /// From API
        /// </summary>
        protected string _baseVehicleId;

        internal virtual string WrappedFilename { get { return _downloadedFilename; } }

        /// <summary>
        /// Native Title
        /// </summary>
        protected internal string Title { get; protected set; }

        /// <summary>
        /// Native DetailTitle
        /// </summary>
        protected internal string DetailTitle { get; protected set; }

        /// <summary>
        /// The name of the file after downloading, preparing for display
        /// and preparing for PDF conversion
        /// </summary>
        internal string PdfReadyWrapperFilename
        {
            get
            {
                if (!_displayAutoSizedHtml)
                {
                    return DisplayFilename + ".pdf-ready.html";
                }
                else
                {
                    return DisplayFilename;
                }
            }
        }


        /// <summary>
        /// The name of the file after converting to PDF
        /// </summary>
        protected internal string PdfFilename
        {
            get
            {
                if (Path.GetExtension(_downloadedFilename) == PDF_FILE_EXT)
                {
                    return _downloadedFilename;
                }
                else
                {
                    return DisplayFilename + PDF_FILE_EXT;
                }
            }
        }

        protected object _writeLockObject = new object();

        internal MellarelFileInfo()
        {

        }

        public MellarelFileInfo(string link, string tempPath, string name,
          string detailName, string ext, int counter, bool includeAutoSize = false)
        {
            _displayAutoSizedHtml = includeAutoSize;
            _link = link;
            // <iconsRoot>\<link with slashes changed to dots>.<type>.html (if not DiagramImage)
            _downloadedFilename = Path.Combine(tempPath, _link.Replace('/', '.') + ext);
            if (ext == MellarelFileInfo.PDF_FILE_EXT)
            {
                // It's already wrapped in a pdf
                DisplayFilename = _downloadedFilename;
            }
            else
            {
                // <iconsRoot>\<guid>.html
                DisplayFilename = Path.Combine(tempPath, Guid.NewGuid().ToString() + ".html");
            }
            // <name><detailname><counter>
            WinDocId = name + detailName + counter;
            Title = name;
            DetailTitle = detailName;
        }

        public MellarelFileInfo(string link, string tempPath, string name, bool includeAutoSize = false)
        {
            _displayAutoSizedHtml = includeAutoSize;
            // Strip off the file extension
            _link = link.Substring(0, link.LastIndexOf('.'));
            _downloadedFilename = Path.Combine(tempPath, _link.Replace('/', '.'));
            // <tempPath>\<guid>.html
            DisplayFilename = Path.Combine(tempPath, Guid.NewGuid().ToString() +
              MellarelFileInfo.HTML_FILE_EXT);
            Title = name;
            WinDocId = name + link;
        }

        internal void DownloadImage(WSClient wsClient)
        {
            lock (_writeLockObject)
            {
                wsClient.DownloadFileAtLink(_link, "", _downloadedFilename);
                if (Path.GetExtension(DisplayFilename) != MellarelFileInfo.PDF_FILE_EXT)
                {
                    HtmlGenerator.CreateHtmlWrapper(WrappedFilename, DisplayFilename,
                      Title, null, _displayAutoSizedHtml);
                }
            }
        }

        internal void PrepForPdfWrite(WSClient wsClient)
        {
            lock (_writeLockObject)
            {
                // Download the image or pdf
                if (!File.Exists(DisplayFilename))
                {
                    DownloadImage(wsClient);
                }

                // If it's an image, wrap it in some HTML for printing 
                if (Path.GetExtension(DisplayFilename) != MellarelFileInfo.PDF_FILE_EXT 
                    && !_displayAutoSizedHtml 
                    && !File.Exists(PdfReadyWrapperFilename)
                )
                {
                    HtmlGenerator.CreateHtmlWrapper(WrappedFilename, PdfReadyWrapperFilename,
                      Title, null, true);
                }
            }
        }
    }  // class
}  // namespace
