using System.Runtime.InteropServices;
using System.Xml.Xsl;
using mellarel.Docs;
using mellarel.WS;
using log4net;

namespace mellarel
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("0FA22310-6DB3-46DD-B4AD-3F54E6DC8274")]
    public interface IMellarelClientEvents
    {
        void VehicleImageReturned(string imageFilename, int queryId);

        void VehiclesRequestReturned(int queryId);

        void TaxonomiesReturned(string outFilename, int queryId);

        void MaintenanceSchedulesNavigationReturned(string outFilename, int queryId);

        void MaintenanceSchedulesLookupReturned(string outFilename, int queryId);

        void DocumentsViaDetailReturned(string outFilenames, string detailTitle, int queryId);

        void DTCReferenceSetReturned(string outFilenames, string fileTitles, int queryId);

        void FollowLinkReturned(string outFilename, bool isFile, int queryId);

        void FollowDocumentLinkReturned(string documentName, string outFilename, int queryId);

        void SummariesReturned(string outFilename, int queryId);

        void RecallsReturned(string outFilename, int recallCount, int queryId);

        void DetailsReturned(string outFilename, int queryId);
        
        void YearsReturned(int queryId);

        void MakesReturned(int queryId);

        void ModelsReturned(int queryId);

        void EnginesReturned(int queryId);

        void CountriesReturned(int queryId);

        void ExceptionThrown(string exceptionText, int queryId);

        void TestReturned(bool success, string failureText, int queryId);

        void VectorImagesReturned(string outFilenames, string fileTitles, int queryId, int summaryQueryId);

        void AutoNavRequestReturned(bool success, string criteriaUsed, int queryId);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("4B521367-74BB-4631-9775-9A4848DB0639")]
    public interface IMellarelClient
    {
        void SetSettings(Settings settings);

        void RequestVehiclesByVin(string vin, bool limitByEWT, int queryId);
        void RequestVehiclesByTerm(string term, bool limitByEWT, int queryId);
        void RequestVehiclesByPartialVehicle(MotorVehicle vehicle, bool limitByEWT, int queryId);
        void RequestAutoNavigation(string vin, string description, bool limitByEWT, int queryId);
        MotorVehicle[] Vehicles { get; }

        void RequestVehicleImage(MotorVehicle vehicle, int queryId);
        void FollowLink(MotorVehicle vehicle, string link, string requestedFilename, bool returnOnFinish, int queryId);
        void FollowDocumentLink(MotorVehicle vehicle, string link, string documentName, int queryId);
        void RequestSummariesRelatedTo(MotorVehicle vehicle, string applicationId, string ofType, string relatedToType, int queryId, string title);
        void RequestSummariesBySearchTerm(MotorVehicle vehicle, string ofType, string searchTerm, int queryId, string extraInfo);

        void RequestDocumentsViaDetail(string detailLink, RelatedDocsHandler docsHandler, int queryId);
        void RequestTaxonomies(MotorVehicle vehicle, string requestorType, int queryId);
        void RequestMaintenanceSchedulesNavigation(MotorVehicle vehicle, string severity, int queryId);
        void RequestMaintenanceSchedulesLookup(MotorVehicle vehicle, string lookupType, string lookupText, string severity, int queryId);
        void RequestSummaries(MotorVehicle vehicle, string systemId, string groupId, string requestorType, int queryId, string title);
        void RequestDetails(MotorVehicle vehicle, string ofType, string applicationId, string systemId, string groupId, int queryId, bool isOptionalWorkTime);
        void RequestDTCReferenceSet(MotorVehicle vehicle, string applicationId, RelatedDocsHandler docsHandler, int queryId);
        void RequestDTCSAESystemTests(MotorVehicle vehicle, string testIdCombos, RelatedDocsHandler docsHandler, int queryId);
        void RequestRecalls(MotorVehicle vehicle, int queryId);


        void RequestYears(int queryId);
        string[] Years { get; }

        void RequestMakes(MotorVehicle vehicle, int queryId);
        Make[] Makes { get; }

        void RequestModels(MotorVehicle vehicle, int queryId);
        Model[] Models { get; }

        void RequestEngines(MotorVehicle vehicle, int queryId);
        Engine[] Engines { get; }

        void RequestCountries(MotorVehicle vehicle, int queryId);
        Country[] Countries { get; }
        void RequestTest(int queryId);
        void RequestVectorImages(MotorVehicle vehicle, string applicationId, string relatedType, RelatedDocsHandler docsHandler, int queryId, int summaryQueryId);
        bool CanConnect(bool silent);
    }

    
}
