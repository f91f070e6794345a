namespace GalnoRex.LicenceService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://licensemanager/telbera/dornezo/com/", ConfigurationName="LicenceService.LicenseServicePortType")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    public interface LicenseServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientCompanyLicensesCount_DealerSide", ReplyAction="urn:getClientCompanyLicensesCount_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientCompanyLicensesCount_DealerSideResponse getClientCompanyLicensesCount_DealerSide(getClientCompanyLicensesCount_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:convertLicenceRequestDealerSideToLicence_DealerSide", ReplyAction="urn:convertLicenceRequestDealerSideToLicence_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        convertLicenceRequestDealerSideToLicence_DealerSideResponse convertLicenceRequestDealerSideToLicence_DealerSide(convertLicenceRequestDealerSideToLicence_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerResponsibleForCountry_AnySide", ReplyAction="urn:getDealerResponsibleForCountry_AnySideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerResponsibleForCountry_AnySideResponse getDealerResponsibleForCountry_AnySide(getDealerResponsibleForCountry_AnySideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompanyLicenses_DealerSide", ReplyAction="urn:getIdMapCompanyLicenses_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompanyLicenses_DealerSideResponse getIdMapCompanyLicenses_DealerSide(getIdMapCompanyLicenses_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerObject", ReplyAction="urn:getDealerObjectResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerObjectResponse getDealerObject(getDealerObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:haveDealerCompanyUnpaidProducts_Admin_Side", ReplyAction="urn:haveDealerCompanyUnpaidProducts_Admin_SideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        haveDealerCompanyUnpaidProducts_Admin_SideResponse haveDealerCompanyUnpaidProducts_Admin_Side(haveDealerCompanyUnpaidProducts_Admin_SideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:changePersonCompany_AdminSide", ReplyAction="urn:changePersonCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        changePersonCompany_AdminSideResponse changePersonCompany_AdminSide(changePersonCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addClientToExistngCompany_DealerSide", ReplyAction="urn:addClientToExistngCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addClientToExistngCompany_DealerSideResponse addClientToExistngCompany_DealerSide(addClientToExistngCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getItem_AdminSide", ReplyAction="urn:getItem_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getItem_AdminSideResponse getItem_AdminSide(getItem_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicMailData_ClientSide", ReplyAction="urn:getLicMailData_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicMailData_ClientSideResponse getLicMailData_ClientSide(getLicMailData_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapRejectedLicenses_AdminSide", ReplyAction="urn:getIdMapRejectedLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapRejectedLicenses_AdminSideResponse getIdMapRejectedLicenses_AdminSide(getIdMapRejectedLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerCompany_AdminSide", ReplyAction="urn:getDealerCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerCompany_AdminSideResponse getDealerCompany_AdminSide(getDealerCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addEventLogMessage_AnySide", ReplyAction="urn:addEventLogMessage_AnySideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addEventLogMessage_AnySideResponse addEventLogMessage_AnySide(addEventLogMessage_AnySideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapLicenseProducts_DealerSide", ReplyAction="urn:getIdMapLicenseProducts_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapLicenseProducts_DealerSideResponse getIdMapLicenseProducts_DealerSide(getIdMapLicenseProducts_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAdminMailss_AdminSide", ReplyAction="urn:getAdminMailss_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAdminMailss_AdminSideResponse getAdminMailss_AdminSide(getAdminMailss_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerPerson_DealerSide", ReplyAction="urn:getDealerPerson_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerPerson_DealerSideResponse getDealerPerson_DealerSide(getDealerPerson_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompanyCompanies_DealerSide", ReplyAction="urn:getMyCompanyCompanies_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompanyCompanies_DealerSideResponse getMyCompanyCompanies_DealerSide(getMyCompanyCompanies_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapClientsCompanyLicensesSorting_AdminSide", ReplyAction="urn:getIdMapClientsCompanyLicensesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapClientsCompanyLicensesSorting_AdminSideResponse getIdMapClientsCompanyLicensesSorting_AdminSide(getIdMapClientsCompanyLicensesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:resetpass", ReplyAction="urn:resetpassResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        resetpassResponse resetpass(resetpassRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:haveClientCompanyCommercialLicences_Dealer_Side", ReplyAction="urn:haveClientCompanyCommercialLicences_Dealer_SideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        haveClientCompanyCommercialLicences_Dealer_SideResponse haveClientCompanyCommercialLicences_Dealer_Side(haveClientCompanyCommercialLicences_Dealer_SideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyLimit_AdminSide", ReplyAction="urn:getCompanyLimit_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyLimit_AdminSideResponse getCompanyLimit_AdminSide(getCompanyLimit_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealersPersonsCompanies_AdminSide", ReplyAction="urn:getDealersPersonsCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealersPersonsCompanies_AdminSideResponse getDealersPersonsCompanies_AdminSide(getDealersPersonsCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:generateReadOnlyContainer_DealerSide", ReplyAction="urn:generateReadOnlyContainer_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        generateReadOnlyContainer_DealerSideResponse generateReadOnlyContainer_DealerSide(generateReadOnlyContainer_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMaintenanceRequestsCount_AdminSide", ReplyAction="urn:getMaintenanceRequestsCount_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMaintenanceRequestsCount_AdminSideResponse getMaintenanceRequestsCount_AdminSide(getMaintenanceRequestsCount_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyStuff_AdminSide", ReplyAction="urn:getCompanyStuff_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyStuff_AdminSideResponse getCompanyStuff_AdminSide(getCompanyStuff_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapClientsSorting_DealerSide", ReplyAction="urn:getIdMapClientsSorting_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapClientsSorting_DealerSideResponse getIdMapClientsSorting_DealerSide(getIdMapClientsSorting_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDefaultWelcomeMail_AdminSide", ReplyAction="urn:getDefaultWelcomeMail_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDefaultWelcomeMail_AdminSideResponse getDefaultWelcomeMail_AdminSide(getDefaultWelcomeMail_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:acceptLicense_AdminSide", ReplyAction="urn:acceptLicense_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        acceptLicense_AdminSideResponse acceptLicense_AdminSide(acceptLicense_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getChangeLogs", ReplyAction="urn:getChangeLogsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getChangeLogsResponse getChangeLogs(getChangeLogsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicencesCount", ReplyAction="urn:getLicencesCountResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicencesCountResponse getLicencesCount(getLicencesCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAdminAppVersion", ReplyAction="urn:getAdminAppVersionResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAdminAppVersionResponse getAdminAppVersion(getAdminAppVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyCountry_AnySide", ReplyAction="urn:getCompanyCountry_AnySideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyCountry_AnySideResponse getCompanyCountry_AnySide(getCompanyCountry_AnySideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:haveClientCompanyCommercialLicences_Admin_Side", ReplyAction="urn:haveClientCompanyCommercialLicences_Admin_SideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        haveClientCompanyCommercialLicences_Admin_SideResponse haveClientCompanyCommercialLicences_Admin_Side(haveClientCompanyCommercialLicences_Admin_SideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:monitoringTestActiveDirectory", ReplyAction="urn:monitoringTestActiveDirectoryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        monitoringTestActiveDirectoryResponse monitoringTestActiveDirectory(monitoringTestActiveDirectoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompaniesByApplicationProducts_IncludeTrial", ReplyAction="urn:getCompaniesByApplicationProducts_IncludeTrialResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompaniesByApplicationProducts_IncludeTrialResponse getCompaniesByApplicationProducts_IncludeTrial(getCompaniesByApplicationProducts_IncludeTrialRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addExistingProductToLicense_DealerSide", ReplyAction="urn:addExistingProductToLicense_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addExistingProductToLicense_DealerSideResponse addExistingProductToLicense_DealerSide(addExistingProductToLicense_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapRejectedLicensesSorting_AdminSide", ReplyAction="urn:getIdMapRejectedLicensesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapRejectedLicensesSorting_AdminSideResponse getIdMapRejectedLicensesSorting_AdminSide(getIdMapRejectedLicensesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:generateLicenseFile_DealerSide", ReplyAction="urn:generateLicenseFile_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        generateLicenseFile_DealerSideResponse generateLicenseFile_DealerSide(generateLicenseFile_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerAppVersion", ReplyAction="urn:getDealerAppVersionResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerAppVersionResponse getDealerAppVersion(getDealerAppVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:generateKeyUpdateUtility_DealerSide", ReplyAction="urn:generateKeyUpdateUtility_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        generateKeyUpdateUtility_DealerSideResponse generateKeyUpdateUtility_DealerSide(generateKeyUpdateUtility_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompany_AdminSide", ReplyAction="urn:getCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompany_AdminSideResponse getCompany_AdminSide(getCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:loginDealer_DornezoStoreSide", ReplyAction="urn:loginDealer_DornezoStoreSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        loginDealer_DornezoStoreSideResponse loginDealer_DornezoStoreSide(loginDealer_DornezoStoreSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerCompanyStuffPersonsSorting_AdminSide", ReplyAction="urn:getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse getIdMapDealerCompanyStuffPersonsSorting_AdminSide(getIdMapDealerCompanyStuffPersonsSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapAllLicenses_AdminSide", ReplyAction="urn:getIdMapAllLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapAllLicenses_AdminSideResponse getIdMapAllLicenses_AdminSide(getIdMapAllLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMaintenanceRequests_AdminSide", ReplyAction="urn:getMaintenanceRequests_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMaintenanceRequests_AdminSideResponse getMaintenanceRequests_AdminSide(getMaintenanceRequests_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isPersonDealer", ReplyAction="urn:isPersonDealerResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        isPersonDealerResponse isPersonDealer(isPersonDealerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenseProducts_DealerSide", ReplyAction="urn:getLicenseProducts_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenseProducts_DealerSideResponse getLicenseProducts_DealerSide(getLicenseProducts_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateDealer_DealerSide", ReplyAction="urn:updateDealer_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateDealer_DealerSideResponse updateDealer_DealerSide(updateDealer_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerIdByLicenceId_AdminSide", ReplyAction="urn:getDealerIdByLicenceId_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerIdByLicenceId_AdminSideResponse getDealerIdByLicenceId_AdminSide(getDealerIdByLicenceId_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicUserData_ClientSide", ReplyAction="urn:getLicUserData_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicUserData_ClientSideResponse getLicUserData_ClientSide(getLicUserData_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenseProducts_AdminSide", ReplyAction="urn:getLicenseProducts_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenseProducts_AdminSideResponse getLicenseProducts_AdminSide(getLicenseProducts_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addLicenseToMyClient_DealerSide", ReplyAction="urn:addLicenseToMyClient_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addLicenseToMyClient_DealerSideResponse addLicenseToMyClient_DealerSide(addLicenseToMyClient_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteDealer_AdminSide", ReplyAction="urn:deleteDealer_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteDealer_AdminSideResponse deleteDealer_AdminSide(deleteDealer_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteClientCompany_AdminSide", ReplyAction="urn:deleteClientCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteClientCompany_AdminSideResponse deleteClientCompany_AdminSide(deleteClientCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerPersonByLicenceId_AdminSide", ReplyAction="urn:getDealerPersonByLicenceId_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerPersonByLicenceId_AdminSideResponse getDealerPersonByLicenceId_AdminSide(getDealerPersonByLicenceId_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setDealerResponsibleForCountry_AdminSide", ReplyAction="urn:setDealerResponsibleForCountry_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setDealerResponsibleForCountry_AdminSideResponse setDealerResponsibleForCountry_AdminSide(setDealerResponsibleForCountry_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteMaintenance_AdminSide", ReplyAction="urn:deleteMaintenance_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteMaintenance_AdminSideResponse deleteMaintenance_AdminSide(deleteMaintenance_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenseProducts_ClientSide", ReplyAction="urn:getLicenseProducts_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenseProducts_ClientSideResponse getLicenseProducts_ClientSide(getLicenseProducts_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:releaseSurrogate_AdminSide", ReplyAction="urn:releaseSurrogate_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        releaseSurrogate_AdminSideResponse releaseSurrogate_AdminSide(releaseSurrogate_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getProtocolVersion", ReplyAction="urn:getProtocolVersionResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getProtocolVersionResponse getProtocolVersion(getProtocolVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapLicenseProducts_ClientSide", ReplyAction="urn:getIdMapLicenseProducts_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapLicenseProducts_ClientSideResponse getIdMapLicenseProducts_ClientSide(getIdMapLicenseProducts_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLastLogin_AdminSide", ReplyAction="urn:getLastLogin_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLastLogin_AdminSideResponse getLastLogin_AdminSide(getLastLogin_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setDealerAppVersion_JenkinsSide", ReplyAction="urn:setDealerAppVersion_JenkinsSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setDealerAppVersion_JenkinsSideResponse setDealerAppVersion_JenkinsSide(setDealerAppVersion_JenkinsSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapLicenseProducts_AdminSide", ReplyAction="urn:getIdMapLicenseProducts_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapLicenseProducts_AdminSideResponse getIdMapLicenseProducts_AdminSide(getIdMapLicenseProducts_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientsCompanyLicenses_AdminSide", ReplyAction="urn:getClientsCompanyLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientsCompanyLicenses_AdminSideResponse getClientsCompanyLicenses_AdminSide(getClientsCompanyLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapLicenseProductsSorting_DealerSide", ReplyAction="urn:getIdMapLicenseProductsSorting_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapLicenseProductsSorting_DealerSideResponse getIdMapLicenseProductsSorting_DealerSide(getIdMapLicenseProductsSorting_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:rejectLicense_AdminSide", ReplyAction="urn:rejectLicense_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        rejectLicense_AdminSideResponse rejectLicense_AdminSide(rejectLicense_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:haveDealerCompanyUnpaidProducts_Dealer_Side", ReplyAction="urn:haveDealerCompanyUnpaidProducts_Dealer_SideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        haveDealerCompanyUnpaidProducts_Dealer_SideResponse haveDealerCompanyUnpaidProducts_Dealer_Side(haveDealerCompanyUnpaidProducts_Dealer_SideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientCompany_ClientSide", ReplyAction="urn:getClientCompany_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientCompany_ClientSideResponse getClientCompany_ClientSide(getClientCompany_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:haveClientCompanyUnpaidProducts_Admin_Side", ReplyAction="urn:haveClientCompanyUnpaidProducts_Admin_SideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        haveClientCompanyUnpaidProducts_Admin_SideResponse haveClientCompanyUnpaidProducts_Admin_Side(haveClientCompanyUnpaidProducts_Admin_SideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAllClientCompanies_AdminSide", ReplyAction="urn:getAllClientCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAllClientCompanies_AdminSideResponse getAllClientCompanies_AdminSide(getAllClientCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMaintenancesByCompanyCount_DealerSide", ReplyAction="urn:getMaintenancesByCompanyCount_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMaintenancesByCompanyCount_DealerSideResponse getMaintenancesByCompanyCount_DealerSide(getMaintenancesByCompanyCount_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompanyStuffPersons_AdminSide", ReplyAction="urn:getIdMapCompanyStuffPersons_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompanyStuffPersons_AdminSideResponse getIdMapCompanyStuffPersons_AdminSide(getIdMapCompanyStuffPersons_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerCompanyLanguages_AdminSide", ReplyAction="urn:getDealerCompanyLanguages_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerCompanyLanguages_AdminSideResponse getDealerCompanyLanguages_AdminSide(getDealerCompanyLanguages_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addClientAndCompany_DealerSide", ReplyAction="urn:addClientAndCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addClientAndCompany_DealerSideResponse addClientAndCompany_DealerSide(addClientAndCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateProduct_DealerSide", ReplyAction="urn:updateProduct_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateProduct_DealerSideResponse updateProduct_DealerSide(updateProduct_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientById_DealerSide", ReplyAction="urn:getClientById_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientById_DealerSideResponse getClientById_DealerSide(getClientById_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:hello", ReplyAction="urn:helloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        helloResponse hello(helloRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompany_LicenseCountAndTotalItemsCount_DealerSide", ReplyAction="urn:getMyCompany_LicenseCountAndTotalItemsCount_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompany_LicenseCountAndTotalItemsCount_DealerSideResponse getMyCompany_LicenseCountAndTotalItemsCount_DealerSide(getMyCompany_LicenseCountAndTotalItemsCount_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompany_LicenseCount_DealerSide", ReplyAction="urn:getMyCompany_LicenseCount_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompany_LicenseCount_DealerSideResponse getMyCompany_LicenseCount_DealerSide(getMyCompany_LicenseCount_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getProductById_DealerSide", ReplyAction="urn:getProductById_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getProductById_DealerSideResponse getProductById_DealerSide(getProductById_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompanyClients_DealerSide", ReplyAction="urn:getMyCompanyClients_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompanyClients_DealerSideResponse getMyCompanyClients_DealerSide(getMyCompanyClients_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:saveAppSettings", ReplyAction="urn:saveAppSettingsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        saveAppSettingsResponse saveAppSettings(saveAppSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateLicence_DealerSide", ReplyAction="urn:updateLicence_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateLicence_DealerSideResponse updateLicence_DealerSide(updateLicence_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompanyClients_DealerSide", ReplyAction="urn:getIdMapCompanyClients_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompanyClients_DealerSideResponse getIdMapCompanyClients_DealerSide(getIdMapCompanyClients_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerInstallationCompaniesSorting_AdminSide", ReplyAction="urn:getIdMapDealerInstallationCompaniesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerInstallationCompaniesSorting_AdminSideResponse getIdMapDealerInstallationCompaniesSorting_AdminSide(getIdMapDealerInstallationCompaniesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteSupportMail_AdminSide", ReplyAction="urn:deleteSupportMail_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteSupportMail_AdminSideResponse deleteSupportMail_AdminSide(deleteSupportMail_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getProduct_ClientSide", ReplyAction="urn:getProduct_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getProduct_ClientSideResponse getProduct_ClientSide(getProduct_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setCompanyCountry_AdminSide", ReplyAction="urn:setCompanyCountry_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setCompanyCountry_AdminSideResponse setCompanyCountry_AdminSide(setCompanyCountry_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:login_ClientSide", ReplyAction="urn:login_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        login_ClientSideResponse login_ClientSide(login_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getInstallCount", ReplyAction="urn:getInstallCountResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getInstallCountResponse getInstallCount(getInstallCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:rebindCompanyClientsToDealerCompany_AdminSide", ReplyAction="urn:rebindCompanyClientsToDealerCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        rebindCompanyClientsToDealerCompany_AdminSideResponse rebindCompanyClientsToDealerCompany_AdminSide(rebindCompanyClientsToDealerCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerInstallationById", ReplyAction="urn:getDealerInstallationByIdResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerInstallationByIdResponse getDealerInstallationById(getDealerInstallationByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenceRequestsCount_AdminSide", ReplyAction="urn:getLicenceRequestsCount_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenceRequestsCount_AdminSideResponse getLicenceRequestsCount_AdminSide(getLicenceRequestsCount_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:giveExistingLicenseToMyClient_DealerSide", ReplyAction="urn:giveExistingLicenseToMyClient_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        giveExistingLicenseToMyClient_DealerSideResponse giveExistingLicenseToMyClient_DealerSide(giveExistingLicenseToMyClient_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAllDealerCompanies_AdminSide", ReplyAction="urn:getAllDealerCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAllDealerCompanies_AdminSideResponse getAllDealerCompanies_AdminSide(getAllDealerCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateDealer_AdminSide", ReplyAction="urn:updateDealer_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateDealer_AdminSideResponse updateDealer_AdminSide(updateDealer_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteProduct_DealerSide", ReplyAction="urn:deleteProduct_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteProduct_DealerSideResponse deleteProduct_DealerSide(deleteProduct_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:hadInstalledLicenceToThisPC_DealerSide", ReplyAction="urn:hadInstalledLicenceToThisPC_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        hadInstalledLicenceToThisPC_DealerSideResponse hadInstalledLicenceToThisPC_DealerSide(hadInstalledLicenceToThisPC_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateClient_AdminSide", ReplyAction="urn:updateClient_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateClient_AdminSideResponse updateClient_AdminSide(updateClient_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDefaultLicenceNotificationMail_AdminSide", ReplyAction="urn:getDefaultLicenceNotificationMail_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDefaultLicenceNotificationMail_AdminSideResponse getDefaultLicenceNotificationMail_AdminSide(getDefaultLicenceNotificationMail_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addCompany_Persons_Licences_Products_DealerSide", ReplyAction="urn:addCompany_Persons_Licences_Products_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addCompany_Persons_Licences_Products_DealerSideResponse addCompany_Persons_Licences_Products_DealerSide(addCompany_Persons_Licences_Products_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteLicense_DealerSide", ReplyAction="urn:deleteLicense_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteLicense_DealerSideResponse deleteLicense_DealerSide(deleteLicense_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyClientsPerson_DealerSide", ReplyAction="urn:getMyClientsPerson_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyClientsPerson_DealerSideResponse getMyClientsPerson_DealerSide(getMyClientsPerson_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:login_DealerSide", ReplyAction="urn:login_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        login_DealerSideResponse login_DealerSide(login_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:unBindProductFromLicense_DealerSide", ReplyAction="urn:unBindProductFromLicense_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        unBindProductFromLicense_DealerSideResponse unBindProductFromLicense_DealerSide(unBindProductFromLicense_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerInstallationsSorting_AdminSide", ReplyAction="urn:getIdMapDealerInstallationsSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerInstallationsSorting_AdminSideResponse getIdMapDealerInstallationsSorting_AdminSide(getIdMapDealerInstallationsSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapLicenseProductsSorting_AdminSide", ReplyAction="urn:getIdMapLicenseProductsSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapLicenseProductsSorting_AdminSideResponse getIdMapLicenseProductsSorting_AdminSide(getIdMapLicenseProductsSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteClient_AdminSide", ReplyAction="urn:deleteClient_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteClient_AdminSideResponse deleteClient_AdminSide(deleteClient_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientCompanyLicenses_DealerSide", ReplyAction="urn:getClientCompanyLicenses_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientCompanyLicenses_DealerSideResponse getClientCompanyLicenses_DealerSide(getClientCompanyLicenses_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapEventsLogSorting_AdminSide", ReplyAction="urn:getIdMapEventsLogSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapEventsLogSorting_AdminSideResponse getIdMapEventsLogSorting_AdminSide(getIdMapEventsLogSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:haveClientCompanyUnpaidProducts_Dealer_Side", ReplyAction="urn:haveClientCompanyUnpaidProducts_Dealer_SideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        haveClientCompanyUnpaidProducts_Dealer_SideResponse haveClientCompanyUnpaidProducts_Dealer_Side(haveClientCompanyUnpaidProducts_Dealer_SideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setCompanyLimit_AdminSide", ReplyAction="urn:setCompanyLimit_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setCompanyLimit_AdminSideResponse setCompanyLimit_AdminSide(setCompanyLimit_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAllCallBackCount_AdminSide", ReplyAction="urn:getAllCallBackCount_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAllCallBackCount_AdminSideResponse getAllCallBackCount_AdminSide(getAllCallBackCount_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompanyLicensesSorting_DealerSide", ReplyAction="urn:getIdMapCompanyLicensesSorting_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompanyLicensesSorting_DealerSideResponse getIdMapCompanyLicensesSorting_DealerSide(getIdMapCompanyLicensesSorting_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAllDealerActiveDirectoryUsers_AdminSide", ReplyAction="urn:getAllDealerActiveDirectoryUsers_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAllDealerActiveDirectoryUsers_AdminSideResponse getAllDealerActiveDirectoryUsers_AdminSide(getAllDealerActiveDirectoryUsers_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerCompanies_StatisticsSite", ReplyAction="urn:getDealerCompanies_StatisticsSiteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerCompanies_StatisticsSiteResponse getDealerCompanies_StatisticsSite(getDealerCompanies_StatisticsSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenseById_DealerSide", ReplyAction="urn:getLicenseById_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenseById_DealerSideResponse getLicenseById_DealerSide(getLicenseById_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:resendWelcomeMailToClient_DealerSide", ReplyAction="urn:resendWelcomeMailToClient_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        resendWelcomeMailToClient_DealerSideResponse resendWelcomeMailToClient_DealerSide(resendWelcomeMailToClient_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompanyLanguagesAsString_DealerSide", ReplyAction="urn:getMyCompanyLanguagesAsString_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompanyLanguagesAsString_DealerSideResponse getMyCompanyLanguagesAsString_DealerSide(getMyCompanyLanguagesAsString_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientById_AdminSide", ReplyAction="urn:getClientById_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientById_AdminSideResponse getClientById_AdminSide(getClientById_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenceRequests_AdminSide", ReplyAction="urn:getLicenceRequests_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenceRequests_AdminSideResponse getLicenceRequests_AdminSide(getLicenceRequests_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:generateLicenseFile_ClientSide", ReplyAction="urn:generateLicenseFile_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        generateLicenseFile_ClientSideResponse generateLicenseFile_ClientSide(generateLicenseFile_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addChangeLog", ReplyAction="urn:addChangeLogResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addChangeLogResponse addChangeLog(addChangeLogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyDealers_AdminSide", ReplyAction="urn:getCompanyDealers_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyDealers_AdminSideResponse getCompanyDealers_AdminSide(getCompanyDealers_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addCompany_AdminSide", ReplyAction="urn:addCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addCompany_AdminSideResponse addCompany_AdminSide(addCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isClientCompanyDeletable_DealerSide", ReplyAction="urn:isClientCompanyDeletable_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        isClientCompanyDeletable_DealerSideResponse isClientCompanyDeletable_DealerSide(isClientCompanyDeletable_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompanies_DealerSide", ReplyAction="urn:getIdMapCompanies_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompanies_DealerSideResponse getIdMapCompanies_DealerSide(getIdMapCompanies_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setDealerAppLink_JenkinsSide", ReplyAction="urn:setDealerAppLink_JenkinsSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setDealerAppLink_JenkinsSideResponse setDealerAppLink_JenkinsSide(setDealerAppLink_JenkinsSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getInstallCountForMyCompany", ReplyAction="urn:getInstallCountForMyCompanyResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getInstallCountForMyCompanyResponse getInstallCountForMyCompany(getInstallCountForMyCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompany_DealerSide", ReplyAction="urn:getCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompany_DealerSideResponse getCompany_DealerSide(getCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:login_AdminSide", ReplyAction="urn:login_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        login_AdminSideResponse login_AdminSide(login_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyLicencesByApplicationProducts_ClientSide", ReplyAction="urn:getCompanyLicencesByApplicationProducts_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyLicencesByApplicationProducts_ClientSideResponse getCompanyLicencesByApplicationProducts_ClientSide(getCompanyLicencesByApplicationProducts_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapMyLicensesSorting_ClientSide", ReplyAction="urn:getIdMapMyLicensesSorting_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapMyLicensesSorting_ClientSideResponse getIdMapMyLicensesSorting_ClientSide(getIdMapMyLicensesSorting_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteClientCompany_DealerSide", ReplyAction="urn:deleteClientCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteClientCompany_DealerSideResponse deleteClientCompany_DealerSide(deleteClientCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAcceptedLicenses_AdminSide", ReplyAction="urn:getAcceptedLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAcceptedLicenses_AdminSideResponse getAcceptedLicenses_AdminSide(getAcceptedLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenceRequestsAndCount_AdminSide", ReplyAction="urn:getLicenceRequestsAndCount_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenceRequestsAndCount_AdminSideResponse getLicenceRequestsAndCount_AdminSide(getLicenceRequestsAndCount_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapAcceptedLicensesSorting_AdminSide", ReplyAction="urn:getIdMapAcceptedLicensesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapAcceptedLicensesSorting_AdminSideResponse getIdMapAcceptedLicensesSorting_AdminSide(getIdMapAcceptedLicensesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapBindLicenses_AdminSide", ReplyAction="urn:getIdMapBindLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapBindLicenses_AdminSideResponse getIdMapBindLicenses_AdminSide(getIdMapBindLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompany_LicenseCount_Count_DealerSide", ReplyAction="urn:getMyCompany_LicenseCount_Count_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompany_LicenseCount_Count_DealerSideResponse getMyCompany_LicenseCount_Count_DealerSide(getMyCompany_LicenseCount_Count_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getPersonById_AdminSide", ReplyAction="urn:getPersonById_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getPersonById_AdminSideResponse getPersonById_AdminSide(getPersonById_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getRejectedLicenses_AdminSide", ReplyAction="urn:getRejectedLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getRejectedLicenses_AdminSideResponse getRejectedLicenses_AdminSide(getRejectedLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:acceptMaintenance_AdminSide", ReplyAction="urn:acceptMaintenance_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        acceptMaintenance_AdminSideResponse acceptMaintenance_AdminSide(acceptMaintenance_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyLicencesByApplicationProducts", ReplyAction="urn:getCompanyLicencesByApplicationProductsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyLicencesByApplicationProductsResponse getCompanyLicencesByApplicationProducts(getCompanyLicencesByApplicationProductsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompaniesFiltered_AdminSide", ReplyAction="urn:getIdMapCompaniesFiltered_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompaniesFiltered_AdminSideResponse getIdMapCompaniesFiltered_AdminSide(getIdMapCompaniesFiltered_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:monitoringTestUserSessions", ReplyAction="urn:monitoringTestUserSessionsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        monitoringTestUserSessionsResponse monitoringTestUserSessions(monitoringTestUserSessionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addSupportMail_ClientSide", ReplyAction="urn:addSupportMail_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addSupportMail_ClientSideResponse addSupportMail_ClientSide(addSupportMail_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:uniteCompanies_AdminSide", ReplyAction="urn:uniteCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        uniteCompanies_AdminSideResponse uniteCompanies_AdminSide(uniteCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMaintenancesByCompany_DealerSide", ReplyAction="urn:getMaintenancesByCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMaintenancesByCompany_DealerSideResponse getMaintenancesByCompany_DealerSide(getMaintenancesByCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyContainers_DealerSide", ReplyAction="urn:getMyContainers_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyContainers_DealerSideResponse getMyContainers_DealerSide(getMyContainers_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:unBindMaintenance_DealerSide", ReplyAction="urn:unBindMaintenance_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        unBindMaintenance_DealerSideResponse unBindMaintenance_DealerSide(unBindMaintenance_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setMyCompanyLanguages_DealerSide", ReplyAction="urn:setMyCompanyLanguages_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setMyCompanyLanguages_DealerSideResponse setMyCompanyLanguages_DealerSide(setMyCompanyLanguages_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAllAdminLogins_AdminSide", ReplyAction="urn:getAllAdminLogins_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAllAdminLogins_AdminSideResponse getAllAdminLogins_AdminSide(getAllAdminLogins_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:checkLogin_AdminSide", ReplyAction="urn:checkLogin_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        checkLogin_AdminSideResponse checkLogin_AdminSide(checkLogin_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapClientsCompanyLicenses_AdminSide", ReplyAction="urn:getIdMapClientsCompanyLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapClientsCompanyLicenses_AdminSideResponse getIdMapClientsCompanyLicenses_AdminSide(getIdMapClientsCompanyLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setCompanyCountry_DealerSide", ReplyAction="urn:setCompanyCountry_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setCompanyCountry_DealerSideResponse setCompanyCountry_DealerSide(setCompanyCountry_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:markProductUnPaid_AdminSide", ReplyAction="urn:markProductUnPaid_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        markProductUnPaid_AdminSideResponse markProductUnPaid_AdminSide(markProductUnPaid_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerByPersonId_AdminSide", ReplyAction="urn:getDealerByPersonId_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerByPersonId_AdminSideResponse getDealerByPersonId_AdminSide(getDealerByPersonId_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyClients_DealerSide", ReplyAction="urn:getMyClients_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyClients_DealerSideResponse getMyClients_DealerSide(getMyClients_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompanyStuffPersonsSorting_AdminSide", ReplyAction="urn:getIdMapCompanyStuffPersonsSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompanyStuffPersonsSorting_AdminSideResponse getIdMapCompanyStuffPersonsSorting_AdminSide(getIdMapCompanyStuffPersonsSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addDealerToExistingCompany_AdminSide", ReplyAction="urn:addDealerToExistingCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addDealerToExistingCompany_AdminSideResponse addDealerToExistingCompany_AdminSide(addDealerToExistingCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientCompany_AdminSide", ReplyAction="urn:getClientCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientCompany_AdminSideResponse getClientCompany_AdminSide(getClientCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateAdminMails_AdminSide", ReplyAction="urn:updateAdminMails_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateAdminMails_AdminSideResponse updateAdminMails_AdminSide(updateAdminMails_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapUncheckedLicenses_AdminSide", ReplyAction="urn:getIdMapUncheckedLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapUncheckedLicenses_AdminSideResponse getIdMapUncheckedLicenses_AdminSide(getIdMapUncheckedLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerCompanyStuff_AdminSide", ReplyAction="urn:getDealerCompanyStuff_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerCompanyStuff_AdminSideResponse getDealerCompanyStuff_AdminSide(getDealerCompanyStuff_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyStuff_DealerSide", ReplyAction="urn:getCompanyStuff_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyStuff_DealerSideResponse getCompanyStuff_DealerSide(getCompanyStuff_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapAllDealerCompaniesSorting_AdminSide", ReplyAction="urn:getIdMapAllDealerCompaniesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapAllDealerCompaniesSorting_AdminSideResponse getIdMapAllDealerCompaniesSorting_AdminSide(getIdMapAllDealerCompaniesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:bindMaintenance_DealerSide", ReplyAction="urn:bindMaintenance_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        bindMaintenance_DealerSideResponse bindMaintenance_DealerSide(bindMaintenance_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:minInts", ReplyAction="urn:minIntsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        minIntsResponse minInts(minIntsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateCompany_DealerSide", ReplyAction="urn:updateCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateCompany_DealerSideResponse updateCompany_DealerSide(updateCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerInstallations_AdminSide", ReplyAction="urn:getIdMapDealerInstallations_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerInstallations_AdminSideResponse getIdMapDealerInstallations_AdminSide(getIdMapDealerInstallations_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addMaintenanceToCompany_DealerSide", ReplyAction="urn:addMaintenanceToCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addMaintenanceToCompany_DealerSideResponse addMaintenanceToCompany_DealerSide(addMaintenanceToCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMaintenanceRequestsAndCount_AdminSide", ReplyAction="urn:getMaintenanceRequestsAndCount_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMaintenanceRequestsAndCount_AdminSideResponse getMaintenanceRequestsAndCount_AdminSide(getMaintenanceRequestsAndCount_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyLicenses_ClientSide", ReplyAction="urn:getMyLicenses_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyLicenses_ClientSideResponse getMyLicenses_ClientSide(getMyLicenses_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateClientPerson_ClientSide", ReplyAction="urn:updateClientPerson_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateClientPerson_ClientSideResponse updateClientPerson_ClientSide(updateClientPerson_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:changePass_ClientSide", ReplyAction="urn:changePass_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        changePass_ClientSideResponse changePass_ClientSide(changePass_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerCompanyProducts_AdminSide", ReplyAction="urn:getDealerCompanyProducts_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerCompanyProducts_AdminSideResponse getDealerCompanyProducts_AdminSide(getDealerCompanyProducts_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenseById_AdminSide", ReplyAction="urn:getLicenseById_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenseById_AdminSideResponse getLicenseById_AdminSide(getLicenseById_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setCompanyLanguages_AdminSide", ReplyAction="urn:setCompanyLanguages_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setCompanyLanguages_AdminSideResponse setCompanyLanguages_AdminSide(setCompanyLanguages_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientIdByLicenceId_AdminSide", ReplyAction="urn:getClientIdByLicenceId_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientIdByLicenceId_AdminSideResponse getClientIdByLicenceId_AdminSide(getClientIdByLicenceId_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getProductVariations", ReplyAction="urn:getProductVariationsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getProductVariationsResponse getProductVariations(getProductVariationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapAcceptedLicenses_AdminSide", ReplyAction="urn:getIdMapAcceptedLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapAcceptedLicenses_AdminSideResponse getIdMapAcceptedLicenses_AdminSide(getIdMapAcceptedLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getChangeLogsMessagesAsStr", ReplyAction="urn:getChangeLogsMessagesAsStrResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getChangeLogsMessagesAsStrResponse getChangeLogsMessagesAsStr(getChangeLogsMessagesAsStrRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompaniesByApplicationProducts", ReplyAction="urn:getCompaniesByApplicationProductsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompaniesByApplicationProductsResponse getCompaniesByApplicationProducts(getCompaniesByApplicationProductsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapMyLicenses_ClientSide", ReplyAction="urn:getIdMapMyLicenses_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapMyLicenses_ClientSideResponse getIdMapMyLicenses_ClientSide(getIdMapMyLicenses_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:resendWelcomeMailToClient_AdminSide", ReplyAction="urn:resendWelcomeMailToClient_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        resendWelcomeMailToClient_AdminSideResponse resendWelcomeMailToClient_AdminSide(resendWelcomeMailToClient_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicense_ClientSide", ReplyAction="urn:getLicense_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicense_ClientSideResponse getLicense_ClientSide(getLicense_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:loginDealer_SmartHintsSide", ReplyAction="urn:loginDealer_SmartHintsSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        loginDealer_SmartHintsSideResponse loginDealer_SmartHintsSide(loginDealer_SmartHintsSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addCallBack_AdminSide", ReplyAction="urn:addCallBack_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addCallBack_AdminSideResponse addCallBack_AdminSide(addCallBack_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyLicenses_DealerSide", ReplyAction="urn:getMyLicenses_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyLicenses_DealerSideResponse getMyLicenses_DealerSide(getMyLicenses_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:loadAppSettings", ReplyAction="urn:loadAppSettingsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        loadAppSettingsResponse loadAppSettings(loadAppSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapLicenseProductsSorting_ClientSide", ReplyAction="urn:getIdMapLicenseProductsSorting_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapLicenseProductsSorting_ClientSideResponse getIdMapLicenseProductsSorting_ClientSide(getIdMapLicenseProductsSorting_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapAllLicensesSorting_AdminSide", ReplyAction="urn:getIdMapAllLicensesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapAllLicensesSorting_AdminSideResponse getIdMapAllLicensesSorting_AdminSide(getIdMapAllLicensesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isLoginFree_DealerSide", ReplyAction="urn:isLoginFree_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        isLoginFree_DealerSideResponse isLoginFree_DealerSide(isLoginFree_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerById_AdminSide", ReplyAction="urn:getDealerById_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerById_AdminSideResponse getDealerById_AdminSide(getDealerById_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setAdminAppLink_JenkinsSide", ReplyAction="urn:setAdminAppLink_JenkinsSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setAdminAppLink_JenkinsSideResponse setAdminAppLink_JenkinsSide(setAdminAppLink_JenkinsSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateClientPerson_DealerSide", ReplyAction="urn:updateClientPerson_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateClientPerson_DealerSideResponse updateClientPerson_DealerSide(updateClientPerson_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addDealerAndCompany_DealerSide", ReplyAction="urn:addDealerAndCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addDealerAndCompany_DealerSideResponse addDealerAndCompany_DealerSide(addDealerAndCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteClientPerson_DealerSide", ReplyAction="urn:deleteClientPerson_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteClientPerson_DealerSideResponse deleteClientPerson_DealerSide(deleteClientPerson_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerNameAndCompanyName_AsText", ReplyAction="urn:getDealerNameAndCompanyName_AsTextResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerNameAndCompanyName_AsTextResponse getDealerNameAndCompanyName_AsText(getDealerNameAndCompanyName_AsTextRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyProducts_DealerSide", ReplyAction="urn:getMyProducts_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyProducts_DealerSideResponse getMyProducts_DealerSide(getMyProducts_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerClientCompanies_AdminSide", ReplyAction="urn:getIdMapDealerClientCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerClientCompanies_AdminSideResponse getIdMapDealerClientCompanies_AdminSide(getIdMapDealerClientCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientPerson_ClientSide", ReplyAction="urn:getClientPerson_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientPerson_ClientSideResponse getClientPerson_ClientSide(getClientPerson_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientByPersonId_AdminSide", ReplyAction="urn:getClientByPersonId_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientByPersonId_AdminSideResponse getClientByPersonId_AdminSide(getClientByPersonId_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteCallBack_AdminSide", ReplyAction="urn:deleteCallBack_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteCallBack_AdminSideResponse deleteCallBack_AdminSide(deleteCallBack_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateClient_DealerSide", ReplyAction="urn:updateClient_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateClient_DealerSideResponse updateClient_DealerSide(updateClient_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateCompany_AdminSide", ReplyAction="urn:updateCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateCompany_AdminSideResponse updateCompany_AdminSide(updateCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientPerson_AdminSide", ReplyAction="urn:getClientPerson_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientPerson_AdminSideResponse getClientPerson_AdminSide(getClientPerson_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getInstallCountForDealerCompany", ReplyAction="urn:getInstallCountForDealerCompanyResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getInstallCountForDealerCompanyResponse getInstallCountForDealerCompany(getInstallCountForDealerCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapBindLicensesSorting_AdminSide", ReplyAction="urn:getIdMapBindLicensesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapBindLicensesSorting_AdminSideResponse getIdMapBindLicensesSorting_AdminSide(getIdMapBindLicensesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapClients_DealerSide", ReplyAction="urn:getIdMapClients_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapClients_DealerSideResponse getIdMapClients_DealerSide(getIdMapClients_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addNewProductToLicense_DealerSide", ReplyAction="urn:addNewProductToLicense_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addNewProductToLicense_DealerSideResponse addNewProductToLicense_DealerSide(addNewProductToLicense_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:resetClientPass_DealerSide", ReplyAction="urn:resetClientPass_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        resetClientPass_DealerSideResponse resetClientPass_DealerSide(resetClientPass_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompanyLanguages_DealerSide", ReplyAction="urn:getMyCompanyLanguages_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompanyLanguages_DealerSideResponse getMyCompanyLanguages_DealerSide(getMyCompanyLanguages_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerCompanyOfClientCompany_AdminSide", ReplyAction="urn:getDealerCompanyOfClientCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerCompanyOfClientCompany_AdminSideResponse getDealerCompanyOfClientCompany_AdminSide(getDealerCompanyOfClientCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompaniesSorting_DealerSide", ReplyAction="urn:getIdMapCompaniesSorting_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompaniesSorting_DealerSideResponse getIdMapCompaniesSorting_DealerSide(getIdMapCompaniesSorting_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:requestRegistration_AnySide", ReplyAction="urn:requestRegistration_AnySideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        requestRegistration_AnySideResponse requestRegistration_AnySide(requestRegistration_AnySideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerClientCompanies_AdminSide", ReplyAction="urn:getDealerClientCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerClientCompanies_AdminSideResponse getDealerClientCompanies_AdminSide(getDealerClientCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerClientCompaniesSorting_AdminSide", ReplyAction="urn:getIdMapDealerClientCompaniesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerClientCompaniesSorting_AdminSideResponse getIdMapDealerClientCompaniesSorting_AdminSide(getIdMapDealerClientCompaniesSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getEmptyCompanies_AdminSide", ReplyAction="urn:getEmptyCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getEmptyCompanies_AdminSideResponse getEmptyCompanies_AdminSide(getEmptyCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addMaintenanceToLic_DealerSide", ReplyAction="urn:addMaintenanceToLic_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addMaintenanceToLic_DealerSideResponse addMaintenanceToLic_DealerSide(addMaintenanceToLic_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setProductCredit_AdminSide", ReplyAction="urn:setProductCredit_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setProductCredit_AdminSideResponse setProductCredit_AdminSide(setProductCredit_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:monitoringTestDB", ReplyAction="urn:monitoringTestDBResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        monitoringTestDBResponse monitoringTestDB(monitoringTestDBRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapPersonsFiltered_AdminSide", ReplyAction="urn:getIdMapPersonsFiltered_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapPersonsFiltered_AdminSideResponse getIdMapPersonsFiltered_AdminSide(getIdMapPersonsFiltered_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isDealerCompany_AdminSide", ReplyAction="urn:isDealerCompany_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        isDealerCompany_AdminSideResponse isDealerCompany_AdminSide(isDealerCompany_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapMyContainers_DealerSide", ReplyAction="urn:getIdMapMyContainers_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapMyContainers_DealerSideResponse getIdMapMyContainers_DealerSide(getIdMapMyContainers_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addDealerToExistingCompany_DealerSide", ReplyAction="urn:addDealerToExistingCompany_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addDealerToExistingCompany_DealerSideResponse addDealerToExistingCompany_DealerSide(addDealerToExistingCompany_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAdminAppLink", ReplyAction="urn:getAdminAppLinkResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAdminAppLinkResponse getAdminAppLink(getAdminAppLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenseWrapperById_DealerSide", ReplyAction="urn:getLicenseWrapperById_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenseWrapperById_DealerSideResponse getLicenseWrapperById_DealerSide(getLicenseWrapperById_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapPersonsFilteredSorting_AdminSide", ReplyAction="urn:getIdMapPersonsFilteredSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapPersonsFilteredSorting_AdminSideResponse getIdMapPersonsFilteredSorting_AdminSide(getIdMapPersonsFilteredSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientObject", ReplyAction="urn:getClientObjectResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientObjectResponse getClientObject(getClientObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteLicense_AdminSide", ReplyAction="urn:deleteLicense_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteLicense_AdminSideResponse deleteLicense_AdminSide(deleteLicense_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addSurrogate_AdminSide", ReplyAction="urn:addSurrogate_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addSurrogate_AdminSideResponse addSurrogate_AdminSide(addSurrogate_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCountryCodes_AnySide", ReplyAction="urn:getCountryCodes_AnySideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCountryCodes_AnySideResponse getCountryCodes_AnySide(getCountryCodes_AnySideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:monitoringTestMemory", ReplyAction="urn:monitoringTestMemoryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        monitoringTestMemoryResponse monitoringTestMemory(monitoringTestMemoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getCompanyLimit_DealerSide", ReplyAction="urn:getCompanyLimit_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getCompanyLimit_DealerSideResponse getCompanyLimit_DealerSide(getCompanyLimit_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerCompanyStuffPersons_AdminSide", ReplyAction="urn:getIdMapDealerCompanyStuffPersons_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerCompanyStuffPersons_AdminSideResponse getIdMapDealerCompanyStuffPersons_AdminSide(getIdMapDealerCompanyStuffPersons_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getClientCompanyLicensesAndTotalItemsCount_DealerSide", ReplyAction="urn:getClientCompanyLicensesAndTotalItemsCount_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getClientCompanyLicensesAndTotalItemsCount_DealerSideResponse getClientCompanyLicensesAndTotalItemsCount_DealerSide(getClientCompanyLicensesAndTotalItemsCount_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getDealerAppLink", ReplyAction="urn:getDealerAppLinkResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getDealerAppLinkResponse getDealerAppLink(getDealerAppLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:addProductToDealer_AdminSide", ReplyAction="urn:addProductToDealer_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        addProductToDealer_AdminSideResponse addProductToDealer_AdminSide(addProductToDealer_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getAllDealerLogins_AdminSide", ReplyAction="urn:getAllDealerLogins_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getAllDealerLogins_AdminSideResponse getAllDealerLogins_AdminSide(getAllDealerLogins_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompanyClientsPersons_DealerSide", ReplyAction="urn:getMyCompanyClientsPersons_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompanyClientsPersons_DealerSideResponse getMyCompanyClientsPersons_DealerSide(getMyCompanyClientsPersons_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyCompanyLicenses_DealerSide", ReplyAction="urn:getMyCompanyLicenses_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyCompanyLicenses_DealerSideResponse getMyCompanyLicenses_DealerSide(getMyCompanyLicenses_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyContainerById_DealerSide", ReplyAction="urn:getMyContainerById_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyContainerById_DealerSideResponse getMyContainerById_DealerSide(getMyContainerById_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapAllDealerCompanies_AdminSide", ReplyAction="urn:getIdMapAllDealerCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapAllDealerCompanies_AdminSideResponse getIdMapAllDealerCompanies_AdminSide(getIdMapAllDealerCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getUncheckedLicenses_AdminSide", ReplyAction="urn:getUncheckedLicenses_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getUncheckedLicenses_AdminSideResponse getUncheckedLicenses_AdminSide(getUncheckedLicenses_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getEventsLogById_AdminSide", ReplyAction="urn:getEventsLogById_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getEventsLogById_AdminSideResponse getEventsLogById_AdminSide(getEventsLogById_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicMaintenanceData_ClientSide", ReplyAction="urn:getLicMaintenanceData_ClientSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicMaintenanceData_ClientSideResponse getLicMaintenanceData_ClientSide(getLicMaintenanceData_ClientSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:setAdminAppVersion_JenkinsSide", ReplyAction="urn:setAdminAppVersion_JenkinsSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        setAdminAppVersion_JenkinsSideResponse setAdminAppVersion_JenkinsSide(setAdminAppVersion_JenkinsSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:moveClientToAnotherDealer_AdminSide", ReplyAction="urn:moveClientToAnotherDealer_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        moveClientToAnotherDealer_AdminSideResponse moveClientToAnotherDealer_AdminSide(moveClientToAnotherDealer_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getLicenceWrapperById_AdminSide", ReplyAction="urn:getLicenceWrapperById_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getLicenceWrapperById_AdminSideResponse getLicenceWrapperById_AdminSide(getLicenceWrapperById_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteClientPerson_AdminSide", ReplyAction="urn:deleteClientPerson_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteClientPerson_AdminSideResponse deleteClientPerson_AdminSide(deleteClientPerson_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyWorkerInfoByDealerId_DealerSide", ReplyAction="urn:getMyWorkerInfoByDealerId_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyWorkerInfoByDealerId_DealerSideResponse getMyWorkerInfoByDealerId_DealerSide(getMyWorkerInfoByDealerId_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapDealerInstallationCompanies_AdminSide", ReplyAction="urn:getIdMapDealerInstallationCompanies_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapDealerInstallationCompanies_AdminSideResponse getIdMapDealerInstallationCompanies_AdminSide(getIdMapDealerInstallationCompanies_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getProduct_AdminSide", ReplyAction="urn:getProduct_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getProduct_AdminSideResponse getProduct_AdminSide(getProduct_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updateDealerPerson_DealerSide", ReplyAction="urn:updateDealerPerson_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updateDealerPerson_DealerSideResponse updateDealerPerson_DealerSide(updateDealerPerson_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:markProductPaid_AdminSide", ReplyAction="urn:markProductPaid_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        markProductPaid_AdminSideResponse markProductPaid_AdminSide(markProductPaid_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompaniesFilteredSorting_AdminSide", ReplyAction="urn:getIdMapCompaniesFilteredSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompaniesFilteredSorting_AdminSideResponse getIdMapCompaniesFilteredSorting_AdminSide(getIdMapCompaniesFilteredSorting_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getMyClientsPersons_DealerSide", ReplyAction="urn:getMyClientsPersons_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getMyClientsPersons_DealerSideResponse getMyClientsPersons_DealerSide(getMyClientsPersons_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:updatePerson_AdminSide", ReplyAction="urn:updatePerson_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        updatePerson_AdminSideResponse updatePerson_AdminSide(updatePerson_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:resendClientMail_DealerSide", ReplyAction="urn:resendClientMail_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        resendClientMail_DealerSideResponse resendClientMail_DealerSide(resendClientMail_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapCompanyClientsSorting_DealerSide", ReplyAction="urn:getIdMapCompanyClientsSorting_DealerSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapCompanyClientsSorting_DealerSideResponse getIdMapCompanyClientsSorting_DealerSide(getIdMapCompanyClientsSorting_DealerSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapEventsLog_AdminSide", ReplyAction="urn:getIdMapEventsLog_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapEventsLog_AdminSideResponse getIdMapEventsLog_AdminSide(getIdMapEventsLog_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isMaintenanceCompatibleLicense", ReplyAction="urn:isMaintenanceCompatibleLicenseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        isMaintenanceCompatibleLicenseResponse isMaintenanceCompatibleLicense(isMaintenanceCompatibleLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteProduct_AdminSide", ReplyAction="urn:deleteProduct_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        deleteProduct_AdminSideResponse deleteProduct_AdminSide(deleteProduct_AdminSideRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getIdMapUncheckedLicensesSorting_AdminSide", ReplyAction="urn:getIdMapUncheckedLicensesSorting_AdminSideResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusedAnswer))]
        getIdMapUncheckedLicensesSorting_AdminSideResponse getIdMapUncheckedLicensesSorting_AdminSide(getIdMapUncheckedLicensesSorting_AdminSideRequest request);
    }
}
