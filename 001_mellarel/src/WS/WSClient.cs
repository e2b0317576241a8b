/*
 * Wraps a vehicle-information web service. Each lookup builds a versioned path and query string,
 * and DoHttpRequest signs a GET with AuthGenerator and copies the reply to a stream, optionally
 * through WSCache. Endpoints that page their results go through DownloadWithPaging, which requests
 * pageIndex 0, 1, ... until AppendPage finds no more items, then joins the pages into one XML
 * string. Year, make, model, engine, country and search replies are parsed into objects, while
 * content lookups return raw XML and images are streamed into files under the settings' temp path.
 * The only shared state is the Settings object given at construction, which every request reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using DotNetInterfaceUtilities;
using DotNetInterfaceUtilities.UI;
using System.Threading.Tasks;
using System.Xml.Linq;
using mellarel.Docs;
using log4net;

namespace mellarel.WS
{
    public class WSClient
    {
        /// <summary>
        /// DownloadWithPaging and AppendPage use this text's length to cut it from later pages and
        /// to place the wrapper, so every page must begin with exactly this declaration.
        /// </summary>
        public const string XML_PREFIX = "<?xml version=\"1.0\"?>";
        /// <summary>
        /// Used only when more than one page was fetched, so that the joined page roots sit under a
        /// single root element.
        /// </summary>
        public const string XML_WRAPPER_START = "<XMLWrapper>";
        public const string XML_WRAPPER_STOP = "</XMLWrapper>";
        public const string MILEAGE_INTERVAL_LOOKUP = "Miles";
        /// <summary>
        /// DoMaintenanceSchedulesLookup switches on this value; any other lookup type, such as
        /// MILEAGE_INTERVAL_LOOKUP, becomes a timeline path segment.
        /// </summary>
        public const string INDICATOR_LOOKUP = "Indicator";

        private const string POST = "POST";
        private const string GET = "GET";
        /// <summary>
        /// DoHttpRequest prefixes this to any path that does not already start with "/v".
        /// </summary>
        private const string DEFAULT_API_VERSION = "/v1";
        private const int MAX_RETRIES = 500;
        private const int RETRY_WAIT_MS = 10;

        private static readonly ILog log = Logger.GetLog(typeof(WSClient));

        /// <summary>
        /// Supplies the root URL, keys, cache flag and temp path; it is assigned only in the
        /// constructor.
        /// </summary>
        private Settings _settings = null;

        internal WSClient(Settings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Uses the years lookup as a connection probe. Any exception, whether from the network,
        /// authorization or XML parsing, yields false, and the message box appears only when silent
        /// is false.
        /// </summary>
        internal bool CanConnect(bool silent)
        {
            try
            {
                GetYears();
                return true;
            }
            catch (Exception ex)
            {
                if (!silent)
                {
                    CenteredMessageBox.Show(ex.Message, "Test Failed");
                }
                return false;
            }
        }

        internal string[] GetYears()
        {
            string response = DoHttpRequest("/Information/YMME/Years", "?withRel=EWT"); 
            List<string> years = GetYearsFromXml(response);
            return years.ToArray();
        }

        internal List<Make> GetMakes(string year)
        {
            // The year and make ID are placed in the path without escaping, so they must already
            // be URL-safe.
            string response = DoHttpRequest("/Information/YMME/Years/" + year + "/Makes", "?withRel=EWT");
            return GetMakesFromXml(response);
        }

        internal List<Model> GetModels(string year, string makeId)
        {
            string response = DoHttpRequest("/Information/YMME/Years/" + year + "/Makes/" + makeId + "/Models", "?withRel=EWT");
            return GetModelsFromXml(response);
        }

        internal List<Country> GetCountries(string year, string makeId, string modelId, string subModelId, string engineId)
        {
            // Engine and submodel go in the query string here, and no withRel filter is sent.
            string response = DoHttpRequest("/Information/YMME/Years/" + year + "/Makes/" + makeId + "/Models/" + modelId + "/Vehicles", "?EN=" + engineId + "&SM=" + subModelId);
            return GetCountriesFromXml(response);
        }

        /// <summary>
        /// A null vehicle works here because the query string always starts with "?VIN=", so
        /// DownloadWithPaging never falls back to the vehicle's parameters. The results are sorted
        /// by Description.
        /// </summary>
        internal MotorVehicle[] GetVehiclesByVin(string vin, bool limitByEWT)
        {
            string urlParamString = "?VIN=" + vin;
            if (limitByEWT)
                urlParamString += "&withRel=EWT";
            string response = DownloadWithPaging(null, "/Information/Vehicles/Search/ByVIN", urlParamString);
            return GetSearchVehiclesFromXml(response).OrderBy(v => v.Description).ToArray();
        }

        internal MotorVehicle[] GetVehiclesByTerm(string term, bool limitByEWT)
        {
            // The term is escaped because free text can hold spaces and reserved characters; the
            // VIN is sent as given.
            string urlParamString = "?SearchTerm=" + Uri.EscapeDataString(term);
            if (limitByEWT)
                urlParamString += "&withRel=EWT";
            string response = DownloadWithPaging(null, "/Information/Vehicles/Search/ByTerm", urlParamString);
            return GetSearchVehiclesFromXml(response).OrderBy(v => v.Description).ToArray();
        }

        /// <summary>
        /// The empty query string makes DownloadWithPaging use vehicle.GetQueryParamsBase(), and
        /// the joined pages are handed to the vehicle to parse.
        /// </summary>
        internal void PopulateValidVehicleConfigurations(MotorVehicle vehicle)
        {
            string urlPath = "/Information/Vehicles/Attributes/BaseVehicleID/" + vehicle.BaseVehicleId + "/Vehicles/Attributes/Configurations";
            string response = DownloadWithPaging(vehicle, urlPath, "");
            vehicle.PopulateValidMinorAttributes(response);
        }

        /// <summary>
        /// Makes two requests: the VehicleImages index selects the first document, then that
        /// document's bytes are streamed to TempPath as
        /// "&lt;BaseVehicleId&gt;.&lt;DocumentID&gt;&lt;extension&gt;". Returns the full path, or
        /// an empty string when the index has no document or any step throws (the exception is
        /// logged first).
        /// </summary>
        internal string GetVehicleImage(MotorVehicle vehicle)
        {
            try
            {
                string urlPath = UrlPrefix(vehicle.BaseVehicleId) + "Details/Of/VehicleImages";
                string urlParamString = vehicle.GetQueryParamsBase();
                string xmlData = DoHttpRequest(urlPath, urlParamString);
                string vehicleDocumentId = "";
                string filename = ParseVehicleImageFilename(xmlData, ref vehicleDocumentId);
                if (!string.IsNullOrEmpty(filename))
                {
                    filename = Path.Combine(_settings.TempPath, vehicle.BaseVehicleId + "." + filename);
                    // The callback writes the response body straight into the locked file stream,
                    // so the image never passes through a string.
                    WFileUtils.StreamFileWithLock(filename, 
                        (fsOut) => DoHttpRequest(UrlPrefix(vehicle.BaseVehicleId) + "Documents/Of/VehicleImages/" + vehicleDocumentId, vehicle.GetQueryParamsBase(), fsOut), true);
                    return filename;
                }
                return "";
            }
            catch (Exception ex)
            {
                log.Error(ex.Message + ex.StackTrace);
                return "";
            }
        }

        #region Taxonomies

        internal string GetTaxonomiesForVehicle(MotorVehicle vehicle, string requestorType)
        {
            // resultType=List is added to the vehicle's base parameters, and the XML is returned
            // unparsed.
            string urlParamsBase = vehicle.GetQueryParamsBase() + "&resultType=List";
            string response = DoHttpRequest(UrlPrefix(vehicle.BaseVehicleId) + "Taxonomies/Of/" + requestorType, urlParamsBase);
            return response;
        }

        #endregion

        #region Maintenance Schedule

        internal string GetMaintenanceScheduleIntervalSummaries(MotorVehicle vehicle, string intervalType, string severity)
        {
            // Severity is appended as given, and intervalType becomes the last path segment.
            string urlParamsBase = vehicle.GetQueryParamsBase() + "&Severity=" + severity;
            string response = DoHttpRequest(UrlPrefix(vehicle.BaseVehicleId) + "Summaries/Of/MaintenanceSchedules/Intervals/" + intervalType, urlParamsBase);
            return response;
        }

        internal string GetMaintenanceScheduleIndicatorSummaries(MotorVehicle vehicle, string severity)
        {
            string urlParamsBase = vehicle.GetQueryParamsBase() + "&Severity=" + severity;
            string response = DoHttpRequest(UrlPrefix(vehicle.BaseVehicleId) + "Summaries/Of/MaintenanceSchedules/Indicators", urlParamsBase);
            return response;
        }

        /// <summary>
        /// For lookupType "Miles" and lookupText "30000" the path ends in Timeline/At/Miles/30000;
        /// for "Indicator" it ends in Indicators/ followed by the text.
        /// </summary>
        internal string DoMaintenanceSchedulesLookup(MotorVehicle vehicle, string lookupType, string lookupText, string severity)
        {
            string urlParamsBase = vehicle.GetQueryParamsBase() + "&Severity=" + severity;
            string result = UrlPrefix(vehicle.BaseVehicleId);
            if (lookupType == INDICATOR_LOOKUP)
                result += "Details/Of/MaintenanceSchedules/Indicators/" + lookupText;
            else
                result += "Details/Of/MaintenanceSchedules/Timeline/At/" + lookupType + "/" + lookupText;

            string response = DoHttpRequest(result, urlParamsBase);
            return response;
        }

        #endregion

        #region Part Catalog

        internal string GetSummaries(MotorVehicle vehicle, string systemId, string groupId, string ofType)
        {
            // The parameter names depend on ofType: for "WiringDiagrams" with systemId 5 and
            // groupId 7 this adds "&SAESubjectID=5&SAESystemID=7". An empty groupId leaves the
            // group filter out.
            string urlParamsBase = vehicle.GetQueryParamsBase() + "&" + GetSystemPrefix(ofType) + "=" + systemId;
            if (!String.IsNullOrEmpty(groupId))
            {
                urlParamsBase += "&" + GetGroupPrefix(ofType) + "=" + groupId;
            }
            string xml = DownloadWithPaging(vehicle, UrlPrefix(vehicle.BaseVehicleId) + "Summaries/Of/" + ofType, urlParamsBase);
            return xml;
        }

        internal string GetSummariesRelatedTo(MotorVehicle vehicle, string applicationId, string ofType, string relatedToType)
        {
            string result = UrlPrefix(vehicle.BaseVehicleId);
            result += "Summaries/Of/" + ofType + "/RelatedTo/" + relatedToType + "/" + applicationId;
            // The empty query string makes DownloadWithPaging use the vehicle's base parameters.
            string xml = DownloadWithPaging(vehicle, result, "");
            return xml;
        }

        internal string GetSummariesBySearchTerm(MotorVehicle vehicle, string ofType, string searchTerm)
        {
            string uri = UrlPrefix(vehicle.BaseVehicleId) + "Summaries/Of/" + ofType;
            string paramsBase = vehicle.GetQueryParamsBase();
            // A null, empty or whitespace term is left out, so only the base parameters are sent.
            if (!String.IsNullOrWhiteSpace(searchTerm)) paramsBase += "&SearchTerm=" + Uri.EscapeDataString(searchTerm);
            string xml = DownloadWithPaging(vehicle, uri, paramsBase);
            return xml;
        }

        internal string GetDetails(MotorVehicle vehicle, string applicationId, string ofType)
        {
            string result = UrlPrefix(vehicle.BaseVehicleId);
            result += "Details/Of/" + ofType + "/" + applicationId;
            string xml = DownloadWithPaging(vehicle, result, "");
            return xml;
        }

        internal string GetVectorImageSummaries(MotorVehicle vehicle, string applicationId, string relatedType, out string requestParams)
        {
            // Returned through requestParams so that DownloadVectorImage and
            // DownloadVectorImageDetails can send the same query as this summary request.
            requestParams = vehicle.GetQueryParamsBase();
            string uri = UrlPrefix(vehicle.BaseVehicleId);
            uri += "Summaries/Of/PartVectorIllustrations/RelatedTo/" + relatedType + "/" + applicationId;
            string xml = DoHttpRequest(uri, requestParams);
            return xml;
        }

        internal void DownloadVectorImage(string baseVehicleId, string requestParams, string docId, string filename)
        {
            DownloadFileAtLink(UrlPrefix(baseVehicleId) + "Documents/Of/PartVectorIllustrations/" + docId, requestParams, filename);
        }

        internal string DownloadVectorImageDetails(string baseVehicleId, string requestParams, string detailId)
        {
            string xml = DoHttpRequest(UrlPrefix(baseVehicleId) + "Details/Of/PartVectorIllustrations/" + detailId, requestParams);
            return xml;
        }

        internal string DownloadOEMComponentInfo(string baseVehicleId, string appId, string docId)
        {
            // Sent with no query string at all, unlike the vehicle content calls.
            string xml = DoHttpRequest(UrlPrefix(baseVehicleId) + "Details/Of/WiringDiagrams/" + appId + "/Documents/" + docId + "/OEMComponents", "");
            return xml;
        }

        #endregion

        #region WebClient

        internal string GetBaseVehicleId(string year, string makeId, string modelId)
        {
            string response = DoHttpRequest($"/Information/YMME/Years/{year}/Makes/{makeId}/Models/{modelId}/BaseVehicle", "");
            // Takes the first BaseVehicleID element found anywhere in the reply; a reply without
            // one ends in an exception.
            return GetBaseVehicleIdFromXml(response);

        }

        internal List<Engine> GetEngines(string year, string makeId, string modelId, string subModelId)
        {
            // The submodel narrows the engine list, and withRel=EWT is added.
            string response = DoHttpRequest("/Information/YMME/Years/" + year + "/Makes/" + makeId + "/Models/" + modelId + "/Engines", "?SM=" + subModelId + "&withRel=EWT");
            return GetEnginesFromXml(response);
        }

        internal string GetSAESupportingTests(MotorVehicle vehicle, string saeSubjectId, string saeSystemId)
        {
            // Here the subject and system IDs are path segments, not query parameters as they are
            // in GetSummaries.
            string endPoint = UrlPrefix(vehicle.BaseVehicleId) + "Details/Of/DiagnosticTroubleCodes/SupportingTests/In/Taxonomy/SAESubject/" + saeSubjectId + "/SAESystem/" + saeSystemId;
            string xml = DoHttpRequest(endPoint, vehicle.GetQueryParamsBase());
            return xml;
        }


        #endregion // WebClient

        #region IDownloadManager

        /// <summary>
        /// A non-negative index means the link names a file: it is saved under TempPath and the
        /// local path is returned. A negative index fetches the link as paged XML using the
        /// vehicle's base parameters and returns that text.
        /// </summary>
        internal string FollowLink(MotorVehicle vehicle, string link, int index)
        {
            string filename = "";
            string queryParams = vehicle.GetQueryParamsBase();

            if (index >= 0)
            {
                // The name is built from the link before its extension is cut, so the saved file
                // keeps the extension; index + 13 is the start position handed to
                // GetFilenameFromLink.
                filename = GetFilenameFromLink(link, vehicle.BaseVehicleId, index + 13);
                filename = Path.Combine(_settings.TempPath, filename);
                if (link.Contains('.'))
                    link = link.Substring(0, link.LastIndexOf('.'));  // remove extension
                DownloadFileAtLink(link, queryParams, filename);
                return filename;
            }
            else
            {
                string response = DownloadWithPaging(vehicle, link);
                return response;
            }
        }

        /// <summary>
        /// Buffers the reply in memory, then reads it back as text.
        /// </summary>
        internal string DoHttpRequest(string urlPath, string urlParamString)
        {
            using (Stream stream = new MemoryStream())
            {
                DoHttpRequest(urlPath, urlParamString, stream);

                // Writing left the position at the end; without rewinding, ReadToEnd would return
                // an empty string.
                stream.Position = 0;
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        internal void DoHttpRequest(string urlPath, string urlParamString, Stream outStream)
        {
            // Normalises the path: "Information/YMME/Years" becomes "/Information/YMME/Years" and
            // then "/v1/Information/YMME/Years". Any path already starting with "/v" keeps its own
            // prefix.
            if (!urlPath.StartsWith("/"))
                urlPath = "/" + urlPath;

            if (!urlPath.StartsWith("/v"))
                urlPath = DEFAULT_API_VERSION + urlPath;

            // The normalised path and the query string form the cache key; when GetFile returns
            // true, the method returns at once and no request is made.
            if (_settings.UseCache && WSCache.GetFile(urlPath, urlParamString, outStream))
                return;

            // The query string is appended as given, so it must carry its own leading "?" or be
            // empty.
            WebRequest request = WebRequest.Create(_settings.WSRootUrl + urlPath + urlParamString);
            request.Method = GET;
            DateTime utcDate;
            // Only the path is signed, not the root URL or the query string. The returned time is
            // sent as the Date header so that it matches the epoch inside the signature.
            request.Headers.Add(HttpRequestHeader.Authorization, AuthGenerator.GetAuthorizationHeader(_settings.PrivateKey, _settings.PublicKey, GET, urlPath, out utcDate));
            ((HttpWebRequest)request).Date = utcDate;
            ((HttpWebRequest)request).AutomaticDecompression = DecompressionMethods.GZip;
            request.Timeout = 5000000;

            WebResponse response = null;

            try
            {
                response = request.GetResponse();
            }
            catch (WebException ex)
            {
                log.Error(ex.Message + ex.StackTrace);
                // When the error reply has a body, it is logged and thrown as a plain Exception
                // whose message is the parsed short and long description, or the raw body. When
                // there is no body, the original WebException is rethrown.
                using (WebResponse errors = ex.Response)
                {
                    if (errors != null)
                    {
                        using (Stream stream = errors.GetResponseStream())
                        {
                            if (stream != null)
                            {
                                using (StreamReader reader = new StreamReader(stream))
                                {
                                    string errText = reader.ReadToEnd();
                                    if (!string.IsNullOrEmpty(errText))
                                    {
                                        log.Error(errText);
                                        throw new Exception(TryParseErrorText(errText));
                                    }
                                }
                            }
                        }
                    }
                }
                throw;  // just re-throw; the web error didn't contain an XML message to pass up.
            }

            using (Stream responseStream = response.GetResponseStream())
            {
                if (_settings.UseCache)
                {
                    // If the output stream can be read back, the body is copied into it and that
                    // same stream goes to the cache. Otherwise the body is first buffered in
                    // memory, so the cache gets a readable copy while the caller's stream still
                    // receives every byte.
                    if (outStream.CanRead)
                    {
                        responseStream.CopyTo(outStream);
                        WSCache.UpdateCache(urlPath, urlParamString, outStream);
                    }
                    else
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            responseStream.CopyTo(memStream);

                            memStream.Position = 0;
                            memStream.CopyTo(outStream);
                            WSCache.UpdateCache(urlPath, urlParamString, memStream);
                        }
                    }
                }
                else
                    responseStream.CopyTo(outStream);
            }
        }

        internal void DownloadFileAtLink(string link, string requestParams, string filename)
        {
            WFileUtils.StreamFileWithLock(filename, (fsOut) => DoHttpRequest(link, requestParams, fsOut), true);
        }

        /// <summary>
        /// Downloads run in parallel, with each info calling back into this client. Names and
        /// titles are then joined with "|" in list order, not finish order: two infos named a.png
        /// and b.png give "a.png|b.png", and an empty list gives empty strings.
        /// </summary>
        internal void DownloadFiles(List<MellarelFileInfo> infos, out string names, out string titles)
        {
            Parallel.ForEach(infos, info => { info.DownloadImage(this); });
            names = infos.Count() == 0 ? "" : infos[0].DisplayFilename;
            titles = infos.Count() == 0 ? "" : infos[0].Title;
            for (int i = 1; i < infos.Count(); i++)
            {
                names += "|" + infos[i].DisplayFilename;
                titles += "|" + infos[i].Title;
            }
        }

        #endregion // IDownloadManager

        #region Implementation

        /// <summary>
        /// vehicle is read only when paramsBase is null or empty, so callers that pass their own
        /// parameters may pass null. Each request adds "&amp;pageIndex=n", starting from 0, until
        /// AppendPage reports no more pages; a single page is returned as is.
        /// </summary>
        private string DownloadWithPaging(MotorVehicle vehicle, string url, string paramsBase = "")
        {
            string queryParamsBase = String.IsNullOrEmpty(paramsBase) ? vehicle.GetQueryParamsBase() : paramsBase;
            StringBuilder fullResponse = new StringBuilder("");
            bool morePages = true;
            int pageIndex = 0;
            string response = "";
            while (morePages)
            {
                string queryParamsWithPaging = queryParamsBase + "&pageIndex=" + pageIndex;
                response = DoHttpRequest(url, queryParamsWithPaging);
                AppendPage(fullResponse, response, out morePages);
                pageIndex++;
            }
            // The wrapper start goes right after the declaration and the end tag at the very end,
            // giving one root over all page roots; without it the joined text would have several
            // roots and would not parse as one document.
            if (pageIndex > 1) // i.e. if there was more than one page
            {
                fullResponse.Insert(XML_PREFIX.Length, XML_WRAPPER_START);
                fullResponse.Append(XML_WRAPPER_STOP);
            }
            return fullResponse.ToString();
        }

        private void AppendPage(StringBuilder fullResponse, string currentPage, out bool morePages)
        {
            XDocument xDoc = XDocument.Parse(currentPage);
            // Below are the elements we need to check for to see if there is more paging.
            XElement endItem = xDoc.Descendants("EndIndex").FirstOrDefault();
            if (endItem != null)
            {
                int endIdx = Convert.ToInt32(endItem.Value);
                int totalCnt = Convert.ToInt32(xDoc.Descendants("TotalItemCount").First().Value);
                // With TotalItemCount 250 and EndIndex 99, 250 > 100, so another page follows;
                // with EndIndex 249, 250 > 250 is false and paging stops. A page without EndIndex
                // ends paging, and a page with EndIndex but no TotalItemCount throws.
                morePages = totalCnt > endIdx + 1;
            }
            else
                morePages = false;

            // The first page keeps its declaration; later pages lose exactly XML_PREFIX.Length
            // characters, which assumes they start with that same declaration.
            if (fullResponse.Length == 0)
                fullResponse.Append(currentPage);
            else
            {
                // Strip off the XMLPrefix (i.e. <?xml version="1.0"?>) when appending subsequent pages
                fullResponse.Append(currentPage.Substring(WSClient.XML_PREFIX.Length));
            }
        }

        /// <summary>
        /// Reads the root VehicleImages element, sets vehicleDocumentId from the first Document,
        /// and returns that ID plus the document's file extension. If the root does not match or
        /// there is no Document, it returns an empty string and leaves vehicleDocumentId unchanged.
        /// </summary>
        private string ParseVehicleImageFilename(string vehicleImagesIndex, ref string vehicleDocumentId)
        {
            string filename = "";
            XDocument response = XDocument.Parse(vehicleImagesIndex);
            IEnumerable<XElement> vehicleImages = response.Elements("VehicleImages");
            if (vehicleImages.Count() > 0)
            {
                XElement xmlTag = vehicleImages.First();
                // Get all the documents - the index shows all the images for this vehicle
                IEnumerable<XElement> documents = xmlTag.Elements("Document");
                if (documents.Count() > 0)
                {
                    // Always get the first image
                    XElement document = documents.First();
                    // Element(...).Value throws if the Document has no DocumentID child.
                    vehicleDocumentId = document.Element("DocumentID").Value;  // used to download the image
                    filename = vehicleDocumentId + document.GetFileExtension();
                }
            }
            return filename;
        }

        private string UrlPrefix(string baseVehicleId)
        {
            // Base vehicle 123 gives
            // "/Information/Vehicles/Attributes/BaseVehicleID/123/Content/"; the trailing slash
            // lets callers append "Summaries/..." or "Details/..." directly.
            return "/Information/Vehicles/Attributes/BaseVehicleID/" + baseVehicleId + "/Content/";
        }

        private List<MotorVehicle> GetSearchVehiclesFromXml(string xmlResponse)
        {
            List<MotorVehicle> vehicles = new List<MotorVehicle>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);
            // GetElementsByTagName matches at any depth in document order, so replies joined under
            // XMLWrapper parse the same way as a single page.
            XmlNodeList rslts = doc.GetElementsByTagName("VehicleSearchItem");
            foreach (XmlElement elem in rslts)
            {
                vehicles.Add(new MotorVehicle(elem));
            }
            return vehicles;
        }

        private List<string> GetYearsFromXml(string xmlResponse)
        {
            List<string> years = new List<string>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);
            // Each Year element's text becomes one entry, with no duplicate removal or sorting.
            XmlNodeList rslts = doc.GetElementsByTagName("Year");
            foreach (XmlElement elem in rslts)
            {
                years.Add(elem.InnerText);
            }
            return years;
        }

        private List<Make> GetMakesFromXml(string xmlResponse)
        {
            List<Make> makes = new List<Make>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);
            XmlNodeList rslts = doc.GetElementsByTagName("VehicleMake");
            foreach (XmlElement elem in rslts)
            {
                makes.Add(new Make(elem, true));
            }
            return makes;
        }

        private List<Model> GetModelsFromXml(string xmlResponse)
        {
            List<Model> models = new List<Model>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);
            XmlNodeList rslts = doc.GetElementsByTagName("VehicleModelItem");
            foreach (XmlElement elem in rslts)
            {
                models.Add(new Model(elem, false));
            }
            return models;
        }

        private List<Engine> GetEnginesFromXml(string xmlResponse)
        {
            List<Engine> engines = new List<Engine>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);
            XmlNodeList rslts = doc.GetElementsByTagName("EngineInfo");
            foreach (XmlElement elem in rslts)
            {
                engines.Add(new Engine(elem, false));
            }
            return engines;
        }

        private List<Country> GetCountriesFromXml(string xmlResponse)
        {
            List<Country> countries = new List<Country>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);
            XmlNodeList rslts = doc.GetElementsByTagName("Vehicle");
            foreach (XmlElement elem in rslts)
            {
                countries.Add(new Country(elem, false));
            }
            return countries;
        }

        /// <summary>
        /// Builds "&lt;baseVehicleId&gt;.&lt;middle&gt;.&lt;last segment&gt;", where the middle
        /// runs from indexOfDocuments up to the last slash. For link "p/q/7/img.svg", start 4 and
        /// ID 99 this gives "99.7.img.svg". A start past the last slash throws.
        /// </summary>
        private string GetFilenameFromLink(string link, string baseVehicleId, int indexOfDocuments)
        {
            int indexOfFilename = link.LastIndexOf('/');
            string filename = baseVehicleId + "." + link.Substring(indexOfDocuments, indexOfFilename - indexOfDocuments) + "." + link.Substring(indexOfFilename + 1);
            return filename;
        }

        private string GetBaseVehicleIdFromXml(string xmlResponse)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);
            return doc.GetElementsByTagName("BaseVehicleID")[0].InnerText;
        }

        /// <summary>
        /// Query parameter names differ by content type; any ofType not listed here gets systemID.
        /// </summary>
        private string GetSystemPrefix(string ofType)
        {
            if (ofType == "DiagnosticTroubleCodes" || ofType == "WiringDiagrams")
                return "SAESubjectID";
            else if (ofType == "TechnicalServiceBulletins")
                return "AutoSystemID";
            else
                return "systemID";
        }

        /// <summary>
        /// Paired with GetSystemPrefix, so for each content type the system and group filters use
        /// matching names; any type not listed gets GroupID.
        /// </summary>
        private string GetGroupPrefix(string ofType)
        {
            if (ofType == "DiagnosticTroubleCodes" || ofType == "WiringDiagrams")
                return "SAESystemID";
            else
                return "GroupID";
        }

        /// <summary>
        /// Returns "short. long" built from the ShortDescription and LongDescription elements. If
        /// the text is not XML, or either element is missing or repeated, Parse or Single throws
        /// and the raw text is returned.
        /// </summary>
        private string TryParseErrorText(string text)
        {
            try
            {
                XDocument response = XDocument.Parse(text);
                string shortDes = response.Descendants("ShortDescription").Single().Value;
                string longDes = response.Descendants("LongDescription").Single().Value;
                return (shortDes + ". " + longDes);
            }
            catch { }

            return text;
        }
        #endregion // Implementation
    }
}
