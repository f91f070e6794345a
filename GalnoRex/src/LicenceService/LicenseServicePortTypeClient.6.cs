/*
 * Turns the calls of a remote license service into ordinary methods on a client proxy built on the
 * platform's ClientBase. Most operations come in two forms. One is a hidden explicit
 * implementation of the service contract that passes a request message to base.Channel. The other
 * is a public method that takes plain arguments, packs them into a new request object, calls the
 * explicit form through an interface cast and returns the reply's @return value. Every method that
 * needs credentials takes login and pass as arguments and places them inside its own request,
 * rather than depending on anything set earlier on this class.
 */
namespace GalnoRex.LicenceService {
    
    
    public partial class LicenseServicePortTypeClient : System.ServiceModel.ClientBase<LicenseServicePortType>, LicenseServicePortType {

        /// <summary>
        /// Sends person and client together with the caller's login and pass in a single request,
        /// then returns the ClientPersonReturnAnswer carried in the reply. Both object arguments
        /// are assigned to the request as given, with no null check here, so whatever the caller
        /// passes is what gets serialized.
        /// </summary>
        public ClientPersonReturnAnswer updateClientPerson_DealerSide(Person person, Client client, string login, string pass) {
            // A new request object is created on every call, so no field value from an earlier
            // invocation can carry over into this one.
            updateClientPerson_DealerSideRequest inValue = new updateClientPerson_DealerSideRequest();
            inValue.person = person;
            inValue.client = client;
            inValue.login = login;
            inValue.pass = pass;
            // The cast to the contract interface is what reaches the explicit implementation.
            // Explicit interface members can be called only through an interface reference, so
            // calling the method by name on the class would not bind to the message-level form.
            updateClientPerson_DealerSideResponse retVal = ((LicenseServicePortType)(this)).updateClientPerson_DealerSide(inValue);
            // The @ prefix escapes the C# keyword so that the response member named return can be
            // read. Only that member is handed back, and the rest of the response object is
            // dropped.
            return retVal.@return;
        }

        /// <summary>
        /// EditorBrowsableState.Advanced keeps this message-level member out of default
        /// IntelliSense listings, so callers mostly see the argument-based method that follows it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addDealerAndCompany_DealerSideResponse LicenseServicePortType.addDealerAndCompany_DealerSide(addDealerAndCompany_DealerSideRequest request) {
            // base.Channel is the channel that ClientBase opens for the configured endpoint. A
            // SOAP fault, timeout or communication failure is raised as an exception from this
            // call. Neither form catches anything, so the exception reaches the caller of the
            // public method unchanged.
            return base.Channel.addDealerAndCompany_DealerSide(request);
        }

        /// <summary>
        /// Sends the person, the dealer and the company in one request instead of three separate
        /// calls, with the credentials added after them. Returns the DealerReturnAnswer from the
        /// reply.
        /// </summary>
        public DealerReturnAnswer addDealerAndCompany_DealerSide(Person person, Dealer dealer, Company company, string login, string pass) {
            addDealerAndCompany_DealerSideRequest inValue = new addDealerAndCompany_DealerSideRequest();
            inValue.person = person;
            inValue.dealer = dealer;
            inValue.company = company;
            inValue.login = login;
            inValue.pass = pass;
            // The order of the field assignments above has no effect on the message. What matters
            // is that every field is set before this call, because the request is serialized only
            // when the channel is invoked.
            addDealerAndCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).addDealerAndCompany_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteClientPerson_DealerSideResponse LicenseServicePortType.deleteClientPerson_DealerSide(deleteClientPerson_DealerSideRequest request) {
            // Like the other explicit members here, this adds nothing to the request or the reply.
            // The response object returned is exactly what the channel produced.
            return base.Channel.deleteClientPerson_DealerSide(request);
        }

        /// <summary>
        /// Identifies the person to delete only by the integer person_id, so the caller needs the
        /// id rather than a Person object.
        /// </summary>
        public BooleanReturnAnswer deleteClientPerson_DealerSide(int person_id, string login, string pass) {
            deleteClientPerson_DealerSideRequest inValue = new deleteClientPerson_DealerSideRequest();
            inValue.person_id = person_id;
            inValue.login = login;
            inValue.pass = pass;
            deleteClientPerson_DealerSideResponse retVal = ((LicenseServicePortType)(this)).deleteClientPerson_DealerSide(inValue);
            // The result is a BooleanReturnAnswer wrapper rather than a bare bool, so the outcome
            // has to be read from inside that object.
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerNameAndCompanyName_AsTextResponse LicenseServicePortType.getDealerNameAndCompanyName_AsText(getDealerNameAndCompanyName_AsTextRequest request) {
            return base.Channel.getDealerNameAndCompanyName_AsText(request);
        }

        /// <summary>
        /// The delimiter and errorStr arguments are sent to the service as request fields. This
        /// method does not join, split or substitute any text itself.
        /// </summary>
        public string getDealerNameAndCompanyName_AsText(string login, string pass, string delimiter, string errorStr) {
            getDealerNameAndCompanyName_AsTextRequest inValue = new getDealerNameAndCompanyName_AsTextRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.delimiter = delimiter;
            inValue.errorStr = errorStr;
            getDealerNameAndCompanyName_AsTextResponse retVal = ((LicenseServicePortType)(this)).getDealerNameAndCompanyName_AsText(inValue);
            // The string is returned straight from the reply, with no wrapper object around it.
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMyProducts_DealerSideResponse LicenseServicePortType.getMyProducts_DealerSide(getMyProducts_DealerSideRequest request) {
            return base.Channel.getMyProducts_DealerSide(request);
        }

        /// <summary>
        /// Only the credentials are set on this request, so the call carries no other selection
        /// criteria from the client side.
        /// </summary>
        public ProductArrayReturnAnswer getMyProducts_DealerSide(string login, string pass) {
            getMyProducts_DealerSideRequest inValue = new getMyProducts_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getMyProducts_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMyProducts_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapDealerClientCompanies_AdminSideResponse LicenseServicePortType.getIdMapDealerClientCompanies_AdminSide(getIdMapDealerClientCompanies_AdminSideRequest request) {
            return base.Channel.getIdMapDealerClientCompanies_AdminSide(request);
        }

        /// <summary>
        /// The company id comes first in the argument list, followed by the credentials. The reply
        /// is an IntArrayAnswer, which holds ids rather than company objects.
        /// </summary>
        public IntArrayAnswer getIdMapDealerClientCompanies_AdminSide(int wantedDealerCompanyId, string login, string pass) {
            getIdMapDealerClientCompanies_AdminSideRequest inValue = new getIdMapDealerClientCompanies_AdminSideRequest();
            inValue.wantedDealerCompanyId = wantedDealerCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapDealerClientCompanies_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapDealerClientCompanies_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientPerson_ClientSideResponse LicenseServicePortType.getClientPerson_ClientSide(getClientPerson_ClientSideRequest request) {
            return base.Channel.getClientPerson_ClientSide(request);
        }

        /// <summary>
        /// This client-side lookup takes only login and pass. Compare the admin-side variant
        /// further down, which adds an explicit wantedClientId.
        /// </summary>
        public PersonReturnAnswer getClientPerson_ClientSide(string login, string pass) {
            getClientPerson_ClientSideRequest inValue = new getClientPerson_ClientSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getClientPerson_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getClientPerson_ClientSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientByPersonId_AdminSideResponse LicenseServicePortType.getClientByPersonId_AdminSide(getClientByPersonId_AdminSideRequest request) {
            return base.Channel.getClientByPersonId_AdminSide(request);
        }

        /// <summary>
        /// Looks up a client by a person's integer id, forwarded unchanged as wantedPersonId, and
        /// returns the ClientReturnAnswer from the reply.
        /// </summary>
        public ClientReturnAnswer getClientByPersonId_AdminSide(int wantedPersonId, string login, string pass) {
            getClientByPersonId_AdminSideRequest inValue = new getClientByPersonId_AdminSideRequest();
            inValue.wantedPersonId = wantedPersonId;
            inValue.login = login;
            inValue.pass = pass;
            getClientByPersonId_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getClientByPersonId_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteCallBack_AdminSideResponse LicenseServicePortType.deleteCallBack_AdminSide(deleteCallBack_AdminSideRequest request) {
            return base.Channel.deleteCallBack_AdminSide(request);
        }

        /// <summary>
        /// Unlike most methods here, the credentials come first and the id (poorId) comes last.
        /// Callers that pass arguments by position must keep to that order.
        /// </summary>
        public bool deleteCallBack_AdminSide(string login, string pass, int poorId) {
            deleteCallBack_AdminSideRequest inValue = new deleteCallBack_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.poorId = poorId;
            deleteCallBack_AdminSideResponse retVal = ((LicenseServicePortType)(this)).deleteCallBack_AdminSide(inValue);
            // The reply is a plain bool with no wrapper. A false value here is the service's own
            // answer, whereas a transport failure surfaces as an exception from the channel call
            // instead.
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateClient_DealerSideResponse LicenseServicePortType.updateClient_DealerSide(updateClient_DealerSideRequest request) {
            return base.Channel.updateClient_DealerSide(request);
        }

        /// <summary>
        /// Sends the whole client object for update and returns the ClientReturnAnswer that comes
        /// back in the reply.
        /// </summary>
        public ClientReturnAnswer updateClient_DealerSide(Client client, string login, string pass) {
            updateClient_DealerSideRequest inValue = new updateClient_DealerSideRequest();
            inValue.client = client;
            inValue.login = login;
            inValue.pass = pass;
            updateClient_DealerSideResponse retVal = ((LicenseServicePortType)(this)).updateClient_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateCompany_AdminSideResponse LicenseServicePortType.updateCompany_AdminSide(updateCompany_AdminSideRequest request) {
            return base.Channel.updateCompany_AdminSide(request);
        }

        /// <summary>
        /// Has the same shape as the client update above, but carries a Company and returns a
        /// CompanyReturnAnswer.
        /// </summary>
        public CompanyReturnAnswer updateCompany_AdminSide(Company company, string login, string pass) {
            updateCompany_AdminSideRequest inValue = new updateCompany_AdminSideRequest();
            inValue.company = company;
            inValue.login = login;
            inValue.pass = pass;
            updateCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).updateCompany_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientPerson_AdminSideResponse LicenseServicePortType.getClientPerson_AdminSide(getClientPerson_AdminSideRequest request) {
            return base.Channel.getClientPerson_AdminSide(request);
        }

        /// <summary>
        /// Carries the target client's id in wantedClientId, alongside the caller's credentials.
        /// </summary>
        public PersonReturnAnswer getClientPerson_AdminSide(int wantedClientId, string login, string pass) {
            getClientPerson_AdminSideRequest inValue = new getClientPerson_AdminSideRequest();
            inValue.wantedClientId = wantedClientId;
            inValue.login = login;
            inValue.pass = pass;
            getClientPerson_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getClientPerson_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInstallCountForDealerCompanyResponse LicenseServicePortType.getInstallCountForDealerCompany(getInstallCountForDealerCompanyRequest request) {
            return base.Channel.getInstallCountForDealerCompany(request);
        }

        /// <summary>
        /// Returns the count as a plain int taken straight from the reply, with no wrapper object
        /// to inspect.
        /// </summary>
        public int getInstallCountForDealerCompany(int wantedCompanyId, string login, string pass) {
            getInstallCountForDealerCompanyRequest inValue = new getInstallCountForDealerCompanyRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getInstallCountForDealerCompanyResponse retVal = ((LicenseServicePortType)(this)).getInstallCountForDealerCompany(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapBindLicensesSorting_AdminSideResponse LicenseServicePortType.getIdMapBindLicensesSorting_AdminSide(getIdMapBindLicensesSorting_AdminSideRequest request) {
            return base.Channel.getIdMapBindLicensesSorting_AdminSide(request);
        }

        /// <summary>
        /// The sort field name (filed) and the reverse flag are copied into the request exactly as
        /// given. For example, filed "name" with reverse true arrives at the service as "name" and
        /// true. No check on the field name happens here.
        /// </summary>
        public IntArrayAnswer getIdMapBindLicensesSorting_AdminSide(string filed, bool reverse, string login, string pass) {
            getIdMapBindLicensesSorting_AdminSideRequest inValue = new getIdMapBindLicensesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapBindLicensesSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapBindLicensesSorting_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapClients_DealerSideResponse LicenseServicePortType.getIdMapClients_DealerSide(getIdMapClients_DealerSideRequest request) {
            return base.Channel.getIdMapClients_DealerSide(request);
        }

        /// <summary>
        /// Carries only the credentials and returns an IntArrayAnswer of ids.
        /// </summary>
        public IntArrayAnswer getIdMapClients_DealerSide(string login, string pass) {
            getIdMapClients_DealerSideRequest inValue = new getIdMapClients_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getIdMapClients_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapClients_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addNewProductToLicense_DealerSideResponse LicenseServicePortType.addNewProductToLicense_DealerSide(addNewProductToLicense_DealerSideRequest request) {
            return base.Channel.addNewProductToLicense_DealerSide(request);
        }

        /// <summary>
        /// The product object is attached to the license identified by licenseId. Both are copied
        /// into the request before the credentials, in argument order.
        /// </summary>
        public ProductReturnAnswer addNewProductToLicense_DealerSide(Product product, int licenseId, string login, string pass) {
            addNewProductToLicense_DealerSideRequest inValue = new addNewProductToLicense_DealerSideRequest();
            inValue.product = product;
            inValue.licenseId = licenseId;
            inValue.login = login;
            inValue.pass = pass;
            addNewProductToLicense_DealerSideResponse retVal = ((LicenseServicePortType)(this)).addNewProductToLicense_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        resetClientPass_DealerSideResponse LicenseServicePortType.resetClientPass_DealerSide(resetClientPass_DealerSideRequest request) {
            return base.Channel.resetClientPass_DealerSide(request);
        }

        /// <summary>
        /// The credentials come first and the target id comes last. The request field is spelled
        /// wantedclientId, with a lowercase c, and must match that name exactly. The reply is a
        /// StringReturnAnswer.
        /// </summary>
        public StringReturnAnswer resetClientPass_DealerSide(string login, string pass, int wantedclientId) {
            resetClientPass_DealerSideRequest inValue = new resetClientPass_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.wantedclientId = wantedclientId;
            resetClientPass_DealerSideResponse retVal = ((LicenseServicePortType)(this)).resetClientPass_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMyCompanyLanguages_DealerSideResponse LicenseServicePortType.getMyCompanyLanguages_DealerSide(getMyCompanyLanguages_DealerSideRequest request) {
            return base.Channel.getMyCompanyLanguages_DealerSide(request);
        }

        /// <summary>
        /// Returns a StringsArrayAnswer and sends only login and pass in the request.
        /// </summary>
        public StringsArrayAnswer getMyCompanyLanguages_DealerSide(string login, string pass) {
            getMyCompanyLanguages_DealerSideRequest inValue = new getMyCompanyLanguages_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getMyCompanyLanguages_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMyCompanyLanguages_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerCompanyOfClientCompany_AdminSideResponse LicenseServicePortType.getDealerCompanyOfClientCompany_AdminSide(getDealerCompanyOfClientCompany_AdminSideRequest request) {
            return base.Channel.getDealerCompanyOfClientCompany_AdminSide(request);
        }

        /// <summary>
        /// Takes the id of a company and returns a CompanyReturnAnswer from the reply for that id.
        /// </summary>
        public CompanyReturnAnswer getDealerCompanyOfClientCompany_AdminSide(int wantedCompanyId, string login, string pass) {
            getDealerCompanyOfClientCompany_AdminSideRequest inValue = new getDealerCompanyOfClientCompany_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerCompanyOfClientCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerCompanyOfClientCompany_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapCompaniesSorting_DealerSideResponse LicenseServicePortType.getIdMapCompaniesSorting_DealerSide(getIdMapCompaniesSorting_DealerSideRequest request) {
            return base.Channel.getIdMapCompaniesSorting_DealerSide(request);
        }

        /// <summary>
        /// Follows the same filed, reverse and credentials pattern as the admin-side license
        /// sorting above, but calls the dealer-side operation.
        /// </summary>
        public IntArrayAnswer getIdMapCompaniesSorting_DealerSide(string filed, bool reverse, string login, string pass) {
            getIdMapCompaniesSorting_DealerSideRequest inValue = new getIdMapCompaniesSorting_DealerSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapCompaniesSorting_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapCompaniesSorting_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        requestRegistration_AnySideResponse LicenseServicePortType.requestRegistration_AnySide(requestRegistration_AnySideRequest request) {
            return base.Channel.requestRegistration_AnySide(request);
        }

        /// <summary>
        /// The only argument-based method here that sends person and company data without login and
        /// pass. The company travels as cmp and the integer vers is forwarded unchanged.
        /// </summary>
        public BooleanReturnAnswer requestRegistration_AnySide(Person person, Company cmp, int vers) {
            requestRegistration_AnySideRequest inValue = new requestRegistration_AnySideRequest();
            inValue.person = person;
            inValue.cmp = cmp;
            inValue.vers = vers;
            requestRegistration_AnySideResponse retVal = ((LicenseServicePortType)(this)).requestRegistration_AnySide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerClientCompanies_AdminSideResponse LicenseServicePortType.getDealerClientCompanies_AdminSide(getDealerClientCompanies_AdminSideRequest request) {
            return base.Channel.getDealerClientCompanies_AdminSide(request);
        }

        /// <summary>
        /// Takes the same dealer company id as the id-map call near the top, but returns a
        /// CompanyArrayReturnAnswer of company objects rather than an array of ids.
        /// </summary>
        public CompanyArrayReturnAnswer getDealerClientCompanies_AdminSide(int wantedDealerCompanyId, string login, string pass) {
            getDealerClientCompanies_AdminSideRequest inValue = new getDealerClientCompanies_AdminSideRequest();
            inValue.wantedDealerCompanyId = wantedDealerCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getDealerClientCompanies_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getDealerClientCompanies_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapDealerClientCompaniesSorting_AdminSideResponse LicenseServicePortType.getIdMapDealerClientCompaniesSorting_AdminSide(getIdMapDealerClientCompaniesSorting_AdminSideRequest request) {
            return base.Channel.getIdMapDealerClientCompaniesSorting_AdminSide(request);
        }

        /// <summary>
        /// Combines the sort pair (filed and reverse) with a dealer company id, so five fields are
        /// set before the call.
        /// </summary>
        public IntArrayAnswer getIdMapDealerClientCompaniesSorting_AdminSide(string filed, bool reverse, int wantedDealerCompanyId, string login, string pass) {
            getIdMapDealerClientCompaniesSorting_AdminSideRequest inValue = new getIdMapDealerClientCompaniesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedDealerCompanyId = wantedDealerCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapDealerClientCompaniesSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapDealerClientCompaniesSorting_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getEmptyCompanies_AdminSideResponse LicenseServicePortType.getEmptyCompanies_AdminSide(getEmptyCompanies_AdminSideRequest request) {
            return base.Channel.getEmptyCompanies_AdminSide(request);
        }

        /// <summary>
        /// Needs no selection arguments beyond the credentials and returns a
        /// CompanyArrayReturnAnswer.
        /// </summary>
        public CompanyArrayReturnAnswer getEmptyCompanies_AdminSide(string login, string pass) {
            getEmptyCompanies_AdminSideRequest inValue = new getEmptyCompanies_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getEmptyCompanies_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getEmptyCompanies_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addMaintenanceToLic_DealerSideResponse LicenseServicePortType.addMaintenanceToLic_DealerSide(addMaintenanceToLic_DealerSideRequest request) {
            return base.Channel.addMaintenanceToLic_DealerSide(request);
        }

        /// <summary>
        /// start and end are longs that are passed through as given. This method does not compare
        /// them or convert them in any way before they reach the service.
        /// </summary>
        public BooleanReturnAnswer addMaintenanceToLic_DealerSide(int licId, long start, long end, string login, string pass) {
            addMaintenanceToLic_DealerSideRequest inValue = new addMaintenanceToLic_DealerSideRequest();
            inValue.licId = licId;
            inValue.start = start;
            inValue.end = end;
            inValue.login = login;
            inValue.pass = pass;
            addMaintenanceToLic_DealerSideResponse retVal = ((LicenseServicePortType)(this)).addMaintenanceToLic_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setProductCredit_AdminSideResponse LicenseServicePortType.setProductCredit_AdminSide(setProductCredit_AdminSideRequest request) {
            return base.Channel.setProductCredit_AdminSide(request);
        }

        /// <summary>
        /// Sends a company id, a Product and an integer count together. The result is typed as a
        /// DealerReturnAnswer, not as a product or count answer.
        /// </summary>
        public DealerReturnAnswer setProductCredit_AdminSide(int companyId, Product product, int count, string login, string pass) {
            setProductCredit_AdminSideRequest inValue = new setProductCredit_AdminSideRequest();
            inValue.companyId = companyId;
            inValue.product = product;
            inValue.count = count;
            inValue.login = login;
            inValue.pass = pass;
            setProductCredit_AdminSideResponse retVal = ((LicenseServicePortType)(this)).setProductCredit_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        monitoringTestDBResponse LicenseServicePortType.monitoringTestDB(monitoringTestDBRequest request) {
            return base.Channel.monitoringTestDB(request);
        }

        /// <summary>
        /// Takes no arguments, but still builds an empty request object, because the contract
        /// operation accepts only a message object. The int result is returned as received.
        /// </summary>
        public int monitoringTestDB() {
            monitoringTestDBRequest inValue = new monitoringTestDBRequest();
            monitoringTestDBResponse retVal = ((LicenseServicePortType)(this)).monitoringTestDB(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapPersonsFiltered_AdminSideResponse LicenseServicePortType.getIdMapPersonsFiltered_AdminSide(getIdMapPersonsFiltered_AdminSideRequest request) {
            return base.Channel.getIdMapPersonsFiltered_AdminSide(request);
        }

        /// <summary>
        /// wantedWord is forwarded verbatim as the filter text. The reply holds matching ids in an
        /// IntArrayAnswer.
        /// </summary>
        public IntArrayAnswer getIdMapPersonsFiltered_AdminSide(string wantedWord, string login, string pass) {
            getIdMapPersonsFiltered_AdminSideRequest inValue = new getIdMapPersonsFiltered_AdminSideRequest();
            inValue.wantedWord = wantedWord;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapPersonsFiltered_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapPersonsFiltered_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isDealerCompany_AdminSideResponse LicenseServicePortType.isDealerCompany_AdminSide(isDealerCompany_AdminSideRequest request) {
            return base.Channel.isDealerCompany_AdminSide(request);
        }

        /// <summary>
        /// Returns a BooleanReturnAnswer for the given company id instead of a plain bool, unlike
        /// the callback deletion earlier in this class.
        /// </summary>
        public BooleanReturnAnswer isDealerCompany_AdminSide(int wantedDealerCompanyId, string login, string pass) {
            isDealerCompany_AdminSideRequest inValue = new isDealerCompany_AdminSideRequest();
            inValue.wantedDealerCompanyId = wantedDealerCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            isDealerCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).isDealerCompany_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapMyContainers_DealerSideResponse LicenseServicePortType.getIdMapMyContainers_DealerSide(getIdMapMyContainers_DealerSideRequest request) {
            return base.Channel.getIdMapMyContainers_DealerSide(request);
        }

        /// <summary>
        /// Carries only login and pass and returns an IntArrayAnswer.
        /// </summary>
        public IntArrayAnswer getIdMapMyContainers_DealerSide(string login, string pass) {
            getIdMapMyContainers_DealerSideRequest inValue = new getIdMapMyContainers_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getIdMapMyContainers_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapMyContainers_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addDealerToExistingCompany_DealerSideResponse LicenseServicePortType.addDealerToExistingCompany_DealerSide(addDealerToExistingCompany_DealerSideRequest request) {
            return base.Channel.addDealerToExistingCompany_DealerSide(request);
        }

        /// <summary>
        /// Unlike addDealerAndCompany_DealerSide, there is no Company argument. Only the person,
        /// the dealer and the credentials are sent.
        /// </summary>
        public DealerReturnAnswer addDealerToExistingCompany_DealerSide(Person person, Dealer dealer, string login, string pass) {
            addDealerToExistingCompany_DealerSideRequest inValue = new addDealerToExistingCompany_DealerSideRequest();
            inValue.person = person;
            inValue.dealer = dealer;
            inValue.login = login;
            inValue.pass = pass;
            addDealerToExistingCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).addDealerToExistingCompany_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAdminAppLinkResponse LicenseServicePortType.getAdminAppLink(getAdminAppLinkRequest request) {
            return base.Channel.getAdminAppLink(request);
        }

        /// <summary>
        /// Needs no credentials or other input. An empty request is still required, and the reply's
        /// string is returned without a wrapper.
        /// </summary>
        public string getAdminAppLink() {
            getAdminAppLinkRequest inValue = new getAdminAppLinkRequest();
            getAdminAppLinkResponse retVal = ((LicenseServicePortType)(this)).getAdminAppLink(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicenseWrapperById_DealerSideResponse LicenseServicePortType.getLicenseWrapperById_DealerSide(getLicenseWrapperById_DealerSideRequest request) {
            return base.Channel.getLicenseWrapperById_DealerSide(request);
        }

        /// <summary>
        /// Looks up a record by the integer license id and returns a LicenceWrapperReturnAnswer,
        /// whose type name uses the spelling Licence.
        /// </summary>
        public LicenceWrapperReturnAnswer getLicenseWrapperById_DealerSide(int wantedLicenseId, string login, string pass) {
            getLicenseWrapperById_DealerSideRequest inValue = new getLicenseWrapperById_DealerSideRequest();
            inValue.wantedLicenseId = wantedLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            getLicenseWrapperById_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getLicenseWrapperById_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapPersonsFilteredSorting_AdminSideResponse LicenseServicePortType.getIdMapPersonsFilteredSorting_AdminSide(getIdMapPersonsFilteredSorting_AdminSideRequest request) {
            return base.Channel.getIdMapPersonsFilteredSorting_AdminSide(request);
        }

        /// <summary>
        /// Combines the person filter word with the sort pair, so the request carries filed,
        /// reverse and wantedWord as well as the credentials.
        /// </summary>
        public IntArrayAnswer getIdMapPersonsFilteredSorting_AdminSide(string filed, bool reverse, string wantedWord, string login, string pass) {
            getIdMapPersonsFilteredSorting_AdminSideRequest inValue = new getIdMapPersonsFilteredSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedWord = wantedWord;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapPersonsFilteredSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapPersonsFilteredSorting_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientObjectResponse LicenseServicePortType.getClientObject(getClientObjectRequest request) {
            return base.Channel.getClientObject(request);
        }

        /// <summary>
        /// Returns the ClientReturnAnswer for the caller's own credentials, with no explicit client
        /// id in the request.
        /// </summary>
        public ClientReturnAnswer getClientObject(string login, string pass) {
            getClientObjectRequest inValue = new getClientObjectRequest();
            inValue.login = login;
            inValue.pass = pass;
            getClientObjectResponse retVal = ((LicenseServicePortType)(this)).getClientObject(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteLicense_AdminSideResponse LicenseServicePortType.deleteLicense_AdminSide(deleteLicense_AdminSideRequest request) {
            return base.Channel.deleteLicense_AdminSide(request);
        }

        /// <summary>
        /// The license is identified only by poorLicenseId, and the BooleanReturnAnswer from the
        /// reply is handed back.
        /// </summary>
        public BooleanReturnAnswer deleteLicense_AdminSide(int poorLicenseId, string login, string pass) {
            deleteLicense_AdminSideRequest inValue = new deleteLicense_AdminSideRequest();
            inValue.poorLicenseId = poorLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            deleteLicense_AdminSideResponse retVal = ((LicenseServicePortType)(this)).deleteLicense_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addSurrogate_AdminSideResponse LicenseServicePortType.addSurrogate_AdminSide(addSurrogate_AdminSideRequest request) {
            return base.Channel.addSurrogate_AdminSide(request);
        }

        /// <summary>
        /// Places the Surrogate object in the request as given, without inspecting it, and returns
        /// a BooleanReturnAnswer.
        /// </summary>
        public BooleanReturnAnswer addSurrogate_AdminSide(Surrogate surrogate, string login, string pass) {
            addSurrogate_AdminSideRequest inValue = new addSurrogate_AdminSideRequest();
            inValue.surrogate = surrogate;
            inValue.login = login;
            inValue.pass = pass;
            addSurrogate_AdminSideResponse retVal = ((LicenseServicePortType)(this)).addSurrogate_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCountryCodes_AnySideResponse LicenseServicePortType.getCountryCodes_AnySide(getCountryCodes_AnySideRequest request) {
            return base.Channel.getCountryCodes_AnySide(request);
        }

        /// <summary>
        /// Needs neither credentials nor arguments, so an empty request is sent and a
        /// CountryCodeArrayReturnAnswer comes back.
        /// </summary>
        public CountryCodeArrayReturnAnswer getCountryCodes_AnySide() {
            getCountryCodes_AnySideRequest inValue = new getCountryCodes_AnySideRequest();
            getCountryCodes_AnySideResponse retVal = ((LicenseServicePortType)(this)).getCountryCodes_AnySide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        monitoringTestMemoryResponse LicenseServicePortType.monitoringTestMemory(monitoringTestMemoryRequest request) {
            return base.Channel.monitoringTestMemory(request);
        }

        /// <summary>
        /// Works the same way as monitoringTestDB: it sends an empty request and returns the int
        /// from the reply unchanged.
        /// </summary>
        public int monitoringTestMemory() {
            monitoringTestMemoryRequest inValue = new monitoringTestMemoryRequest();
            monitoringTestMemoryResponse retVal = ((LicenseServicePortType)(this)).monitoringTestMemory(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompanyLimit_DealerSideResponse LicenseServicePortType.getCompanyLimit_DealerSide(getCompanyLimit_DealerSideRequest request) {
            return base.Channel.getCompanyLimit_DealerSide(request);
        }

        /// <summary>
        /// The result is an IntReturnAnswer wrapper, unlike getInstallCountForDealerCompany, which
        /// returns a bare int.
        /// </summary>
        public IntReturnAnswer getCompanyLimit_DealerSide(string login, string pass) {
            getCompanyLimit_DealerSideRequest inValue = new getCompanyLimit_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getCompanyLimit_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getCompanyLimit_DealerSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapDealerCompanyStuffPersons_AdminSideResponse LicenseServicePortType.getIdMapDealerCompanyStuffPersons_AdminSide(getIdMapDealerCompanyStuffPersons_AdminSideRequest request) {
            return base.Channel.getIdMapDealerCompanyStuffPersons_AdminSide(request);
        }

        /// <summary>
        /// Sends the company id as wantedCompanyId along with the credentials and returns an
        /// IntArrayAnswer of ids.
        /// </summary>
        public IntArrayAnswer getIdMapDealerCompanyStuffPersons_AdminSide(int wantedCompanyId, string login, string pass) {
            getIdMapDealerCompanyStuffPersons_AdminSideRequest inValue = new getIdMapDealerCompanyStuffPersons_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapDealerCompanyStuffPersons_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapDealerCompanyStuffPersons_AdminSide(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientCompanyLicensesAndTotalItemsCount_DealerSideResponse LicenseServicePortType.getClientCompanyLicensesAndTotalItemsCount_DealerSide(getClientCompanyLicensesAndTotalItemsCount_DealerSideRequest request) {
            // Passes the request straight to the channel and returns the channel's response as
            // received. No argument-based form of this operation appears in this class.
            return base.Channel.getClientCompanyLicensesAndTotalItemsCount_DealerSide(request);
        }
    }
}
