namespace GalnoRex.LicenceService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class LicenseServicePortTypeClient : System.ServiceModel.ClientBase<LicenseServicePortType>, LicenseServicePortType {
        
        public LicenseServicePortTypeClient() {
        }
        
        public LicenseServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicenseServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getClientCompanyLicensesCount_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getClientCompanyLicensesCount_DealerSide(GalnoRex.LicenceService.getClientCompanyLicensesCount_DealerSideRequest request) {
            return base.Channel.getClientCompanyLicensesCount_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.IntReturnAnswer getClientCompanyLicensesCount_DealerSide(string sort, string filter, int clientCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getClientCompanyLicensesCount_DealerSideRequest inValue = new GalnoRex.LicenceService.getClientCompanyLicensesCount_DealerSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.clientCompanyId = clientCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getClientCompanyLicensesCount_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getClientCompanyLicensesCount_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.convertLicenceRequestDealerSideToLicence_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.convertLicenceRequestDealerSideToLicence_DealerSide(GalnoRex.LicenceService.convertLicenceRequestDealerSideToLicence_DealerSideRequest request) {
            return base.Channel.convertLicenceRequestDealerSideToLicence_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.LicenseReturnAnswer convertLicenceRequestDealerSideToLicence_DealerSide(int wantedLicRequest, string login, string pass) {
            GalnoRex.LicenceService.convertLicenceRequestDealerSideToLicence_DealerSideRequest inValue = new GalnoRex.LicenceService.convertLicenceRequestDealerSideToLicence_DealerSideRequest();
            inValue.wantedLicRequest = wantedLicRequest;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.convertLicenceRequestDealerSideToLicence_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).convertLicenceRequestDealerSideToLicence_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDealerResponsibleForCountry_AnySideResponse GalnoRex.LicenceService.LicenseServicePortType.getDealerResponsibleForCountry_AnySide(GalnoRex.LicenceService.getDealerResponsibleForCountry_AnySideRequest request) {
            return base.Channel.getDealerResponsibleForCountry_AnySide(request);
        }
        
        public GalnoRex.LicenceService.IntReturnAnswer getDealerResponsibleForCountry_AnySide(int countrycode) {
            GalnoRex.LicenceService.getDealerResponsibleForCountry_AnySideRequest inValue = new GalnoRex.LicenceService.getDealerResponsibleForCountry_AnySideRequest();
            inValue.countrycode = countrycode;
            GalnoRex.LicenceService.getDealerResponsibleForCountry_AnySideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDealerResponsibleForCountry_AnySide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapCompanyLicenses_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapCompanyLicenses_DealerSide(GalnoRex.LicenceService.getIdMapCompanyLicenses_DealerSideRequest request) {
            return base.Channel.getIdMapCompanyLicenses_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapCompanyLicenses_DealerSide(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getIdMapCompanyLicenses_DealerSideRequest inValue = new GalnoRex.LicenceService.getIdMapCompanyLicenses_DealerSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapCompanyLicenses_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapCompanyLicenses_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDealerObjectResponse GalnoRex.LicenceService.LicenseServicePortType.getDealerObject(GalnoRex.LicenceService.getDealerObjectRequest request) {
            return base.Channel.getDealerObject(request);
        }
        
        public GalnoRex.LicenceService.DealerReturnAnswer getDealerObject(string login, string pass) {
            GalnoRex.LicenceService.getDealerObjectRequest inValue = new GalnoRex.LicenceService.getDealerObjectRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getDealerObjectResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDealerObject(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.haveDealerCompanyUnpaidProducts_Admin_SideResponse GalnoRex.LicenceService.LicenseServicePortType.haveDealerCompanyUnpaidProducts_Admin_Side(GalnoRex.LicenceService.haveDealerCompanyUnpaidProducts_Admin_SideRequest request) {
            return base.Channel.haveDealerCompanyUnpaidProducts_Admin_Side(request);
        }
        
        public GalnoRex.LicenceService.BooleanReturnAnswer haveDealerCompanyUnpaidProducts_Admin_Side(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.haveDealerCompanyUnpaidProducts_Admin_SideRequest inValue = new GalnoRex.LicenceService.haveDealerCompanyUnpaidProducts_Admin_SideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.haveDealerCompanyUnpaidProducts_Admin_SideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).haveDealerCompanyUnpaidProducts_Admin_Side(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.changePersonCompany_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.changePersonCompany_AdminSide(GalnoRex.LicenceService.changePersonCompany_AdminSideRequest request) {
            return base.Channel.changePersonCompany_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.BooleanReturnAnswer changePersonCompany_AdminSide(int personId, int TargetCompanyId, bool moveLics, string login, string pass) {
            GalnoRex.LicenceService.changePersonCompany_AdminSideRequest inValue = new GalnoRex.LicenceService.changePersonCompany_AdminSideRequest();
            inValue.personId = personId;
            inValue.TargetCompanyId = TargetCompanyId;
            inValue.moveLics = moveLics;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.changePersonCompany_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).changePersonCompany_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.addClientToExistngCompany_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.addClientToExistngCompany_DealerSide(GalnoRex.LicenceService.addClientToExistngCompany_DealerSideRequest request) {
            return base.Channel.addClientToExistngCompany_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.PersonClientCompanyReturnAnswer addClientToExistngCompany_DealerSide(GalnoRex.LicenceService.Person person, string personPass, GalnoRex.LicenceService.Client client, string login, string pass) {
            GalnoRex.LicenceService.addClientToExistngCompany_DealerSideRequest inValue = new GalnoRex.LicenceService.addClientToExistngCompany_DealerSideRequest();
            inValue.person = person;
            inValue.personPass = personPass;
            inValue.client = client;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.addClientToExistngCompany_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).addClientToExistngCompany_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getItem_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getItem_AdminSide(GalnoRex.LicenceService.getItem_AdminSideRequest request) {
            return base.Channel.getItem_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.UserCallBack getItem_AdminSide(string login, string pass, int wantedNumber) {
            GalnoRex.LicenceService.getItem_AdminSideRequest inValue = new GalnoRex.LicenceService.getItem_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.wantedNumber = wantedNumber;
            GalnoRex.LicenceService.getItem_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getItem_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getLicMailData_ClientSideResponse GalnoRex.LicenceService.LicenseServicePortType.getLicMailData_ClientSide(GalnoRex.LicenceService.getLicMailData_ClientSideRequest request) {
            return base.Channel.getLicMailData_ClientSide(request);
        }
        
        public GalnoRex.LicenceService.StringReturnAnswer getLicMailData_ClientSide(int id, string guid) {
            GalnoRex.LicenceService.getLicMailData_ClientSideRequest inValue = new GalnoRex.LicenceService.getLicMailData_ClientSideRequest();
            inValue.id = id;
            inValue.guid = guid;
            GalnoRex.LicenceService.getLicMailData_ClientSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getLicMailData_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapRejectedLicenses_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapRejectedLicenses_AdminSide(GalnoRex.LicenceService.getIdMapRejectedLicenses_AdminSideRequest request) {
            return base.Channel.getIdMapRejectedLicenses_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapRejectedLicenses_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getIdMapRejectedLicenses_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapRejectedLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapRejectedLicenses_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapRejectedLicenses_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDealerCompany_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getDealerCompany_AdminSide(GalnoRex.LicenceService.getDealerCompany_AdminSideRequest request) {
            return base.Channel.getDealerCompany_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.CompanyReturnAnswer getDealerCompany_AdminSide(int wantedDealerId, string login, string pass) {
            GalnoRex.LicenceService.getDealerCompany_AdminSideRequest inValue = new GalnoRex.LicenceService.getDealerCompany_AdminSideRequest();
            inValue.wantedDealerId = wantedDealerId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getDealerCompany_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDealerCompany_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.addEventLogMessage_AnySideResponse GalnoRex.LicenceService.LicenseServicePortType.addEventLogMessage_AnySide(GalnoRex.LicenceService.addEventLogMessage_AnySideRequest request) {
            return base.Channel.addEventLogMessage_AnySide(request);
        }
        
        public GalnoRex.LicenceService.BooleanReturnAnswer addEventLogMessage_AnySide(string author, string action, string res, int resCode, string passphrase) {
            GalnoRex.LicenceService.addEventLogMessage_AnySideRequest inValue = new GalnoRex.LicenceService.addEventLogMessage_AnySideRequest();
            inValue.author = author;
            inValue.action = action;
            inValue.res = res;
            inValue.resCode = resCode;
            inValue.passphrase = passphrase;
            GalnoRex.LicenceService.addEventLogMessage_AnySideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).addEventLogMessage_AnySide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapLicenseProducts_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapLicenseProducts_DealerSide(GalnoRex.LicenceService.getIdMapLicenseProducts_DealerSideRequest request) {
            return base.Channel.getIdMapLicenseProducts_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapLicenseProducts_DealerSide(int wantedLicenseId, string login, string pass) {
            GalnoRex.LicenceService.getIdMapLicenseProducts_DealerSideRequest inValue = new GalnoRex.LicenceService.getIdMapLicenseProducts_DealerSideRequest();
            inValue.wantedLicenseId = wantedLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapLicenseProducts_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapLicenseProducts_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getAdminMailss_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getAdminMailss_AdminSide(GalnoRex.LicenceService.getAdminMailss_AdminSideRequest request) {
            return base.Channel.getAdminMailss_AdminSide(request);
        }
        
        public string getAdminMailss_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getAdminMailss_AdminSideRequest inValue = new GalnoRex.LicenceService.getAdminMailss_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getAdminMailss_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getAdminMailss_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDealerPerson_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getDealerPerson_DealerSide(GalnoRex.LicenceService.getDealerPerson_DealerSideRequest request) {
            return base.Channel.getDealerPerson_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.PersonReturnAnswer getDealerPerson_DealerSide(string login, string pass) {
            GalnoRex.LicenceService.getDealerPerson_DealerSideRequest inValue = new GalnoRex.LicenceService.getDealerPerson_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getDealerPerson_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDealerPerson_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyCompanyCompanies_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyCompanyCompanies_DealerSide(GalnoRex.LicenceService.getMyCompanyCompanies_DealerSideRequest request) {
            return base.Channel.getMyCompanyCompanies_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.CompanyArrayReturnAnswer getMyCompanyCompanies_DealerSide(string login, string pass) {
            GalnoRex.LicenceService.getMyCompanyCompanies_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyCompanyCompanies_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMyCompanyCompanies_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyCompanyCompanies_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapClientsCompanyLicensesSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapClientsCompanyLicensesSorting_AdminSide(GalnoRex.LicenceService.getIdMapClientsCompanyLicensesSorting_AdminSideRequest request) {
            return base.Channel.getIdMapClientsCompanyLicensesSorting_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapClientsCompanyLicensesSorting_AdminSide(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getIdMapClientsCompanyLicensesSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapClientsCompanyLicensesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapClientsCompanyLicensesSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapClientsCompanyLicensesSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.resetpassResponse GalnoRex.LicenceService.LicenseServicePortType.resetpass(GalnoRex.LicenceService.resetpassRequest request) {
            return base.Channel.resetpass(request);
        }
        
        public bool resetpass(string login) {
            GalnoRex.LicenceService.resetpassRequest inValue = new GalnoRex.LicenceService.resetpassRequest();
            inValue.login = login;
            GalnoRex.LicenceService.resetpassResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).resetpass(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Dealer_SideResponse GalnoRex.LicenceService.LicenseServicePortType.haveClientCompanyCommercialLicences_Dealer_Side(GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Dealer_SideRequest request) {
            return base.Channel.haveClientCompanyCommercialLicences_Dealer_Side(request);
        }
        
        public GalnoRex.LicenceService.BooleanReturnAnswer haveClientCompanyCommercialLicences_Dealer_Side(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Dealer_SideRequest inValue = new GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Dealer_SideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Dealer_SideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).haveClientCompanyCommercialLicences_Dealer_Side(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getCompanyLimit_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getCompanyLimit_AdminSide(GalnoRex.LicenceService.getCompanyLimit_AdminSideRequest request) {
            return base.Channel.getCompanyLimit_AdminSide(request);
        }
        
        public int getCompanyLimit_AdminSide(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getCompanyLimit_AdminSideRequest inValue = new GalnoRex.LicenceService.getCompanyLimit_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getCompanyLimit_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getCompanyLimit_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDealersPersonsCompanies_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getDealersPersonsCompanies_AdminSide(GalnoRex.LicenceService.getDealersPersonsCompanies_AdminSideRequest request) {
            return base.Channel.getDealersPersonsCompanies_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.PersonDealerCompanyArrayReturnAnswer getDealersPersonsCompanies_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getDealersPersonsCompanies_AdminSideRequest inValue = new GalnoRex.LicenceService.getDealersPersonsCompanies_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getDealersPersonsCompanies_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDealersPersonsCompanies_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.generateReadOnlyContainer_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.generateReadOnlyContainer_DealerSide(GalnoRex.LicenceService.generateReadOnlyContainer_DealerSideRequest request) {
            return base.Channel.generateReadOnlyContainer_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.StringReturnAnswer generateReadOnlyContainer_DealerSide(string login, string pass, string zippedContent) {
            GalnoRex.LicenceService.generateReadOnlyContainer_DealerSideRequest inValue = new GalnoRex.LicenceService.generateReadOnlyContainer_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.zippedContent = zippedContent;
            GalnoRex.LicenceService.generateReadOnlyContainer_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).generateReadOnlyContainer_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMaintenanceRequestsCount_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMaintenanceRequestsCount_AdminSide(GalnoRex.LicenceService.getMaintenanceRequestsCount_AdminSideRequest request) {
            return base.Channel.getMaintenanceRequestsCount_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.IntReturnAnswer getMaintenanceRequestsCount_AdminSide(string filter, string login, string pass) {
            GalnoRex.LicenceService.getMaintenanceRequestsCount_AdminSideRequest inValue = new GalnoRex.LicenceService.getMaintenanceRequestsCount_AdminSideRequest();
            inValue.filter = filter;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMaintenanceRequestsCount_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMaintenanceRequestsCount_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getCompanyStuff_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getCompanyStuff_AdminSide(GalnoRex.LicenceService.getCompanyStuff_AdminSideRequest request) {
            return base.Channel.getCompanyStuff_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.ClientPersonArrayReturnAnswer getCompanyStuff_AdminSide(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getCompanyStuff_AdminSideRequest inValue = new GalnoRex.LicenceService.getCompanyStuff_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getCompanyStuff_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getCompanyStuff_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapClientsSorting_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapClientsSorting_DealerSide(GalnoRex.LicenceService.getIdMapClientsSorting_DealerSideRequest request) {
            return base.Channel.getIdMapClientsSorting_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapClientsSorting_DealerSide(string filed, bool reverse, string login, string pass) {
            GalnoRex.LicenceService.getIdMapClientsSorting_DealerSideRequest inValue = new GalnoRex.LicenceService.getIdMapClientsSorting_DealerSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapClientsSorting_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapClientsSorting_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDefaultWelcomeMail_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getDefaultWelcomeMail_AdminSide(GalnoRex.LicenceService.getDefaultWelcomeMail_AdminSideRequest request) {
            return base.Channel.getDefaultWelcomeMail_AdminSide(request);
        }
        
        public string getDefaultWelcomeMail_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getDefaultWelcomeMail_AdminSideRequest inValue = new GalnoRex.LicenceService.getDefaultWelcomeMail_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getDefaultWelcomeMail_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDefaultWelcomeMail_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.acceptLicense_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.acceptLicense_AdminSide(GalnoRex.LicenceService.acceptLicense_AdminSideRequest request) {
            return base.Channel.acceptLicense_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.LicenseReturnAnswer acceptLicense_AdminSide(int licenseId, string login, string pass) {
            GalnoRex.LicenceService.acceptLicense_AdminSideRequest inValue = new GalnoRex.LicenceService.acceptLicense_AdminSideRequest();
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.acceptLicense_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).acceptLicense_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getChangeLogsResponse GalnoRex.LicenceService.LicenseServicePortType.getChangeLogs(GalnoRex.LicenceService.getChangeLogsRequest request) {
            return base.Channel.getChangeLogs(request);
        }
        
        public GalnoRex.LicenceService.ChangeLogEntry[] getChangeLogs(int startRevision, int endRevision, string module, string status, string version, string duid) {
            GalnoRex.LicenceService.getChangeLogsRequest inValue = new GalnoRex.LicenceService.getChangeLogsRequest();
            inValue.startRevision = startRevision;
            inValue.endRevision = endRevision;
            inValue.module = module;
            inValue.status = status;
            inValue.version = version;
            inValue.duid = duid;
            GalnoRex.LicenceService.getChangeLogsResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getChangeLogs(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getLicencesCountResponse GalnoRex.LicenceService.LicenseServicePortType.getLicencesCount(GalnoRex.LicenceService.getLicencesCountRequest request) {
            return base.Channel.getLicencesCount(request);
        }
        
        public int getLicencesCount(string pass, long start, long stop, bool total, int dealerCompanyId, bool trial, bool education, bool commercial, bool paid, bool unpaid, bool used, bool unUsed, bool software, bool hardware, bool accepted, bool rejected, bool @unchecked, GalnoRex.LicenceService.Product[] productsFilter, bool productsFilterExcludeMode) {
            GalnoRex.LicenceService.getLicencesCountRequest inValue = new GalnoRex.LicenceService.getLicencesCountRequest();
            inValue.pass = pass;
            inValue.start = start;
            inValue.stop = stop;
            inValue.total = total;
            inValue.dealerCompanyId = dealerCompanyId;
            inValue.trial = trial;
            inValue.education = education;
            inValue.commercial = commercial;
            inValue.paid = paid;
            inValue.unpaid = unpaid;
            inValue.used = used;
            inValue.unUsed = unUsed;
            inValue.software = software;
            inValue.hardware = hardware;
            inValue.accepted = accepted;
            inValue.rejected = rejected;
            inValue.@unchecked = @unchecked;
            inValue.productsFilter = productsFilter;
            inValue.productsFilterExcludeMode = productsFilterExcludeMode;
            GalnoRex.LicenceService.getLicencesCountResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getLicencesCount(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getAdminAppVersionResponse GalnoRex.LicenceService.LicenseServicePortType.getAdminAppVersion(GalnoRex.LicenceService.getAdminAppVersionRequest request) {
            return base.Channel.getAdminAppVersion(request);
        }
        
        public string getAdminAppVersion() {
            GalnoRex.LicenceService.getAdminAppVersionRequest inValue = new GalnoRex.LicenceService.getAdminAppVersionRequest();
            GalnoRex.LicenceService.getAdminAppVersionResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getAdminAppVersion(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getCompanyCountry_AnySideResponse GalnoRex.LicenceService.LicenseServicePortType.getCompanyCountry_AnySide(GalnoRex.LicenceService.getCompanyCountry_AnySideRequest request) {
            return base.Channel.getCompanyCountry_AnySide(request);
        }
        
        public GalnoRex.LicenceService.CountryCodeReturnAnswer getCompanyCountry_AnySide(int wantedCompanyId) {
            GalnoRex.LicenceService.getCompanyCountry_AnySideRequest inValue = new GalnoRex.LicenceService.getCompanyCountry_AnySideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            GalnoRex.LicenceService.getCompanyCountry_AnySideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getCompanyCountry_AnySide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Admin_SideResponse GalnoRex.LicenceService.LicenseServicePortType.haveClientCompanyCommercialLicences_Admin_Side(GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Admin_SideRequest request) {
            return base.Channel.haveClientCompanyCommercialLicences_Admin_Side(request);
        }
        
        public GalnoRex.LicenceService.BooleanReturnAnswer haveClientCompanyCommercialLicences_Admin_Side(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Admin_SideRequest inValue = new GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Admin_SideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.haveClientCompanyCommercialLicences_Admin_SideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).haveClientCompanyCommercialLicences_Admin_Side(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.monitoringTestActiveDirectoryResponse GalnoRex.LicenceService.LicenseServicePortType.monitoringTestActiveDirectory(GalnoRex.LicenceService.monitoringTestActiveDirectoryRequest request) {
            return base.Channel.monitoringTestActiveDirectory(request);
        }
        
        public int monitoringTestActiveDirectory() {
            GalnoRex.LicenceService.monitoringTestActiveDirectoryRequest inValue = new GalnoRex.LicenceService.monitoringTestActiveDirectoryRequest();
            GalnoRex.LicenceService.monitoringTestActiveDirectoryResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).monitoringTestActiveDirectory(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getCompaniesByApplicationProducts_IncludeTrialResponse GalnoRex.LicenceService.LicenseServicePortType.getCompaniesByApplicationProducts_IncludeTrial(GalnoRex.LicenceService.getCompaniesByApplicationProducts_IncludeTrialRequest request) {
            return base.Channel.getCompaniesByApplicationProducts_IncludeTrial(request);
        }
        
        public GalnoRex.LicenceService.CompanyArrayReturnAnswer getCompaniesByApplicationProducts_IncludeTrial(string login, string pass, string appName, string appVer) {
            GalnoRex.LicenceService.getCompaniesByApplicationProducts_IncludeTrialRequest inValue = new GalnoRex.LicenceService.getCompaniesByApplicationProducts_IncludeTrialRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.appName = appName;
            inValue.appVer = appVer;
            GalnoRex.LicenceService.getCompaniesByApplicationProducts_IncludeTrialResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getCompaniesByApplicationProducts_IncludeTrial(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.addExistingProductToLicense_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.addExistingProductToLicense_DealerSide(GalnoRex.LicenceService.addExistingProductToLicense_DealerSideRequest request) {
            return base.Channel.addExistingProductToLicense_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.ProductReturnAnswer addExistingProductToLicense_DealerSide(int productId, int licenseId, string login, string pass) {
            GalnoRex.LicenceService.addExistingProductToLicense_DealerSideRequest inValue = new GalnoRex.LicenceService.addExistingProductToLicense_DealerSideRequest();
            inValue.productId = productId;
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.addExistingProductToLicense_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).addExistingProductToLicense_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapRejectedLicensesSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapRejectedLicensesSorting_AdminSide(GalnoRex.LicenceService.getIdMapRejectedLicensesSorting_AdminSideRequest request) {
            return base.Channel.getIdMapRejectedLicensesSorting_AdminSide(request);
        }
        
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapRejectedLicensesSorting_AdminSide(string filed, bool reverse, string login, string pass) {
            GalnoRex.LicenceService.getIdMapRejectedLicensesSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapRejectedLicensesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapRejectedLicensesSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapRejectedLicensesSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.generateLicenseFile_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.generateLicenseFile_DealerSide(GalnoRex.LicenceService.generateLicenseFile_DealerSideRequest request) {
            return base.Channel.generateLicenseFile_DealerSide(request);
        }
        
        public GalnoRex.LicenceService.LicenseReturnAnswer generateLicenseFile_DealerSide(string login, string pass, int clientId, GalnoRex.LicenceService.License license) {
            GalnoRex.LicenceService.generateLicenseFile_DealerSideRequest inValue = new GalnoRex.LicenceService.generateLicenseFile_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.clientId = clientId;
            inValue.license = license;
            GalnoRex.LicenceService.generateLicenseFile_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).generateLicenseFile_DealerSide(inValue);
            return retVal.@return;
        }
    }
}
