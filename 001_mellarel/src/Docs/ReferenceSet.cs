/*
 * Builds the file entries for one reference-set application from its XML. A caption prefix comes
 * from the item code and description, or from the set's caption when there is no Item. Each
 * ContentDocument then becomes a MellarelFileInfo, in Sequence order. All parsing happens in the
 * constructor, so a missing required element surfaces there as a NullReferenceException. Title
 * reuses the first entry's detail title, or "" when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using mellarel.WS;

namespace mellarel.Docs
{
    class ReferenceSet
    {
        private string _tempPath;

        public string ApplicationId { get; private set; }
        public string Title
        {
            get
            {
                if (FileInfos != null && FileInfos.Count != 0)
                {
                    return FileInfos[0].DetailTitle;
                }

                return "";
            }
        }

        public List<MellarelFileInfo> FileInfos { get; private set; }

        public ReferenceSet(XElement dtcApp, string tempPath)
        {
            _tempPath = tempPath;

            ApplicationId = dtcApp.Element("ApplicationID").Value;
            string itemName = dtcApp.Element("Item") == null ? "" : dtcApp.Element("Item").Element("Code").Value + " - " + dtcApp.Element("Item").Element("Description").Value;
            FileInfos = GetDTCRefSetDocInfos(dtcApp, itemName);
        }

        private List<MellarelFileInfo> GetDTCRefSetDocInfos(XElement dtcApp, string itemName)
        {
            List<MellarelFileInfo> dtcInfos = new List<MellarelFileInfo>();

            XElement xExhibit = dtcApp.Element("ReferenceSet");
            // Example: item code A1 and description Pump give 'A1 - Pump - '. With no Item, the
            // set's Caption is used instead. Adding the Type description gives 'A1 - Pump -
            // Diagram'.
            if (itemName != "")
            {
                itemName += " - ";
            }
            else
            {
                itemName = xExhibit.Element("Caption").Value + " - ";
            }
            string exhibitCaption = itemName + xExhibit.Element("Type").Element("Description").Value;

            // Sequence is sorted numerically, so 10 follows 2. A non-integer Sequence makes
            // int.Parse throw FormatException. seq then renumbers from 0 in the sorted order,
            // whatever the stored values are.
            IEnumerable<XElement> docs = from doc in xExhibit.Element("Documents").Elements("ContentDocument") orderby int.Parse(doc.Element("Sequence").Value) select doc;
            int seq = 0;
            foreach (XElement doc in docs)
            {
                string documentLink = doc.Element("Links").Element("Link").Element("Href").Value;
                string detailTitle = exhibitCaption;
                // Notes are skipped when blank or whitespace, but Caption only when empty, so a
                // whitespace caption still adds ' : '. Example: 'A1 - Pump - Diagram - Rear : Fig
                // 2'.
                if (!string.IsNullOrWhiteSpace(doc.Element("Notes").Value))
                {
                    detailTitle += " - " + doc.Element("Notes").Value;
                }
                if(!string.IsNullOrEmpty(doc.Element("Caption").Value))
                {
                    detailTitle += " : " + doc.Element("Caption").Value;
                }
                string documentType = doc.GetFileExtension();

                MellarelFileInfo dtcInfo = new MellarelFileInfo(documentLink, _tempPath, detailTitle, exhibitCaption, documentType, seq++, true);
                dtcInfos.Add(dtcInfo);
            }

            return dtcInfos;
        }
    }
}
