using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace mellarel.Docs
{
    /// <summary>
    /// Keeps the documents of the page that the host shows, for the document requests and the PDFs
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9A7C3E15-2B64-4D8F-A0C1-6E5F8B3D2A47")]
    public class RelatedDocsHandler : IRelatedDocsHandler
    {
        private readonly object _lockObject = new object();
        private List<MellarelFileInfo> _docs = new List<MellarelFileInfo>();
        private string _tempPath;

        /// <summary>
        /// Starts a page: no documents yet
        /// </summary>
        public void Init(string tempPath)
        {
            lock (_lockObject)
            {
                _tempPath = tempPath;
                _docs = new List<MellarelFileInfo>();
            }
        }

        /// <summary>
        /// Adds a document that the page links to (a link with its file type, as SpecificationGroup writes it)
        /// </summary>
        public void AddDocLink(string docLink, string docName)
        {
            lock (_lockObject)
            {
                if (!_docs.Any(d => d.WinDocId == docName + docLink))
                    _docs.Add(new MellarelFileInfo(docLink, _tempPath, docName));
            }
        }

        /// <summary>
        /// The documents of the page shown
        /// </summary>
        internal List<MellarelFileInfo> Docs
        {
            get { lock (_lockObject) return _docs.ToList(); }
        }

        /// <summary>
        /// The documents of a page that a request wrote
        /// </summary>
        internal void SetDocs(IEnumerable<MellarelFileInfo> docs)
        {
            lock (_lockObject)
                _docs = docs.ToList();
        }
    }
}
