/*
 * Describes one vector image taken from an XML summary element: it downloads the image, converts
 * it to a PNG and writes an HTML page listing the image's parts. The constructor sets the download
 * name, the display name and the title, and the two download methods use them later.
 * DownloadVectorImage fetches the raw file to _downloadedFilename and then converts it into
 * WrappedFilename. DownloadVectorImageDetails gives HtmlGenerator a callback that writes one div
 * per part reference. Both methods hold _writeLockObject while they write files.
 */
using mellarel.HtmlOut;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace mellarel.Docs
{
    class VectorImageInfo : MellarelFileInfo
    {
        internal override string WrappedFilename => _downloadedFilename + PNG_FILE_EXT;
        string _ext = "";

        internal VectorImageInfo(XElement viSummary, string path, string baseVehicleId, string applicationId, string relatedType, int counter)
        {
            // The extension taken from the Document element picks the SVG or raster conversion
            // path later.
            _ext = viSummary.Element("Document").GetFileExtension();

            _displayAutoSizedHtml = true;

            _baseVehicleId = baseVehicleId;
            _detailAppId = viSummary.Element("ApplicationID").Value;

            _docId = viSummary.Element("Document").Element("DocumentID").Value;
            // Every id is joined with dots so that each image of each application gets its own
            // name, for example path/B1.R.VI.A.D.9 followed by _ext.
            _downloadedFilename = Path.Combine(path, baseVehicleId + "." + relatedType + ".VI." + applicationId + "." + _detailAppId + "." + _docId + _ext);

            DisplayFilename = _downloadedFilename + HTML_FILE_EXT;

            Title = viSummary.Element("Document").Element("Caption").Value;
            if (string.IsNullOrEmpty(Title))
            {//We'll just use the image name if the website didn't specify the image's caption.
                Title = viSummary.Element("DisplayName").Value;
                // Qualifiers are sorted by their numeric Sequence; a Sequence that is not an
                // integer makes int.Parse throw.
                foreach (var qual in viSummary.Element("Qualifiers").Elements("QualifierInfo").OrderBy(x => int.Parse(x.Element("Sequence").Value)))
                {
                    Title += " - " + qual.Element("Description").Value;
                }
            }

            // The counter given by the caller becomes the document id, so ids are only unique if
            // the caller passes distinct counters.
            WinDocId = counter.ToString();
        }

        internal void DownloadVectorImage(WS.WSClient wsClient) 
        {
            lock (_writeLockObject)
            {
                // The raw file must exist at _downloadedFilename before the conversion callback
                // runs, because both callbacks open that path.
                wsClient.DownloadVectorImage(_baseVehicleId, "", _docId, _downloadedFilename);

                Action<FileStream> callbackMethod = GetImageConversionCallbackMethod();

                // If WrappedFilename already exists, StreamFileWithLock gets no stream and skips
                // the callback, so an existing PNG is reused.
                WFileUtils.StreamFileWithLock(WrappedFilename, callbackMethod);
            }
        }

        internal void DownloadVectorImageDetails(WS.WSClient wsClient)
        {
            lock (_writeLockObject)
            {
                Action<FileStream> callbackMethod = new Action<FileStream>((fsOut) =>
                    {
                        string details = wsClient.DownloadVectorImageDetails(_baseVehicleId, "", _detailAppId);
                        XDocument responseDoc = XDocument.Parse(details);
                        // Only one part-vector application is handled; a response with more than
                        // one aborts the whole page.
                        if (responseDoc.Descendants("PartVectorApp").Count() > 1)
                        {
                            throw new Exception("Multiple part vectors in a single file are not supported.");
                        }
                        // Part layers are grouped by reference label, and labels are left-padded
                        // to five digits so they sort numerically, for example "2" becomes "00002"
                        // and comes before "00010".
                        var groupedPartDetails = responseDoc.Descendants("PartVectorLayerApp")
                            .GroupBy(p => p.Element("AssetReference").Element("Reference").Value)
                            .OrderBy(g => g.Key.PadLeft(5, '0'));
                        foreach (var group in groupedPartDetails)
                        {
                            // Duplicate names within one reference are dropped, and the rest are
                            // joined with " ; " after the first.
                            var partNames = group.Select(p => GetFullPartName(p)).Distinct();
                            fsOut.Append("<div>" + group.Key + ". " + partNames.First());
                            for (int i = 1; i < partNames.Count(); i++)
                            {
                                fsOut.Append(" ; " + partNames.ElementAt(i));
                            }
                            fsOut.Append("</div>");
                        }
                    });
                HtmlGenerator.CreateHtmlWrapper(WrappedFilename, DisplayFilename, Title, callbackMethod, _displayAutoSizedHtml);
            }
        }

        private string GetFullPartName(XElement partApp)
        {
            // Part numbers are listed in parentheses; with P1 and P2 the text starts "(P1, P2) ",
            // and with none it is "() ".
            string s = "(";
            foreach (var refPartNum in partApp.Element("AssetReference").Element("ReferencePartNumbers").Elements("ReferencePartNumber"))
            {
                s += refPartNum.Element("PartNumber").Value + ", ";
            }
            s = s.TrimEnd(',', ' ') + ") ";

            var tax = partApp.Element("Taxonomy");
            if (tax != null)
            {
                var taxName = tax.Elements("LiteralName").FirstOrDefault();
                if (taxName != null)
                {
                    s += taxName.Value;
                }
            }
            var oemComp = partApp.Element("OEMComponentInfo").Elements("Description").FirstOrDefault();
            if (oemComp != null)
            {
                // s always holds at least the parenthesised prefix, so the comma is added whenever
                // an OEM description exists.
                if (!string.IsNullOrEmpty(s))
                {
                    s += ", ";
                }
                s += oemComp.Value;
            }
            foreach (var qual in partApp.Element("Qualifiers").Elements("QualifierInfo").OrderBy(x => int.Parse(x.Element("Sequence").Value)))
            {
                s += " - " + qual.Element("Description").Value;
            }
            var position = partApp.Elements("Position").FirstOrDefault();
            if (position != null)
            {
                var posName = position.Elements("Name").FirstOrDefault();
                if (posName != null && !string.IsNullOrEmpty(posName.Value))
                {
                    // The position name is wrapped in em tags because this text is written
                    // straight into the HTML page.
                    s += " <em>" + posName.Value + "</em>";
                }
            }

            return s;
        }

        private Action<FileStream> GetImageConversionCallbackMethod()
        {
            Action<FileStream> callbackMethod;
            if (_ext == SVG_FILE_EXT)
            {
                callbackMethod = new Action<FileStream>((fsOut) =>
                {
                    var img = Svg.SvgDocument.Open(_downloadedFilename);
                    // The aspect ratio keeps the proportions when rendering: a 1000x500 SVG has a
                    // ratio of 2, is drawn 3500 wide and gets a height of 1750.
                    var ar = (float)img.Width / (float)img.Height;
                    int width = (int)Math.Max((float)img.Width, 3500);
                    var bitmap = img.Draw(width, (int)(width / ar));
                    bitmap.Save(fsOut, System.Drawing.Imaging.ImageFormat.Png);
                });
            }
            else //images such as jpg, gif
            {
                callbackMethod = new Action<FileStream>((fsOut) =>
                {
                    // Raster formats are only re-encoded as PNG at their own size.
                    using (var img = System.Drawing.Image.FromFile(_downloadedFilename))
                    {
                        img.Save(fsOut, System.Drawing.Imaging.ImageFormat.Png);
                    }
                });
            }

            return callbackMethod;
        }
    }
}
