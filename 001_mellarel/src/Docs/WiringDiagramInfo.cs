/*
 * Describes one wiring-diagram file in a temp folder: a download name built from the link and
 * extension, a GUID-named HTML display file, plus document and application ids.
 */
using mellarel.HtmlOut;
using mellarel.WS;
using System;
using System.IO;

namespace mellarel.Docs
{
  class WiringDiagramInfo : MellarelFileInfo
  {
    public WiringDiagramInfo( string link, string path, string detailName, string name,
      string ext, string applicationId, string docId, int counter )
    {
      _displayAutoSizedHtml = false;
      _link = link;
      _downloadedFilename = Path.Combine( path, _link.Replace( '/', '.' ) + ext );
      // Unlike the base class, the display name is HTML even when ext is .pdf, so DownloadImage
      // always writes an HTML wrapper around the downloaded file.
      DisplayFilename = Path.Combine( path, Guid.NewGuid().ToString() + HTML_FILE_EXT );
      Title = name;
      _docId = docId;
      _detailAppId = applicationId;
      DetailTitle = detailName;
      // Only the counter is used here, while the base constructors combine it with the name.
      WinDocId = counter.ToString();
    }
  }  // class
}  // namespace
