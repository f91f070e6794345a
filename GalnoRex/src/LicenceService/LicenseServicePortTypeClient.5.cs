namespace GalnoRex.LicenceService {
	public partial class LicenseServicePortTypeClient : System.ServiceModel.ClientBase<LicenseServicePortType>, LicenseServicePortType {
		/// <summary>
		/// EditorBrowsableState.Advanced hides this request-object overload from default code
		/// completion, so callers are steered to the typed wrapper below.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		markProductUnPaid_AdminSideResponse LicenseServicePortType.markProductUnPaid_AdminSide(markProductUnPaid_AdminSideRequest request) {
            // Channel is read from ClientBase on every call, and faults or communication
            // exceptions from it reach the caller unchanged.
            return base.Channel.markProductUnPaid_AdminSide(request);
        }
		
		public ProductReturnAnswer markProductUnPaid_AdminSide(int product_id, string login, string pass) {
            markProductUnPaid_AdminSideRequest inValue = new markProductUnPaid_AdminSideRequest();
            inValue.product_id = product_id;
            inValue.login = login;
            inValue.pass = pass;
            // The cast is needed because the request overload is an explicit interface member;
            // called on the class type alone it would not compile.
            markProductUnPaid_AdminSideResponse retVal = ((LicenseServicePortType)(this)).markProductUnPaid_AdminSide(inValue);
            // If the channel returned null, reading @return would throw NullReferenceException.
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getDealerByPersonId_AdminSideResponse LicenseServicePortType.getDealerByPersonId_AdminSide(getDealerByPersonId_AdminSideRequest request) {
            // Reachable only through the interface type, as in the cast of the wrapper below.
            return base.Channel.getDealerByPersonId_AdminSide(request);
        }
		
		/// <summary>
		/// wantedId is sent as given; zero or negative values are not rejected on this side.
		/// </summary>
		public DealerReturnAnswer getDealerByPersonId_AdminSide(int wantedId, string login, string pass) {
            getDealerByPersonId_AdminSideRequest inValue = new getDealerByPersonId_AdminSideRequest();
            inValue.wantedId = wantedId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerByPersonId_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerByPersonId_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getMyClients_DealerSideResponse LicenseServicePortType.getMyClients_DealerSide(getMyClients_DealerSideRequest request) {
            return base.Channel.getMyClients_DealerSide(request);
        }
		
		/// <summary>
		/// The request carries only the two credential fields.
		/// </summary>
		public ClientArrayReturnAnswer getMyClients_DealerSide(string login, string pass) {
            getMyClients_DealerSideRequest inValue = new getMyClients_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            // As in every wrapper, the call blocks until the response arrives or the channel
            // throws.
            getMyClients_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMyClients_DealerSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapCompanyStuffPersonsSorting_AdminSideResponse LicenseServicePortType.getIdMapCompanyStuffPersonsSorting_AdminSide(getIdMapCompanyStuffPersonsSorting_AdminSideRequest request) {
            return base.Channel.getIdMapCompanyStuffPersonsSorting_AdminSide(request);
        }
		
		/// <summary>
		/// filed and reverse are copied as given, including a null or empty filed.
		/// </summary>
		public IntArrayAnswer getIdMapCompanyStuffPersonsSorting_AdminSide(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
            getIdMapCompanyStuffPersonsSorting_AdminSideRequest inValue = new getIdMapCompanyStuffPersonsSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            // wantedCompanyId is set after the sort fields; order of assignment does not matter,
            // only that each field is set.
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapCompanyStuffPersonsSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapCompanyStuffPersonsSorting_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		addDealerToExistingCompany_AdminSideResponse LicenseServicePortType.addDealerToExistingCompany_AdminSide(addDealerToExistingCompany_AdminSideRequest request) {
            // Forwards the request as is, with no change to its fields.
            return base.Channel.addDealerToExistingCompany_AdminSide(request);
        }
		
		/// <summary>
		/// person and dealer go into the request by reference, not as copies.
		/// </summary>
		public PersonDealerCompanyReturnAnswer addDealerToExistingCompany_AdminSide(Person person, Dealer dealer, string login, string pass) {
            addDealerToExistingCompany_AdminSideRequest inValue = new addDealerToExistingCompany_AdminSideRequest();
            inValue.person = person;
            inValue.dealer = dealer;
            inValue.login = login;
            inValue.pass = pass;
            addDealerToExistingCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).addDealerToExistingCompany_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getClientCompany_AdminSideResponse LicenseServicePortType.getClientCompany_AdminSide(getClientCompany_AdminSideRequest request) {
            return base.Channel.getClientCompany_AdminSide(request);
        }
		
		/// <summary>
		/// wantedClientId is sent as given, with no range check here.
		/// </summary>
		public CompanyReturnAnswer getClientCompany_AdminSide(int wantedClientId, string login, string pass) {
            getClientCompany_AdminSideRequest inValue = new getClientCompany_AdminSideRequest();
            inValue.wantedClientId = wantedClientId;
            inValue.login = login;
            inValue.pass = pass;
            getClientCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getClientCompany_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		updateAdminMails_AdminSideResponse LicenseServicePortType.updateAdminMails_AdminSide(updateAdminMails_AdminSideRequest request) {
            return base.Channel.updateAdminMails_AdminSide(request);
        }
		
		/// <summary>
		/// Returns a plain bool rather than an answer object, so only true or false reaches the
		/// caller.
		/// </summary>
		public bool updateAdminMails_AdminSide(string mails, string login, string pass) {
            updateAdminMails_AdminSideRequest inValue = new updateAdminMails_AdminSideRequest();
            // mails is one string sent unchanged; any list format inside it is neither built nor
            // checked here.
            inValue.mails = mails;
            inValue.login = login;
            inValue.pass = pass;
            updateAdminMails_AdminSideResponse retVal = ((LicenseServicePortType)(this)).updateAdminMails_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapUncheckedLicenses_AdminSideResponse LicenseServicePortType.getIdMapUncheckedLicenses_AdminSide(getIdMapUncheckedLicenses_AdminSideRequest request) {
            return base.Channel.getIdMapUncheckedLicenses_AdminSide(request);
        }
		
		/// <summary>
		/// Sends only login and pass; the ids come back wrapped in IntArrayAnswer.
		/// </summary>
		public IntArrayAnswer getIdMapUncheckedLicenses_AdminSide(string login, string pass) {
            getIdMapUncheckedLicenses_AdminSideRequest inValue = new getIdMapUncheckedLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getIdMapUncheckedLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapUncheckedLicenses_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getDealerCompanyStuff_AdminSideResponse LicenseServicePortType.getDealerCompanyStuff_AdminSide(getDealerCompanyStuff_AdminSideRequest request) {
            return base.Channel.getDealerCompanyStuff_AdminSide(request);
        }
		
		/// <summary>
		/// companyId is sent as given; the result is wrapped in PersonArrayReturnAnswer.
		/// </summary>
		public PersonArrayReturnAnswer getDealerCompanyStuff_AdminSide(int companyId, string login, string pass) {
            getDealerCompanyStuff_AdminSideRequest inValue = new getDealerCompanyStuff_AdminSideRequest();
            inValue.companyId = companyId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerCompanyStuff_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerCompanyStuff_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getCompanyStuff_DealerSideResponse LicenseServicePortType.getCompanyStuff_DealerSide(getCompanyStuff_DealerSideRequest request) {
            return base.Channel.getCompanyStuff_DealerSide(request);
        }
		
		/// <summary>
		/// Same int and credential shape as the admin company call above, but the answer type is
		/// ClientPersonArrayReturnAnswer.
		/// </summary>
		public ClientPersonArrayReturnAnswer getCompanyStuff_DealerSide(int wantedCompanyId, string login, string pass) {
            getCompanyStuff_DealerSideRequest inValue = new getCompanyStuff_DealerSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getCompanyStuff_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getCompanyStuff_DealerSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapAllDealerCompaniesSorting_AdminSideResponse LicenseServicePortType.getIdMapAllDealerCompaniesSorting_AdminSide(getIdMapAllDealerCompaniesSorting_AdminSideRequest request) {
            return base.Channel.getIdMapAllDealerCompaniesSorting_AdminSide(request);
        }
		
		/// <summary>
		/// Same request shape as the company-scoped sorting call but without wantedCompanyId.
		/// </summary>
		public IntArrayAnswer getIdMapAllDealerCompaniesSorting_AdminSide(string filed, bool reverse, string login, string pass) {
            getIdMapAllDealerCompaniesSorting_AdminSideRequest inValue = new getIdMapAllDealerCompaniesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapAllDealerCompaniesSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapAllDealerCompaniesSorting_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		bindMaintenance_DealerSideResponse LicenseServicePortType.bindMaintenance_DealerSide(bindMaintenance_DealerSideRequest request) {
            return base.Channel.bindMaintenance_DealerSide(request);
        }
		
		/// <summary>
		/// maintenanceId and licenceId are both int, so swapping the arguments compiles and sends
		/// the ids the wrong way round; keep this order.
		/// </summary>
		public BooleanReturnAnswer bindMaintenance_DealerSide(int maintenanceId, int licenceId, string login, string pass) {
            bindMaintenance_DealerSideRequest inValue = new bindMaintenance_DealerSideRequest();
            inValue.maintenanceId = maintenanceId;
            inValue.licenceId = licenceId;
            inValue.login = login;
            inValue.pass = pass;
            bindMaintenance_DealerSideResponse retVal = ((LicenseServicePortType)(this)).bindMaintenance_DealerSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		minIntsResponse LicenseServicePortType.minInts(minIntsRequest request) {
            return base.Channel.minInts(request);
        }
		
		/// <summary>
		/// The only call here with no credentials; vals goes in by reference, and a null or empty
		/// array is sent unchanged.
		/// </summary>
		public int minInts(int[] vals) {
            minIntsRequest inValue = new minIntsRequest();
            inValue.vals = vals;
            minIntsResponse retVal = ((LicenseServicePortType)(this)).minInts(inValue);
            // The response carries a bare int, returned without any wrapper.
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		updateCompany_DealerSideResponse LicenseServicePortType.updateCompany_DealerSide(updateCompany_DealerSideRequest request) {
            return base.Channel.updateCompany_DealerSide(request);
        }
		
		/// <summary>
		/// company is placed in the request by reference and the updated data comes back as a
		/// CompanyReturnAnswer.
		/// </summary>
		public CompanyReturnAnswer updateCompany_DealerSide(Company company, string login, string pass) {
            updateCompany_DealerSideRequest inValue = new updateCompany_DealerSideRequest();
            inValue.company = company;
            inValue.login = login;
            inValue.pass = pass;
            updateCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).updateCompany_DealerSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapDealerInstallations_AdminSideResponse LicenseServicePortType.getIdMapDealerInstallations_AdminSide(getIdMapDealerInstallations_AdminSideRequest request) {
            return base.Channel.getIdMapDealerInstallations_AdminSide(request);
        }
		
		/// <summary>
		/// wantedCompanyId is sent as given; ids return in an IntArrayAnswer.
		/// </summary>
		public IntArrayAnswer getIdMapDealerInstallations_AdminSide(int wantedCompanyId, string login, string pass) {
            getIdMapDealerInstallations_AdminSideRequest inValue = new getIdMapDealerInstallations_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapDealerInstallations_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapDealerInstallations_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		addMaintenanceToCompany_DealerSideResponse LicenseServicePortType.addMaintenanceToCompany_DealerSide(addMaintenanceToCompany_DealerSideRequest request) {
            return base.Channel.addMaintenanceToCompany_DealerSide(request);
        }
		
		/// <summary>
		/// start and end travel as long values in the order given; prdcts goes in by reference, not
		/// as a copy.
		/// </summary>
		public BooleanReturnAnswer addMaintenanceToCompany_DealerSide(int cmpId, long start, long end, Product[] prdcts, string login, string pass) {
            addMaintenanceToCompany_DealerSideRequest inValue = new addMaintenanceToCompany_DealerSideRequest();
            inValue.cmpId = cmpId;
            inValue.start = start;
            inValue.end = end;
            // A null prdcts array is sent as null; no empty array is substituted.
            inValue.prdcts = prdcts;
            inValue.login = login;
            inValue.pass = pass;
            addMaintenanceToCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).addMaintenanceToCompany_DealerSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getMaintenanceRequestsAndCount_AdminSideResponse LicenseServicePortType.getMaintenanceRequestsAndCount_AdminSide(getMaintenanceRequestsAndCount_AdminSideRequest request) {
            return base.Channel.getMaintenanceRequestsAndCount_AdminSide(request);
        }
		
		/// <summary>
		/// Eight values are copied one to one; start, end and lastID are all int, so a swap among
		/// them compiles and is sent without notice.
		/// </summary>
		public MaintenanceRequestArrayReturnAnswer getMaintenanceRequestsAndCount_AdminSide(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass) {
            getMaintenanceRequestsAndCount_AdminSideRequest inValue = new getMaintenanceRequestsAndCount_AdminSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            // The reply pairs the requests with a count inside
            // MaintenanceRequestArrayReturnAnswer.
            getMaintenanceRequestsAndCount_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getMaintenanceRequestsAndCount_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getMyLicenses_ClientSideResponse LicenseServicePortType.getMyLicenses_ClientSide(getMyLicenses_ClientSideRequest request) {
            return base.Channel.getMyLicenses_ClientSide(request);
        }
		
		/// <summary>
		/// Takes only credentials; compare getMyLicenses_DealerSide, which has the same shape but a
		/// separate operation.
		/// </summary>
		public LicenseArrayReturnAnswer getMyLicenses_ClientSide(string login, string pass) {
            getMyLicenses_ClientSideRequest inValue = new getMyLicenses_ClientSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getMyLicenses_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getMyLicenses_ClientSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		updateClientPerson_ClientSideResponse LicenseServicePortType.updateClientPerson_ClientSide(updateClientPerson_ClientSideRequest request) {
            return base.Channel.updateClientPerson_ClientSide(request);
        }
		
		/// <summary>
		/// person goes into the request by reference, followed by the credentials.
		/// </summary>
		public ClientPersonReturnAnswer updateClientPerson_ClientSide(Person person, string login, string pass) {
            updateClientPerson_ClientSideRequest inValue = new updateClientPerson_ClientSideRequest();
            inValue.person = person;
            inValue.login = login;
            inValue.pass = pass;
            updateClientPerson_ClientSideResponse retVal = ((LicenseServicePortType)(this)).updateClientPerson_ClientSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		changePass_ClientSideResponse LicenseServicePortType.changePass_ClientSide(changePass_ClientSideRequest request) {
            return base.Channel.changePass_ClientSide(request);
        }
		
		/// <summary>
		/// newPass and pass are adjacent strings, so a swap compiles; keep the order newPass,
		/// login, pass.
		/// </summary>
		public PersonReturnAnswer changePass_ClientSide(string newPass, string login, string pass) {
            changePass_ClientSideRequest inValue = new changePass_ClientSideRequest();
            inValue.newPass = newPass;
            inValue.login = login;
            // pass here is the current value sent alongside login, set after newPass.
            inValue.pass = pass;
            changePass_ClientSideResponse retVal = ((LicenseServicePortType)(this)).changePass_ClientSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getDealerCompanyProducts_AdminSideResponse LicenseServicePortType.getDealerCompanyProducts_AdminSide(getDealerCompanyProducts_AdminSideRequest request) {
            return base.Channel.getDealerCompanyProducts_AdminSide(request);
        }
		
		/// <summary>
		/// companyId is sent as given; the products return in ProductArrayReturnAnswer.
		/// </summary>
		public ProductArrayReturnAnswer getDealerCompanyProducts_AdminSide(int companyId, string login, string pass) {
            getDealerCompanyProducts_AdminSideRequest inValue = new getDealerCompanyProducts_AdminSideRequest();
            inValue.companyId = companyId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerCompanyProducts_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerCompanyProducts_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getLicenseById_AdminSideResponse LicenseServicePortType.getLicenseById_AdminSide(getLicenseById_AdminSideRequest request) {
            return base.Channel.getLicenseById_AdminSide(request);
        }
		
		/// <summary>
		/// wantedLicId is sent as given; the licence comes back wrapped in LicenseReturnAnswer.
		/// </summary>
		public LicenseReturnAnswer getLicenseById_AdminSide(int wantedLicId, string login, string pass) {
            getLicenseById_AdminSideRequest inValue = new getLicenseById_AdminSideRequest();
            inValue.wantedLicId = wantedLicId;
            inValue.login = login;
            inValue.pass = pass;
            getLicenseById_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getLicenseById_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		setCompanyLanguages_AdminSideResponse LicenseServicePortType.setCompanyLanguages_AdminSide(setCompanyLanguages_AdminSideRequest request) {
            return base.Channel.setCompanyLanguages_AdminSide(request);
        }
		
		/// <summary>
		/// languages is one string sent as given; any list format inside it is neither built nor
		/// checked here.
		/// </summary>
		public BooleanReturnAnswer setCompanyLanguages_AdminSide(int wantedCompanyId, string languages, string login, string pass) {
            setCompanyLanguages_AdminSideRequest inValue = new setCompanyLanguages_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.languages = languages;
            inValue.login = login;
            inValue.pass = pass;
            setCompanyLanguages_AdminSideResponse retVal = ((LicenseServicePortType)(this)).setCompanyLanguages_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getClientIdByLicenceId_AdminSideResponse LicenseServicePortType.getClientIdByLicenceId_AdminSide(getClientIdByLicenceId_AdminSideRequest request) {
            return base.Channel.getClientIdByLicenceId_AdminSide(request);
        }
		
		/// <summary>
		/// Returns IntReturnAnswer, a wrapper, not a bare int.
		/// </summary>
		public IntReturnAnswer getClientIdByLicenceId_AdminSide(int licId, string login, string pass) {
            getClientIdByLicenceId_AdminSideRequest inValue = new getClientIdByLicenceId_AdminSideRequest();
            inValue.licId = licId;
            inValue.login = login;
            inValue.pass = pass;
            getClientIdByLicenceId_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getClientIdByLicenceId_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getProductVariationsResponse LicenseServicePortType.getProductVariations(getProductVariationsRequest request) {
            return base.Channel.getProductVariations(request);
        }
		
		/// <summary>
		/// Takes only pass; the request has no login field.
		/// </summary>
		public ProductArrayReturnAnswer getProductVariations(string pass) {
            getProductVariationsRequest inValue = new getProductVariationsRequest();
            inValue.pass = pass;
            getProductVariationsResponse retVal = ((LicenseServicePortType)(this)).getProductVariations(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapAcceptedLicenses_AdminSideResponse LicenseServicePortType.getIdMapAcceptedLicenses_AdminSide(getIdMapAcceptedLicenses_AdminSideRequest request) {
            return base.Channel.getIdMapAcceptedLicenses_AdminSide(request);
        }
		
		/// <summary>
		/// Sends only login and pass, like the unchecked-licences call, but to a separate
		/// operation.
		/// </summary>
		public IntArrayAnswer getIdMapAcceptedLicenses_AdminSide(string login, string pass) {
            getIdMapAcceptedLicenses_AdminSideRequest inValue = new getIdMapAcceptedLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getIdMapAcceptedLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapAcceptedLicenses_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getChangeLogsMessagesAsStrResponse LicenseServicePortType.getChangeLogsMessagesAsStr(getChangeLogsMessagesAsStrRequest request) {
            return base.Channel.getChangeLogsMessagesAsStr(request);
        }
		
		/// <summary>
		/// Sends no login or pass; the two revision numbers and five strings are copied as given,
		/// including null.
		/// </summary>
		public string getChangeLogsMessagesAsStr(int startRevision, int endRevision, string delimiter, string module, string status, string version, string duid) {
            getChangeLogsMessagesAsStrRequest inValue = new getChangeLogsMessagesAsStrRequest();
            inValue.startRevision = startRevision;
            // delimiter is passed through, so the separator inside the returned string is whatever
            // was sent.
            inValue.endRevision = endRevision;
            inValue.delimiter = delimiter;
            inValue.module = module;
            inValue.status = status;
            inValue.version = version;
            inValue.duid = duid;
            getChangeLogsMessagesAsStrResponse retVal = ((LicenseServicePortType)(this)).getChangeLogsMessagesAsStr(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getCompaniesByApplicationProductsResponse LicenseServicePortType.getCompaniesByApplicationProducts(getCompaniesByApplicationProductsRequest request) {
            return base.Channel.getCompaniesByApplicationProducts(request);
        }
		
		/// <summary>
		/// login and pass come first here, then appName and appVer, unlike the wrappers that end
		/// with the credentials.
		/// </summary>
		public CompanyArrayReturnAnswer getCompaniesByApplicationProducts(string login, string pass, string appName, string appVer) {
            getCompaniesByApplicationProductsRequest inValue = new getCompaniesByApplicationProductsRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.appName = appName;
            inValue.appVer = appVer;
            getCompaniesByApplicationProductsResponse retVal = ((LicenseServicePortType)(this)).getCompaniesByApplicationProducts(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapMyLicenses_ClientSideResponse LicenseServicePortType.getIdMapMyLicenses_ClientSide(getIdMapMyLicenses_ClientSideRequest request) {
            return base.Channel.getIdMapMyLicenses_ClientSide(request);
        }
		
		/// <summary>
		/// login and pass come first here, followed by PCInfo.
		/// </summary>
		public IntArrayAnswer getIdMapMyLicenses_ClientSide(string login, string pass, string PCInfo) {
            getIdMapMyLicenses_ClientSideRequest inValue = new getIdMapMyLicenses_ClientSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.PCInfo = PCInfo;
            getIdMapMyLicenses_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapMyLicenses_ClientSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		resendWelcomeMailToClient_AdminSideResponse LicenseServicePortType.resendWelcomeMailToClient_AdminSide(resendWelcomeMailToClient_AdminSideRequest request) {
            return base.Channel.resendWelcomeMailToClient_AdminSide(request);
        }
		
		/// <summary>
		/// clientId is sent as given; the outcome returns as a BooleanReturnAnswer.
		/// </summary>
		public BooleanReturnAnswer resendWelcomeMailToClient_AdminSide(int clientId, string login, string pass) {
            resendWelcomeMailToClient_AdminSideRequest inValue = new resendWelcomeMailToClient_AdminSideRequest();
            inValue.clientId = clientId;
            inValue.login = login;
            inValue.pass = pass;
            resendWelcomeMailToClient_AdminSideResponse retVal = ((LicenseServicePortType)(this)).resendWelcomeMailToClient_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getLicense_ClientSideResponse LicenseServicePortType.getLicense_ClientSide(getLicense_ClientSideRequest request) {
            return base.Channel.getLicense_ClientSide(request);
        }
		
		/// <summary>
		/// licenseId is sent as given, ahead of the credentials.
		/// </summary>
		public LicenseReturnAnswer getLicense_ClientSide(int licenseId, string login, string pass) {
            getLicense_ClientSideRequest inValue = new getLicense_ClientSideRequest();
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            getLicense_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getLicense_ClientSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		loginDealer_SmartHintsSideResponse LicenseServicePortType.loginDealer_SmartHintsSide(loginDealer_SmartHintsSideRequest request) {
            return base.Channel.loginDealer_SmartHintsSide(request);
        }
		
		/// <summary>
		/// Returns a plain string, not an answer object; login and pass come first here.
		/// </summary>
		public string loginDealer_SmartHintsSide(string login, string pass, string wantedLandId) {
            loginDealer_SmartHintsSideRequest inValue = new loginDealer_SmartHintsSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.wantedLandId = wantedLandId;
            loginDealer_SmartHintsSideResponse retVal = ((LicenseServicePortType)(this)).loginDealer_SmartHintsSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		addCallBack_AdminSideResponse LicenseServicePortType.addCallBack_AdminSide(addCallBack_AdminSideRequest request) {
            return base.Channel.addCallBack_AdminSide(request);
        }
		
		/// <summary>
		/// Returns a plain bool; userCallback goes in by reference after the credentials.
		/// </summary>
		public bool addCallBack_AdminSide(string login, string pass, UserCallBack userCallback) {
            addCallBack_AdminSideRequest inValue = new addCallBack_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.userCallback = userCallback;
            addCallBack_AdminSideResponse retVal = ((LicenseServicePortType)(this)).addCallBack_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getMyLicenses_DealerSideResponse LicenseServicePortType.getMyLicenses_DealerSide(getMyLicenses_DealerSideRequest request) {
            return base.Channel.getMyLicenses_DealerSide(request);
        }
		
		/// <summary>
		/// Same shape as getMyLicenses_ClientSide but calls a separate operation.
		/// </summary>
		public LicenseArrayReturnAnswer getMyLicenses_DealerSide(string login, string pass) {
            getMyLicenses_DealerSideRequest inValue = new getMyLicenses_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getMyLicenses_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMyLicenses_DealerSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		loadAppSettingsResponse LicenseServicePortType.loadAppSettings(loadAppSettingsRequest request) {
            return base.Channel.loadAppSettings(request);
        }
		
		/// <summary>
		/// app comes before the credentials; the result arrives as a StringReturnAnswer.
		/// </summary>
		public StringReturnAnswer loadAppSettings(string app, string login, string pass) {
            loadAppSettingsRequest inValue = new loadAppSettingsRequest();
            inValue.app = app;
            inValue.login = login;
            inValue.pass = pass;
            loadAppSettingsResponse retVal = ((LicenseServicePortType)(this)).loadAppSettings(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapLicenseProductsSorting_ClientSideResponse LicenseServicePortType.getIdMapLicenseProductsSorting_ClientSide(getIdMapLicenseProductsSorting_ClientSideRequest request) {
            return base.Channel.getIdMapLicenseProductsSorting_ClientSide(request);
        }
		
		/// <summary>
		/// filed, reverse and licenseId are copied as given before the credentials.
		/// </summary>
		public IntArrayAnswer getIdMapLicenseProductsSorting_ClientSide(string filed, bool reverse, int licenseId, string login, string pass) {
            getIdMapLicenseProductsSorting_ClientSideRequest inValue = new getIdMapLicenseProductsSorting_ClientSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapLicenseProductsSorting_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapLicenseProductsSorting_ClientSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getIdMapAllLicensesSorting_AdminSideResponse LicenseServicePortType.getIdMapAllLicensesSorting_AdminSide(getIdMapAllLicensesSorting_AdminSideRequest request) {
            return base.Channel.getIdMapAllLicensesSorting_AdminSide(request);
        }
		
		/// <summary>
		/// Same request shape as the dealer-companies sorting call, but sent to the licence
		/// operation.
		/// </summary>
		public IntArrayAnswer getIdMapAllLicensesSorting_AdminSide(string filed, bool reverse, string login, string pass) {
            getIdMapAllLicensesSorting_AdminSideRequest inValue = new getIdMapAllLicensesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapAllLicensesSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapAllLicensesSorting_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		isLoginFree_DealerSideResponse LicenseServicePortType.isLoginFree_DealerSide(isLoginFree_DealerSideRequest request) {
            return base.Channel.isLoginFree_DealerSide(request);
        }
		
		/// <summary>
		/// loginToCheck and login are adjacent strings, so a swap compiles and checks the wrong
		/// name; keep this order.
		/// </summary>
		public BooleanReturnAnswer isLoginFree_DealerSide(string loginToCheck, string login, string pass) {
            isLoginFree_DealerSideRequest inValue = new isLoginFree_DealerSideRequest();
            inValue.loginToCheck = loginToCheck;
            inValue.login = login;
            inValue.pass = pass;
            isLoginFree_DealerSideResponse retVal = ((LicenseServicePortType)(this)).isLoginFree_DealerSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		getDealerById_AdminSideResponse LicenseServicePortType.getDealerById_AdminSide(getDealerById_AdminSideRequest request) {
            return base.Channel.getDealerById_AdminSide(request);
        }
		
		/// <summary>
		/// wantedDealerId is sent as given; the dealer returns in a DealerReturnAnswer.
		/// </summary>
		public DealerReturnAnswer getDealerById_AdminSide(int wantedDealerId, string login, string pass) {
            getDealerById_AdminSideRequest inValue = new getDealerById_AdminSideRequest();
            inValue.wantedDealerId = wantedDealerId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerById_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerById_AdminSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		setAdminAppLink_JenkinsSideResponse LicenseServicePortType.setAdminAppLink_JenkinsSide(setAdminAppLink_JenkinsSideRequest request) {
            return base.Channel.setAdminAppLink_JenkinsSide(request);
        }
		
		/// <summary>
		/// Returns a plain bool; val is sent as given, including null.
		/// </summary>
		public bool setAdminAppLink_JenkinsSide(string val, string login, string pass) {
            setAdminAppLink_JenkinsSideRequest inValue = new setAdminAppLink_JenkinsSideRequest();
            inValue.val = val;
            inValue.login = login;
            inValue.pass = pass;
            setAdminAppLink_JenkinsSideResponse retVal = ((LicenseServicePortType)(this)).setAdminAppLink_JenkinsSide(inValue);
            return retVal.@return;
        }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		updateClientPerson_DealerSideResponse LicenseServicePortType.updateClientPerson_DealerSide(updateClientPerson_DealerSideRequest request) {
            // Forwards the request as is, like the other explicit members.
            return base.Channel.updateClientPerson_DealerSide(request);
        }
	}
}
