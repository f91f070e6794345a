#pragma warning disable 1591

namespace GalnoRex.LicenceService {
    
    
    public partial class LicenseServicePortTypeClient : System.ServiceModel.ClientBase<LicenseServicePortType>, LicenseServicePortType {
        /// <summary>
        /// The EditorBrowsable Advanced attribute keeps this request-wrapper overload out of
        /// default IntelliSense lists, so callers are steered to the flat-parameter method below.
        /// Because it is an explicit interface member, it can be called only through a
        /// LicenseServicePortType reference. It hands the request object to the channel unchanged
        /// and returns the channel's response unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerAppVersionResponse LicenseServicePortType.getDealerAppVersion(getDealerAppVersionRequest request) {
            // base.Channel is the LicenseServicePortType proxy that ClientBase maintains, and
            // reading it creates the channel if none exists yet. The call blocks until a reply
            // arrives or the channel throws. Any exception reaches the caller unchanged, because
            // nothing in this class catches it.
            return base.Channel.getDealerAppVersion(request);
        }
        
        /// <summary>
        /// Takes no arguments and sends an empty getDealerAppVersionRequest, so no login or pass
        /// travels with this call. The result is the bare string from the response, not an answer
        /// wrapper object.
        /// </summary>
        public string getDealerAppVersion() {
            getDealerAppVersionRequest inValue = new getDealerAppVersionRequest();
            // The cast is required because the wrapper overload is an explicit implementation.
            // Without it, getDealerAppVersion(inValue) would resolve against the class, where the
            // only overload takes no parameters, and the code would not compile.
            getDealerAppVersionResponse retVal = ((LicenseServicePortType)(this)).getDealerAppVersion(inValue);
            // @return escapes the C# keyword so the response member literally named return can be
            // read; that member carries the operation's result.
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        generateKeyUpdateUtility_DealerSideResponse LicenseServicePortType.generateKeyUpdateUtility_DealerSide(generateKeyUpdateUtility_DealerSideRequest request) {
            // Like every explicit member in this class, this is a single forwarding line; any
            // logging or retry placed here would apply only to this one operation.
            return base.Channel.generateKeyUpdateUtility_DealerSide(request);
        }
        
        /// <summary>
        /// All five arguments are assigned to request fields of the same names with no checks, so a
        /// null license or empty login is sent as given. The two flags useStartTime and useEndTime
        /// are forwarded exactly as passed; what they change is decided by the service, not here.
        /// </summary>
        public StringReturnAnswer generateKeyUpdateUtility_DealerSide(GalnoRex.LicenceService.License license, bool useStartTime, bool useEndTime, string login, string pass) {
            generateKeyUpdateUtility_DealerSideRequest inValue = new generateKeyUpdateUtility_DealerSideRequest();
            inValue.license = license;
            inValue.useStartTime = useStartTime;
            inValue.useEndTime = useEndTime;
            inValue.login = login;
            inValue.pass = pass;
            // Routing through the explicit member keeps a single path to the channel, so the flat
            // method and any caller that holds the interface reach the service the same way.
            generateKeyUpdateUtility_DealerSideResponse retVal = ((LicenseServicePortType)(this)).generateKeyUpdateUtility_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompany_AdminSideResponse LicenseServicePortType.getCompany_AdminSide(getCompany_AdminSideRequest request) {
            // The admin-side getCompany request goes to the channel as built by the wrapper below,
            // with wantedCompanyId, login and pass already set.
            return base.Channel.getCompany_AdminSide(request);
        }
        
        /// <summary>
        /// wantedCompanyId is forwarded with no range check, so zero or a negative id is sent
        /// unchanged and any rejection comes back from the service inside the CompanyReturnAnswer
        /// or as a thrown fault.
        /// </summary>
        public CompanyReturnAnswer getCompany_AdminSide(int wantedCompanyId, string login, string pass) {
            getCompany_AdminSideRequest inValue = new getCompany_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getCompany_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        loginDealer_DornezoStoreSideResponse LicenseServicePortType.loginDealer_DornezoStoreSide(loginDealer_DornezoStoreSideRequest request) {
            return base.Channel.loginDealer_DornezoStoreSide(request);
        }
        
        /// <summary>
        /// Only login and pass are sent, and the method returns a plain string rather than an
        /// answer object. How to read that string depends on the service, not on this code.
        /// </summary>
        public string loginDealer_DornezoStoreSide(string login, string pass) {
            loginDealer_DornezoStoreSideRequest inValue = new loginDealer_DornezoStoreSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            loginDealer_DornezoStoreSideResponse retVal = ((LicenseServicePortType)(this)).loginDealer_DornezoStoreSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse LicenseServicePortType.getIdMapDealerCompanyStuffPersonsSorting_AdminSide(getIdMapDealerCompanyStuffPersonsSorting_AdminSideRequest request) {
            return base.Channel.getIdMapDealerCompanyStuffPersonsSorting_AdminSide(request);
        }
        
        /// <summary>
        /// The parameter name filed is kept as it stands because it matches the request field. The
        /// sort key filed and the reverse flag are only transmitted; ordering of the returned ids
        /// is done by the service, so for example filed "x" with reverse true is copied into the
        /// request as "x" and true.
        /// </summary>
        public IntArrayAnswer getIdMapDealerCompanyStuffPersonsSorting_AdminSide(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
            getIdMapDealerCompanyStuffPersonsSorting_AdminSideRequest inValue = new getIdMapDealerCompanyStuffPersonsSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapDealerCompanyStuffPersonsSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapAllLicenses_AdminSideResponse LicenseServicePortType.getIdMapAllLicenses_AdminSide(getIdMapAllLicenses_AdminSideRequest request) {
            return base.Channel.getIdMapAllLicenses_AdminSide(request);
        }
        
        /// <summary>
        /// Carries nothing but the credentials, so the set of ids returned in the IntArrayAnswer
        /// depends entirely on the service and the account behind login.
        /// </summary>
        public IntArrayAnswer getIdMapAllLicenses_AdminSide(string login, string pass) {
            getIdMapAllLicenses_AdminSideRequest inValue = new getIdMapAllLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getIdMapAllLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapAllLicenses_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMaintenanceRequests_AdminSideResponse LicenseServicePortType.getMaintenanceRequests_AdminSide(getMaintenanceRequests_AdminSideRequest request) {
            return base.Channel.getMaintenanceRequests_AdminSide(request);
        }
        
        /// <summary>
        /// The most heavily parameterised call here: eight values copied field by field with no
        /// checks between them. For example, start 0, end 20, lastID 0 and reverse false arrive at
        /// the service exactly so, and nothing here enforces that start is below end or that lastID
        /// is non-negative.
        /// </summary>
        public MaintenanceRequestArrayReturnAnswer getMaintenanceRequests_AdminSide(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass) {
            getMaintenanceRequests_AdminSideRequest inValue = new getMaintenanceRequests_AdminSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            // The assignments above finish before this single call, so reordering them would not
            // change the message sent; a field left unset would go out with its default value.
            getMaintenanceRequests_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getMaintenanceRequests_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isPersonDealerResponse LicenseServicePortType.isPersonDealer(isPersonDealerRequest request) {
            return base.Channel.isPersonDealer(request);
        }
        
        /// <summary>
        /// personId and the credentials are forwarded; the yes-or-no answer comes back inside a
        /// BooleanReturnAnswer rather than as a bare bool.
        /// </summary>
        public BooleanReturnAnswer isPersonDealer(int personId, string login, string pass) {
            isPersonDealerRequest inValue = new isPersonDealerRequest();
            inValue.personId = personId;
            inValue.login = login;
            inValue.pass = pass;
            isPersonDealerResponse retVal = ((LicenseServicePortType)(this)).isPersonDealer(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicenseProducts_DealerSideResponse LicenseServicePortType.getLicenseProducts_DealerSide(getLicenseProducts_DealerSideRequest request) {
            return base.Channel.getLicenseProducts_DealerSide(request);
        }
        
        /// <summary>
        /// Shares its shape with the admin-side and client-side product calls further down: int id,
        /// login, pass, and a ProductArrayReturnAnswer result. Each uses its own request type and
        /// so reaches a different service operation; swapping one for another compiles but calls a
        /// different operation.
        /// </summary>
        public ProductArrayReturnAnswer getLicenseProducts_DealerSide(int licenseId, string login, string pass) {
            getLicenseProducts_DealerSideRequest inValue = new getLicenseProducts_DealerSideRequest();
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            getLicenseProducts_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getLicenseProducts_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateDealer_DealerSideResponse LicenseServicePortType.updateDealer_DealerSide(updateDealer_DealerSideRequest request) {
            return base.Channel.updateDealer_DealerSide(request);
        }
        
        /// <summary>
        /// The Dealer object is assigned to the request as passed, without copying or inspecting it
        /// here, and the service's view of the dealer returns as a DealerReturnAnswer.
        /// </summary>
        public DealerReturnAnswer updateDealer_DealerSide(GalnoRex.LicenceService.Dealer dealer, string login, string pass) {
            updateDealer_DealerSideRequest inValue = new updateDealer_DealerSideRequest();
            inValue.dealer = dealer;
            inValue.login = login;
            inValue.pass = pass;
            updateDealer_DealerSideResponse retVal = ((LicenseServicePortType)(this)).updateDealer_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerIdByLicenceId_AdminSideResponse LicenseServicePortType.getDealerIdByLicenceId_AdminSide(getDealerIdByLicenceId_AdminSideRequest request) {
            return base.Channel.getDealerIdByLicenceId_AdminSide(request);
        }
        
        /// <summary>
        /// licId is forwarded as given, and the dealer id comes back wrapped in an IntReturnAnswer,
        /// not as a raw int like getProtocolVersion below.
        /// </summary>
        public IntReturnAnswer getDealerIdByLicenceId_AdminSide(int licId, string login, string pass) {
            getDealerIdByLicenceId_AdminSideRequest inValue = new getDealerIdByLicenceId_AdminSideRequest();
            inValue.licId = licId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerIdByLicenceId_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerIdByLicenceId_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicUserData_ClientSideResponse LicenseServicePortType.getLicUserData_ClientSide(getLicUserData_ClientSideRequest request) {
            return base.Channel.getLicUserData_ClientSide(request);
        }
        
        /// <summary>
        /// Unlike most methods here, this one takes id and guid instead of login and pass, so none
        /// of the credential fields used elsewhere are set on this request.
        /// </summary>
        public StringReturnAnswer getLicUserData_ClientSide(int id, string guid) {
            getLicUserData_ClientSideRequest inValue = new getLicUserData_ClientSideRequest();
            inValue.id = id;
            inValue.guid = guid;
            getLicUserData_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getLicUserData_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicenseProducts_AdminSideResponse LicenseServicePortType.getLicenseProducts_AdminSide(getLicenseProducts_AdminSideRequest request) {
            return base.Channel.getLicenseProducts_AdminSide(request);
        }
        
        /// <summary>
        /// The admin-side counterpart of the product lookup; the id travels in wantedLicenseId,
        /// whereas the dealer-side and client-side versions use a field named licenseId.
        /// </summary>
        public ProductArrayReturnAnswer getLicenseProducts_AdminSide(int wantedLicenseId, string login, string pass) {
            getLicenseProducts_AdminSideRequest inValue = new getLicenseProducts_AdminSideRequest();
            inValue.wantedLicenseId = wantedLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            getLicenseProducts_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getLicenseProducts_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addLicenseToMyClient_DealerSideResponse LicenseServicePortType.addLicenseToMyClient_DealerSide(addLicenseToMyClient_DealerSideRequest request) {
            return base.Channel.addLicenseToMyClient_DealerSide(request);
        }
        
        /// <summary>
        /// Both the License object and clientId go into one request, so the service receives them
        /// together; the returned LicenseReturnAnswer comes from the service's reply.
        /// </summary>
        public LicenseReturnAnswer addLicenseToMyClient_DealerSide(GalnoRex.LicenceService.License license, int clientId, string login, string pass) {
            addLicenseToMyClient_DealerSideRequest inValue = new addLicenseToMyClient_DealerSideRequest();
            inValue.license = license;
            inValue.clientId = clientId;
            inValue.login = login;
            inValue.pass = pass;
            addLicenseToMyClient_DealerSideResponse retVal = ((LicenseServicePortType)(this)).addLicenseToMyClient_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteDealer_AdminSideResponse LicenseServicePortType.deleteDealer_AdminSide(deleteDealer_AdminSideRequest request) {
            return base.Channel.deleteDealer_AdminSide(request);
        }
        
        /// <summary>
        /// poorDealerId is used as it stands; it is the id sent for deletion, and success or
        /// refusal comes back in the BooleanReturnAnswer.
        /// </summary>
        public BooleanReturnAnswer deleteDealer_AdminSide(int poorDealerId, string login, string pass) {
            deleteDealer_AdminSideRequest inValue = new deleteDealer_AdminSideRequest();
            inValue.poorDealerId = poorDealerId;
            inValue.login = login;
            inValue.pass = pass;
            deleteDealer_AdminSideResponse retVal = ((LicenseServicePortType)(this)).deleteDealer_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteClientCompany_AdminSideResponse LicenseServicePortType.deleteClientCompany_AdminSide(deleteClientCompany_AdminSideRequest request) {
            return base.Channel.deleteClientCompany_AdminSide(request);
        }
        
        /// <summary>
        /// company_id keeps the underscore of its request field; the deletion result comes back in
        /// a BooleanReturnAnswer.
        /// </summary>
        public BooleanReturnAnswer deleteClientCompany_AdminSide(int company_id, string login, string pass) {
            deleteClientCompany_AdminSideRequest inValue = new deleteClientCompany_AdminSideRequest();
            inValue.company_id = company_id;
            inValue.login = login;
            inValue.pass = pass;
            deleteClientCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).deleteClientCompany_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerPersonByLicenceId_AdminSideResponse LicenseServicePortType.getDealerPersonByLicenceId_AdminSide(getDealerPersonByLicenceId_AdminSideRequest request) {
            return base.Channel.getDealerPersonByLicenceId_AdminSide(request);
        }
        
        /// <summary>
        /// Looks up by licence id like getDealerIdByLicenceId_AdminSide above, but returns a
        /// PersonReturnAnswer instead of an id.
        /// </summary>
        public PersonReturnAnswer getDealerPersonByLicenceId_AdminSide(int licId, string login, string pass) {
            getDealerPersonByLicenceId_AdminSideRequest inValue = new getDealerPersonByLicenceId_AdminSideRequest();
            inValue.licId = licId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerPersonByLicenceId_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerPersonByLicenceId_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setDealerResponsibleForCountry_AdminSideResponse LicenseServicePortType.setDealerResponsibleForCountry_AdminSide(setDealerResponsibleForCountry_AdminSideRequest request) {
            return base.Channel.setDealerResponsibleForCountry_AdminSide(request);
        }
        
        /// <summary>
        /// countrycode and companyId are both int, so passing them in swapped order compiles
        /// without warning and sends the wrong values; countrycode comes first.
        /// </summary>
        public BooleanReturnAnswer setDealerResponsibleForCountry_AdminSide(int countrycode, int companyId, string login, string pass) {
            setDealerResponsibleForCountry_AdminSideRequest inValue = new setDealerResponsibleForCountry_AdminSideRequest();
            inValue.countrycode = countrycode;
            inValue.companyId = companyId;
            inValue.login = login;
            inValue.pass = pass;
            setDealerResponsibleForCountry_AdminSideResponse retVal = ((LicenseServicePortType)(this)).setDealerResponsibleForCountry_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteMaintenance_AdminSideResponse LicenseServicePortType.deleteMaintenance_AdminSide(deleteMaintenance_AdminSideRequest request) {
            return base.Channel.deleteMaintenance_AdminSide(request);
        }
        
        /// <summary>
        /// maintenanceID is forwarded unchanged, and the result comes back as a
        /// BooleanReturnAnswer.
        /// </summary>
        public BooleanReturnAnswer deleteMaintenance_AdminSide(int maintenanceID, string login, string pass) {
            deleteMaintenance_AdminSideRequest inValue = new deleteMaintenance_AdminSideRequest();
            inValue.maintenanceID = maintenanceID;
            inValue.login = login;
            inValue.pass = pass;
            deleteMaintenance_AdminSideResponse retVal = ((LicenseServicePortType)(this)).deleteMaintenance_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicenseProducts_ClientSideResponse LicenseServicePortType.getLicenseProducts_ClientSide(getLicenseProducts_ClientSideRequest request) {
            return base.Channel.getLicenseProducts_ClientSide(request);
        }
        
        /// <summary>
        /// Client-side variant of the product lookup, with the same parameter list and result type
        /// as the dealer-side one; only the request type, and so the remote operation, differs.
        /// </summary>
        public ProductArrayReturnAnswer getLicenseProducts_ClientSide(int licenseId, string login, string pass) {
            getLicenseProducts_ClientSideRequest inValue = new getLicenseProducts_ClientSideRequest();
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            getLicenseProducts_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getLicenseProducts_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        releaseSurrogate_AdminSideResponse LicenseServicePortType.releaseSurrogate_AdminSide(releaseSurrogate_AdminSideRequest request) {
            return base.Channel.releaseSurrogate_AdminSide(request);
        }
        
        /// <summary>
        /// The Surrogate object is placed into the request as given, and the outcome returns as a
        /// BooleanReturnAnswer.
        /// </summary>
        public BooleanReturnAnswer releaseSurrogate_AdminSide(GalnoRex.LicenceService.Surrogate surrogate, string login, string pass) {
            releaseSurrogate_AdminSideRequest inValue = new releaseSurrogate_AdminSideRequest();
            inValue.surrogate = surrogate;
            inValue.login = login;
            inValue.pass = pass;
            releaseSurrogate_AdminSideResponse retVal = ((LicenseServicePortType)(this)).releaseSurrogate_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProtocolVersionResponse LicenseServicePortType.getProtocolVersion(getProtocolVersionRequest request) {
            return base.Channel.getProtocolVersion(request);
        }
        
        /// <summary>
        /// Takes no parameters and returns the raw int from the response. Like getDealerAppVersion,
        /// it sends an empty request with no credentials.
        /// </summary>
        public int getProtocolVersion() {
            getProtocolVersionRequest inValue = new getProtocolVersionRequest();
            getProtocolVersionResponse retVal = ((LicenseServicePortType)(this)).getProtocolVersion(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapLicenseProducts_ClientSideResponse LicenseServicePortType.getIdMapLicenseProducts_ClientSide(getIdMapLicenseProducts_ClientSideRequest request) {
            return base.Channel.getIdMapLicenseProducts_ClientSide(request);
        }
        
        /// <summary>
        /// The client-side id map for a licence's products: licenseId and the credentials go out,
        /// and an IntArrayAnswer comes back.
        /// </summary>
        public IntArrayAnswer getIdMapLicenseProducts_ClientSide(int licenseId, string login, string pass) {
            getIdMapLicenseProducts_ClientSideRequest inValue = new getIdMapLicenseProducts_ClientSideRequest();
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapLicenseProducts_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapLicenseProducts_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLastLogin_AdminSideResponse LicenseServicePortType.getLastLogin_AdminSide(getLastLogin_AdminSideRequest request) {
            return base.Channel.getLastLogin_AdminSide(request);
        }
        
        /// <summary>
        /// The long result is taken straight from the response with no wrapper object. Its unit or
        /// epoch is set by the service and is not interpreted here.
        /// </summary>
        public long getLastLogin_AdminSide(string login, string pass) {
            getLastLogin_AdminSideRequest inValue = new getLastLogin_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getLastLogin_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getLastLogin_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setDealerAppVersion_JenkinsSideResponse LicenseServicePortType.setDealerAppVersion_JenkinsSide(setDealerAppVersion_JenkinsSideRequest request) {
            return base.Channel.setDealerAppVersion_JenkinsSide(request);
        }
        
        /// <summary>
        /// Returns a bare bool rather than a BooleanReturnAnswer. val is sent as the only payload
        /// besides the credentials, and an exception from the channel ends the call without any
        /// bool result.
        /// </summary>
        public bool setDealerAppVersion_JenkinsSide(string val, string login, string pass) {
            setDealerAppVersion_JenkinsSideRequest inValue = new setDealerAppVersion_JenkinsSideRequest();
            inValue.val = val;
            inValue.login = login;
            inValue.pass = pass;
            setDealerAppVersion_JenkinsSideResponse retVal = ((LicenseServicePortType)(this)).setDealerAppVersion_JenkinsSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapLicenseProducts_AdminSideResponse LicenseServicePortType.getIdMapLicenseProducts_AdminSide(getIdMapLicenseProducts_AdminSideRequest request) {
            return base.Channel.getIdMapLicenseProducts_AdminSide(request);
        }
        
        /// <summary>
        /// Admin-side id map for a licence's products, keyed by wantedLicenseId. It mirrors
        /// getLicenseProducts_AdminSide but returns ids only.
        /// </summary>
        public IntArrayAnswer getIdMapLicenseProducts_AdminSide(int wantedLicenseId, string login, string pass) {
            getIdMapLicenseProducts_AdminSideRequest inValue = new getIdMapLicenseProducts_AdminSideRequest();
            inValue.wantedLicenseId = wantedLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapLicenseProducts_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapLicenseProducts_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientsCompanyLicenses_AdminSideResponse LicenseServicePortType.getClientsCompanyLicenses_AdminSide(getClientsCompanyLicenses_AdminSideRequest request) {
            return base.Channel.getClientsCompanyLicenses_AdminSide(request);
        }
        
        /// <summary>
        /// wantedCompanyId selects the company whose licences the service returns in a
        /// LicenseArrayReturnAnswer.
        /// </summary>
        public LicenseArrayReturnAnswer getClientsCompanyLicenses_AdminSide(int wantedCompanyId, string login, string pass) {
            getClientsCompanyLicenses_AdminSideRequest inValue = new getClientsCompanyLicenses_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getClientsCompanyLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getClientsCompanyLicenses_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapLicenseProductsSorting_DealerSideResponse LicenseServicePortType.getIdMapLicenseProductsSorting_DealerSide(getIdMapLicenseProductsSorting_DealerSideRequest request) {
            return base.Channel.getIdMapLicenseProductsSorting_DealerSide(request);
        }
        
        /// <summary>
        /// Same sorting pair as getIdMapDealerCompanyStuffPersonsSorting_AdminSide (filed, then
        /// reverse), followed by wantedLicenseId and the credentials, all copied in the order
        /// listed.
        /// </summary>
        public IntArrayAnswer getIdMapLicenseProductsSorting_DealerSide(string filed, bool reverse, int wantedLicenseId, string login, string pass) {
            getIdMapLicenseProductsSorting_DealerSideRequest inValue = new getIdMapLicenseProductsSorting_DealerSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedLicenseId = wantedLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapLicenseProductsSorting_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapLicenseProductsSorting_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        rejectLicense_AdminSideResponse LicenseServicePortType.rejectLicense_AdminSide(rejectLicense_AdminSideRequest request) {
            return base.Channel.rejectLicense_AdminSide(request);
        }
        
        /// <summary>
        /// licenseId and the credentials are forwarded, and the service's reply returns as a
        /// LicenseReturnAnswer.
        /// </summary>
        public LicenseReturnAnswer rejectLicense_AdminSide(int licenseId, string login, string pass) {
            rejectLicense_AdminSideRequest inValue = new rejectLicense_AdminSideRequest();
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            rejectLicense_AdminSideResponse retVal = ((LicenseServicePortType)(this)).rejectLicense_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        haveDealerCompanyUnpaidProducts_Dealer_SideResponse LicenseServicePortType.haveDealerCompanyUnpaidProducts_Dealer_Side(haveDealerCompanyUnpaidProducts_Dealer_SideRequest request) {
            return base.Channel.haveDealerCompanyUnpaidProducts_Dealer_Side(request);
        }
        
        /// <summary>
        /// Sends only the credentials, so the dealer company being checked is identified by the
        /// service from login. The _Dealer_Side suffix is kept as it stands.
        /// </summary>
        public BooleanReturnAnswer haveDealerCompanyUnpaidProducts_Dealer_Side(string login, string pass) {
            haveDealerCompanyUnpaidProducts_Dealer_SideRequest inValue = new haveDealerCompanyUnpaidProducts_Dealer_SideRequest();
            inValue.login = login;
            inValue.pass = pass;
            haveDealerCompanyUnpaidProducts_Dealer_SideResponse retVal = ((LicenseServicePortType)(this)).haveDealerCompanyUnpaidProducts_Dealer_Side(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientCompany_ClientSideResponse LicenseServicePortType.getClientCompany_ClientSide(getClientCompany_ClientSideRequest request) {
            return base.Channel.getClientCompany_ClientSide(request);
        }
        
        /// <summary>
        /// Also identified only by login and pass. The admin-side getCompany_AdminSide above
        /// instead takes an explicit company id.
        /// </summary>
        public CompanyReturnAnswer getClientCompany_ClientSide(string login, string pass) {
            getClientCompany_ClientSideRequest inValue = new getClientCompany_ClientSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getClientCompany_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getClientCompany_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        haveClientCompanyUnpaidProducts_Admin_SideResponse LicenseServicePortType.haveClientCompanyUnpaidProducts_Admin_Side(haveClientCompanyUnpaidProducts_Admin_SideRequest request) {
            return base.Channel.haveClientCompanyUnpaidProducts_Admin_Side(request);
        }
        
        /// <summary>
        /// Admin-side counterpart of the unpaid-products check, with the company chosen explicitly
        /// through wantedCompanyId rather than taken from the caller's login.
        /// </summary>
        public BooleanReturnAnswer haveClientCompanyUnpaidProducts_Admin_Side(int wantedCompanyId, string login, string pass) {
            haveClientCompanyUnpaidProducts_Admin_SideRequest inValue = new haveClientCompanyUnpaidProducts_Admin_SideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            haveClientCompanyUnpaidProducts_Admin_SideResponse retVal = ((LicenseServicePortType)(this)).haveClientCompanyUnpaidProducts_Admin_Side(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllClientCompanies_AdminSideResponse LicenseServicePortType.getAllClientCompanies_AdminSide(getAllClientCompanies_AdminSideRequest request) {
            return base.Channel.getAllClientCompanies_AdminSide(request);
        }
        
        /// <summary>
        /// No filter or paging parameters exist here, so whatever list the service sends back
        /// arrives in one CompanyArrayReturnAnswer.
        /// </summary>
        public CompanyArrayReturnAnswer getAllClientCompanies_AdminSide(string login, string pass) {
            getAllClientCompanies_AdminSideRequest inValue = new getAllClientCompanies_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getAllClientCompanies_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getAllClientCompanies_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMaintenancesByCompanyCount_DealerSideResponse LicenseServicePortType.getMaintenancesByCompanyCount_DealerSide(getMaintenancesByCompanyCount_DealerSideRequest request) {
            return base.Channel.getMaintenancesByCompanyCount_DealerSide(request);
        }
        
        /// <summary>
        /// filter is passed as a string without parsing here; the count comes back wrapped in an
        /// IntReturnAnswer.
        /// </summary>
        public IntReturnAnswer getMaintenancesByCompanyCount_DealerSide(int company_id, string filter, string login, string pass) {
            getMaintenancesByCompanyCount_DealerSideRequest inValue = new getMaintenancesByCompanyCount_DealerSideRequest();
            inValue.company_id = company_id;
            inValue.filter = filter;
            inValue.login = login;
            inValue.pass = pass;
            getMaintenancesByCompanyCount_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMaintenancesByCompanyCount_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapCompanyStuffPersons_AdminSideResponse LicenseServicePortType.getIdMapCompanyStuffPersons_AdminSide(getIdMapCompanyStuffPersons_AdminSideRequest request) {
            return base.Channel.getIdMapCompanyStuffPersons_AdminSide(request);
        }
        
        /// <summary>
        /// Unsorted version of the staff-person id map; the sorting variant adds filed and reverse
        /// in front of the same wantedCompanyId and credentials.
        /// </summary>
        public IntArrayAnswer getIdMapCompanyStuffPersons_AdminSide(int wantedCompanyId, string login, string pass) {
            getIdMapCompanyStuffPersons_AdminSideRequest inValue = new getIdMapCompanyStuffPersons_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapCompanyStuffPersons_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapCompanyStuffPersons_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerCompanyLanguages_AdminSideResponse LicenseServicePortType.getDealerCompanyLanguages_AdminSide(getDealerCompanyLanguages_AdminSideRequest request) {
            return base.Channel.getDealerCompanyLanguages_AdminSide(request);
        }
        
        /// <summary>
        /// Returns a StringsArrayAnswer for the company chosen by wantedCompanyId; the strings are
        /// passed through without processing.
        /// </summary>
        public StringsArrayAnswer getDealerCompanyLanguages_AdminSide(int wantedCompanyId, string login, string pass) {
            getDealerCompanyLanguages_AdminSideRequest inValue = new getDealerCompanyLanguages_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerCompanyLanguages_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerCompanyLanguages_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addClientAndCompany_DealerSideResponse LicenseServicePortType.addClientAndCompany_DealerSide(addClientAndCompany_DealerSideRequest request) {
            return base.Channel.addClientAndCompany_DealerSide(request);
        }
        
        /// <summary>
        /// Carries three entity objects plus two separate secrets: personPass belongs to the new
        /// person, while login and pass identify the caller. Mixing them up compiles, because all
        /// are strings.
        /// </summary>
        public PersonClientCompanyReturnAnswer addClientAndCompany_DealerSide(GalnoRex.LicenceService.Person person, string personPass, GalnoRex.LicenceService.Client client, GalnoRex.LicenceService.Company company, string login, string pass) {
            addClientAndCompany_DealerSideRequest inValue = new addClientAndCompany_DealerSideRequest();
            inValue.person = person;
            inValue.personPass = personPass;
            inValue.client = client;
            inValue.company = company;
            inValue.login = login;
            inValue.pass = pass;
            addClientAndCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).addClientAndCompany_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateProduct_DealerSideResponse LicenseServicePortType.updateProduct_DealerSide(updateProduct_DealerSideRequest request) {
            return base.Channel.updateProduct_DealerSide(request);
        }
        
        /// <summary>
        /// The Product object is sent as passed, and the reply returns as a ProductReturnAnswer.
        /// </summary>
        public ProductReturnAnswer updateProduct_DealerSide(GalnoRex.LicenceService.Product product, string login, string pass) {
            updateProduct_DealerSideRequest inValue = new updateProduct_DealerSideRequest();
            inValue.product = product;
            inValue.login = login;
            inValue.pass = pass;
            updateProduct_DealerSideResponse retVal = ((LicenseServicePortType)(this)).updateProduct_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientById_DealerSideResponse LicenseServicePortType.getClientById_DealerSide(getClientById_DealerSideRequest request) {
            return base.Channel.getClientById_DealerSide(request);
        }
        
        /// <summary>
        /// wantedClientId picks the client, and the answer type ClientPersonReturnAnswer is
        /// returned unwrapped from the response.
        /// </summary>
        public ClientPersonReturnAnswer getClientById_DealerSide(int wantedClientId, string login, string pass) {
            getClientById_DealerSideRequest inValue = new getClientById_DealerSideRequest();
            inValue.wantedClientId = wantedClientId;
            inValue.login = login;
            inValue.pass = pass;
            getClientById_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getClientById_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        helloResponse LicenseServicePortType.hello(helloRequest request) {
            return base.Channel.hello(request);
        }
        
        /// <summary>
        /// The only argument is name, and no credentials are sent. The returned string is whatever
        /// the service puts in the response's return member.
        /// </summary>
        public string hello(string name) {
            helloRequest inValue = new helloRequest();
            inValue.name = name;
            helloResponse retVal = ((LicenseServicePortType)(this)).hello(inValue);
            return retVal.@return;
        }
    }
}
#pragma warning restore 1591
