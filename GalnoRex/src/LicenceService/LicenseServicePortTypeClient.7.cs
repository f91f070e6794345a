/*
 * Exposes part of a WCF client for the licence service, where remote operations appear as pairs of
 * members. A public overload takes plain arguments and copies them into a new request message
 * object. It then invokes the message-taking member of the same name through the
 * LicenseServicePortType view of this object and returns only the response's @return field. That
 * message-taking member is an explicit interface implementation that hands the request to
 * base.Channel, the proxy ClientBase maintains, which serializes it and makes the remote call. The
 * code declares no fields, so each call is independent and blocks until the channel returns a
 * response or throws.
 */
namespace GalnoRex.LicenceService
{

    public partial class LicenseServicePortTypeClient : System.ServiceModel.ClientBase<LicenseServicePortType>, LicenseServicePortType
    {

        /// <summary>
        /// Paging and ordering arguments pass through untouched: sort, filter, start, end, lastID
        /// and reverse are copied into the request with no checks. An inverted range such as start
        /// 40 and end 20 therefore reaches the service exactly as given, and nothing on this side
        /// corrects it.
        /// </summary>
        public GalnoRex.LicenceService.LicenceRequestDealerSideArrayReturnAnswer getClientCompanyLicensesAndTotalItemsCount_DealerSide(string sort, string filter, int start, int end, int lastID, bool reverse, int clientCompanyId, string login, string pass)
        {
            // A new request object is built on every call, so nothing from an earlier call carries
            // over; any field not assigned below keeps its default value.
            GalnoRex.LicenceService.getClientCompanyLicensesAndTotalItemsCount_DealerSideRequest inValue = new GalnoRex.LicenceService.getClientCompanyLicensesAndTotalItemsCount_DealerSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.clientCompanyId = clientCompanyId;
            // Credentials travel inside each request message rather than being held by the client,
            // so operations that need them must be given login and pass again on every call.
            inValue.login = login;
            inValue.pass = pass;
            // The cast to LicenseServicePortType is required because the message-taking overload
            // is an explicit interface implementation, which cannot be reached through the class
            // type. The call is synchronous, and no exception from the channel is caught here, so
            // communication, timeout and fault errors propagate to the caller.
            GalnoRex.LicenceService.getClientCompanyLicensesAndTotalItemsCount_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getClientCompanyLicensesAndTotalItemsCount_DealerSide(inValue);
            // The @ prefix lets the response's result field be named after the C# keyword return.
            // The response wrapper itself is discarded, and if the service leaves this field null,
            // the caller receives null.
            return retVal.@return;
        }

        /// <summary>
        /// EditorBrowsableState.Advanced hides this member from default IntelliSense listings,
        /// steering callers toward the plain-argument overload while the interface implementation
        /// stays callable through the interface.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDealerAppLinkResponse GalnoRex.LicenceService.LicenseServicePortType.getDealerAppLink(GalnoRex.LicenceService.getDealerAppLinkRequest request)
        {
            // base.Channel is the proxy ClientBase creates for LicenseServicePortType. Invoking it
            // serializes the request, sends it to the configured endpoint and deserializes the
            // reply. Calls made on a client that has faulted or been closed throw instead of
            // reopening the connection.
            return base.Channel.getDealerAppLink(request);
        }

        /// <summary>
        /// Takes no arguments and sends an empty request, so no credentials go with this call; the
        /// caller gets the raw string from the response, not an answer wrapper.
        /// </summary>
        public string getDealerAppLink()
        {
            // There are no request fields to fill. The empty object keeps this operation in the
            // same message-in, message-out shape as the others so it can go through the channel
            // the same way.
            GalnoRex.LicenceService.getDealerAppLinkRequest inValue = new GalnoRex.LicenceService.getDealerAppLinkRequest();
            // Going through the interface reaches the explicit implementation above, which is the
            // only member here that touches the channel for this operation.
            GalnoRex.LicenceService.getDealerAppLinkResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDealerAppLink(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.addProductToDealer_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.addProductToDealer_AdminSide(GalnoRex.LicenceService.addProductToDealer_AdminSideRequest request)
        {
            // Every explicit implementation in this class is a single pass-through to the channel,
            // with no logging, retries or argument checks between the caller and the remote call.
            return base.Channel.addProductToDealer_AdminSide(request);
        }

        /// <summary>
        /// Unlike most operations here, login and pass come first, ahead of the product and
        /// dealerId. Code written by copying a neighbouring call can easily misplace them, so named
        /// arguments are the steadier way to call this.
        /// </summary>
        public GalnoRex.LicenceService.ProductReturnAnswer addProductToDealer_AdminSide(string login, string pass, GalnoRex.LicenceService.Product product, int dealerId)
        {
            GalnoRex.LicenceService.addProductToDealer_AdminSideRequest inValue = new GalnoRex.LicenceService.addProductToDealer_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            // The Product instance is assigned by reference and is serialized only when the
            // channel sends the message. Nothing checks product for null before the send.
            inValue.product = product;
            inValue.dealerId = dealerId;
            GalnoRex.LicenceService.addProductToDealer_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).addProductToDealer_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getAllDealerLogins_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getAllDealerLogins_AdminSide(GalnoRex.LicenceService.getAllDealerLogins_AdminSideRequest request)
        {
            return base.Channel.getAllDealerLogins_AdminSide(request);
        }

        /// <summary>
        /// Only credentials are sent. The list of logins comes back wrapped in StringsArrayAnswer,
        /// so callers unpack it instead of receiving a string array directly.
        /// </summary>
        public GalnoRex.LicenceService.StringsArrayAnswer getAllDealerLogins_AdminSide(string login, string pass)
        {
            GalnoRex.LicenceService.getAllDealerLogins_AdminSideRequest inValue = new GalnoRex.LicenceService.getAllDealerLogins_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getAllDealerLogins_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getAllDealerLogins_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyCompanyClientsPersons_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyCompanyClientsPersons_DealerSide(GalnoRex.LicenceService.getMyCompanyClientsPersons_DealerSideRequest request)
        {
            return base.Channel.getMyCompanyClientsPersons_DealerSide(request);
        }

        /// <summary>
        /// Same shape and return type as getMyClientsPersons_DealerSide: credentials only,
        /// PersonArrayReturnAnswer back. The two differ only in which remote operation the channel
        /// invokes, so check the name when choosing between them.
        /// </summary>
        public GalnoRex.LicenceService.PersonArrayReturnAnswer getMyCompanyClientsPersons_DealerSide(string login, string pass)
        {
            GalnoRex.LicenceService.getMyCompanyClientsPersons_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyCompanyClientsPersons_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMyCompanyClientsPersons_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyCompanyClientsPersons_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyCompanyLicenses_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyCompanyLicenses_DealerSide(GalnoRex.LicenceService.getMyCompanyLicenses_DealerSideRequest request)
        {
            return base.Channel.getMyCompanyLicenses_DealerSide(request);
        }

        /// <summary>
        /// Returns LicenseArrayReturnAnswer, the same wrapper getUncheckedLicenses_AdminSide
        /// returns, so one piece of handling code can consume both lists.
        /// </summary>
        public GalnoRex.LicenceService.LicenseArrayReturnAnswer getMyCompanyLicenses_DealerSide(string login, string pass)
        {
            GalnoRex.LicenceService.getMyCompanyLicenses_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyCompanyLicenses_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMyCompanyLicenses_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyCompanyLicenses_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyContainerById_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyContainerById_DealerSide(GalnoRex.LicenceService.getMyContainerById_DealerSideRequest request)
        {
            return base.Channel.getMyContainerById_DealerSide(request);
        }

        /// <summary>
        /// The id comes before the credentials here. The container arrives wrapped in
        /// ContainerReturnAnswer rather than as a bare object.
        /// </summary>
        public GalnoRex.LicenceService.ContainerReturnAnswer getMyContainerById_DealerSide(int wantedId, string login, string pass)
        {
            GalnoRex.LicenceService.getMyContainerById_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyContainerById_DealerSideRequest();
            inValue.wantedId = wantedId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMyContainerById_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyContainerById_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapAllDealerCompanies_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapAllDealerCompanies_AdminSide(GalnoRex.LicenceService.getIdMapAllDealerCompanies_AdminSideRequest request)
        {
            return base.Channel.getIdMapAllDealerCompanies_AdminSide(request);
        }

        /// <summary>
        /// Returns IntArrayAnswer. All six IdMap operations in this class share that return type,
        /// from getIdMapAllDealerCompanies_AdminSide through
        /// getIdMapUncheckedLicensesSorting_AdminSide, so their id lists can be handled by the same
        /// consumer.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapAllDealerCompanies_AdminSide(string login, string pass)
        {
            GalnoRex.LicenceService.getIdMapAllDealerCompanies_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapAllDealerCompanies_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapAllDealerCompanies_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapAllDealerCompanies_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getUncheckedLicenses_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getUncheckedLicenses_AdminSide(GalnoRex.LicenceService.getUncheckedLicenses_AdminSideRequest request)
        {
            return base.Channel.getUncheckedLicenses_AdminSide(request);
        }

        /// <summary>
        /// Sends credentials only. Any selection of which licences count as unchecked is made by
        /// the service, since no filter argument is passed from here.
        /// </summary>
        public GalnoRex.LicenceService.LicenseArrayReturnAnswer getUncheckedLicenses_AdminSide(string login, string pass)
        {
            GalnoRex.LicenceService.getUncheckedLicenses_AdminSideRequest inValue = new GalnoRex.LicenceService.getUncheckedLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getUncheckedLicenses_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getUncheckedLicenses_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getEventsLogById_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getEventsLogById_AdminSide(GalnoRex.LicenceService.getEventsLogById_AdminSideRequest request)
        {
            return base.Channel.getEventsLogById_AdminSide(request);
        }

        /// <summary>
        /// Unlike its neighbours, this returns the EventLog object itself rather than an answer
        /// wrapper, so there is no wrapper around the result to inspect. The id parameter is named
        /// wanted, and it is copied into the request field of that name.
        /// </summary>
        public GalnoRex.LicenceService.EventLog getEventsLogById_AdminSide(int wanted, string login, string pass)
        {
            GalnoRex.LicenceService.getEventsLogById_AdminSideRequest inValue = new GalnoRex.LicenceService.getEventsLogById_AdminSideRequest();
            inValue.wanted = wanted;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getEventsLogById_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getEventsLogById_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getLicMaintenanceData_ClientSideResponse GalnoRex.LicenceService.LicenseServicePortType.getLicMaintenanceData_ClientSide(GalnoRex.LicenceService.getLicMaintenanceData_ClientSideRequest request)
        {
            return base.Channel.getLicMaintenanceData_ClientSide(request);
        }

        /// <summary>
        /// Identifies the caller by an int id and a guid string instead of login and pass. Both are
        /// copied as given, with no format check on guid.
        /// </summary>
        public GalnoRex.LicenceService.StringReturnAnswer getLicMaintenanceData_ClientSide(int id, string guid)
        {
            GalnoRex.LicenceService.getLicMaintenanceData_ClientSideRequest inValue = new GalnoRex.LicenceService.getLicMaintenanceData_ClientSideRequest();
            inValue.id = id;
            inValue.guid = guid;
            // As elsewhere, the response wrapper is dropped and only its @return value, here a
            // StringReturnAnswer, is handed back.
            GalnoRex.LicenceService.getLicMaintenanceData_ClientSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getLicMaintenanceData_ClientSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.setAdminAppVersion_JenkinsSideResponse GalnoRex.LicenceService.LicenseServicePortType.setAdminAppVersion_JenkinsSide(GalnoRex.LicenceService.setAdminAppVersion_JenkinsSideRequest request)
        {
            return base.Channel.setAdminAppVersion_JenkinsSide(request);
        }

        /// <summary>
        /// Returns a bare bool taken from the response, not an answer wrapper. val is sent
        /// unchanged as a string, so any version format is checked, if at all, by the service.
        /// </summary>
        public bool setAdminAppVersion_JenkinsSide(string val, string login, string pass)
        {
            GalnoRex.LicenceService.setAdminAppVersion_JenkinsSideRequest inValue = new GalnoRex.LicenceService.setAdminAppVersion_JenkinsSideRequest();
            inValue.val = val;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.setAdminAppVersion_JenkinsSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).setAdminAppVersion_JenkinsSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.moveClientToAnotherDealer_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.moveClientToAnotherDealer_AdminSide(GalnoRex.LicenceService.moveClientToAnotherDealer_AdminSideRequest request)
        {
            return base.Channel.moveClientToAnotherDealer_AdminSide(request);
        }

        /// <summary>
        /// clientId and aimDealerId are adjacent ints, so swapping them still compiles and would
        /// send a different move. Passing them as named arguments prevents that mistake.
        /// </summary>
        public GalnoRex.LicenceService.ClientReturnAnswer moveClientToAnotherDealer_AdminSide(int clientId, int aimDealerId, string login, string pass)
        {
            GalnoRex.LicenceService.moveClientToAnotherDealer_AdminSideRequest inValue = new GalnoRex.LicenceService.moveClientToAnotherDealer_AdminSideRequest();
            inValue.clientId = clientId;
            inValue.aimDealerId = aimDealerId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.moveClientToAnotherDealer_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).moveClientToAnotherDealer_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getLicenceWrapperById_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getLicenceWrapperById_AdminSide(GalnoRex.LicenceService.getLicenceWrapperById_AdminSideRequest request)
        {
            return base.Channel.getLicenceWrapperById_AdminSide(request);
        }

        /// <summary>
        /// The licence id precedes the credentials. The result is wrapped in
        /// LicenceWrapperReturnAnswer, a different type from the LicenseArrayReturnAnswer used by
        /// the list operations.
        /// </summary>
        public GalnoRex.LicenceService.LicenceWrapperReturnAnswer getLicenceWrapperById_AdminSide(int wantedLicId, string login, string pass)
        {
            GalnoRex.LicenceService.getLicenceWrapperById_AdminSideRequest inValue = new GalnoRex.LicenceService.getLicenceWrapperById_AdminSideRequest();
            inValue.wantedLicId = wantedLicId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getLicenceWrapperById_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getLicenceWrapperById_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.deleteClientPerson_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.deleteClientPerson_AdminSide(GalnoRex.LicenceService.deleteClientPerson_AdminSideRequest request)
        {
            return base.Channel.deleteClientPerson_AdminSide(request);
        }

        /// <summary>
        /// person_id keeps the underscore of the request field it fills. The outcome comes back as
        /// BooleanReturnAnswer, the same wrapper used by deleteProduct_AdminSide and
        /// isMaintenanceCompatibleLicense.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer deleteClientPerson_AdminSide(int person_id, string login, string pass)
        {
            GalnoRex.LicenceService.deleteClientPerson_AdminSideRequest inValue = new GalnoRex.LicenceService.deleteClientPerson_AdminSideRequest();
            inValue.person_id = person_id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.deleteClientPerson_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).deleteClientPerson_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyWorkerInfoByDealerId_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyWorkerInfoByDealerId_DealerSide(GalnoRex.LicenceService.getMyWorkerInfoByDealerId_DealerSideRequest request)
        {
            return base.Channel.getMyWorkerInfoByDealerId_DealerSide(request);
        }

        /// <summary>
        /// dealerId is sent before the credentials. The result type DealerPersonReturnAnswer is
        /// shared with updateDealerPerson_DealerSide, so a read followed by an update yields the
        /// same wrapper type.
        /// </summary>
        public GalnoRex.LicenceService.DealerPersonReturnAnswer getMyWorkerInfoByDealerId_DealerSide(int dealerId, string login, string pass)
        {
            GalnoRex.LicenceService.getMyWorkerInfoByDealerId_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyWorkerInfoByDealerId_DealerSideRequest();
            inValue.dealerId = dealerId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMyWorkerInfoByDealerId_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyWorkerInfoByDealerId_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapDealerInstallationCompanies_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapDealerInstallationCompanies_AdminSide(GalnoRex.LicenceService.getIdMapDealerInstallationCompanies_AdminSideRequest request)
        {
            return base.Channel.getIdMapDealerInstallationCompanies_AdminSide(request);
        }

        /// <summary>
        /// Same request shape as getIdMapAllDealerCompanies_AdminSide, credentials only. Only the
        /// remote operation name differs, and so does the set of ids the service returns.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapDealerInstallationCompanies_AdminSide(string login, string pass)
        {
            GalnoRex.LicenceService.getIdMapDealerInstallationCompanies_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapDealerInstallationCompanies_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapDealerInstallationCompanies_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapDealerInstallationCompanies_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getProduct_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getProduct_AdminSide(GalnoRex.LicenceService.getProduct_AdminSideRequest request)
        {
            return base.Channel.getProduct_AdminSide(request);
        }

        /// <summary>
        /// Reads one product by product_id. It returns ProductReturnAnswer, as
        /// addProductToDealer_AdminSide and markProductPaid_AdminSide also do, so their results can
        /// be handled alike.
        /// </summary>
        public GalnoRex.LicenceService.ProductReturnAnswer getProduct_AdminSide(int product_id, string login, string pass)
        {
            GalnoRex.LicenceService.getProduct_AdminSideRequest inValue = new GalnoRex.LicenceService.getProduct_AdminSideRequest();
            inValue.product_id = product_id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getProduct_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getProduct_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.updateDealerPerson_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.updateDealerPerson_DealerSide(GalnoRex.LicenceService.updateDealerPerson_DealerSideRequest request)
        {
            return base.Channel.updateDealerPerson_DealerSide(request);
        }

        /// <summary>
        /// The Person object is sent whole. updatePerson_AdminSide takes the same Person type but
        /// returns PersonReturnAnswer, whereas this returns DealerPersonReturnAnswer.
        /// </summary>
        public GalnoRex.LicenceService.DealerPersonReturnAnswer updateDealerPerson_DealerSide(GalnoRex.LicenceService.Person person, string login, string pass)
        {
            GalnoRex.LicenceService.updateDealerPerson_DealerSideRequest inValue = new GalnoRex.LicenceService.updateDealerPerson_DealerSideRequest();
            inValue.person = person;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.updateDealerPerson_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).updateDealerPerson_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.markProductPaid_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.markProductPaid_AdminSide(GalnoRex.LicenceService.markProductPaid_AdminSideRequest request)
        {
            return base.Channel.markProductPaid_AdminSide(request);
        }

        /// <summary>
        /// Only the product id and credentials are sent; no paid amount or date travels from here.
        /// The effect is decided by the remote operation.
        /// </summary>
        public GalnoRex.LicenceService.ProductReturnAnswer markProductPaid_AdminSide(int product_id, string login, string pass)
        {
            GalnoRex.LicenceService.markProductPaid_AdminSideRequest inValue = new GalnoRex.LicenceService.markProductPaid_AdminSideRequest();
            inValue.product_id = product_id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.markProductPaid_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).markProductPaid_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapCompaniesFilteredSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapCompaniesFilteredSorting_AdminSide(GalnoRex.LicenceService.getIdMapCompaniesFilteredSorting_AdminSideRequest request)
        {
            return base.Channel.getIdMapCompaniesFilteredSorting_AdminSide(request);
        }

        /// <summary>
        /// filed, wantedWord, login and pass are all strings, so order matters. For example,
        /// ("name", false, "abc", login, pass) sends "name" as filed, reverse false and "abc" as
        /// wantedWord. Swapping filed and wantedWord still compiles but asks for something else.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapCompaniesFilteredSorting_AdminSide(string filed, bool reverse, string wantedWord, string login, string pass)
        {
            GalnoRex.LicenceService.getIdMapCompaniesFilteredSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapCompaniesFilteredSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedWord = wantedWord;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapCompaniesFilteredSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapCompaniesFilteredSorting_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyClientsPersons_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyClientsPersons_DealerSide(GalnoRex.LicenceService.getMyClientsPersons_DealerSideRequest request)
        {
            return base.Channel.getMyClientsPersons_DealerSide(request);
        }

        public GalnoRex.LicenceService.PersonArrayReturnAnswer getMyClientsPersons_DealerSide(string login, string pass)
        {
            GalnoRex.LicenceService.getMyClientsPersons_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyClientsPersons_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMyClientsPersons_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyClientsPersons_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.updatePerson_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.updatePerson_AdminSide(GalnoRex.LicenceService.updatePerson_AdminSideRequest request)
        {
            return base.Channel.updatePerson_AdminSide(request);
        }

        /// <summary>
        /// Person is assigned by reference and serialized at send time. The result is a
        /// PersonReturnAnswer, which callers unpack to see the outcome.
        /// </summary>
        public GalnoRex.LicenceService.PersonReturnAnswer updatePerson_AdminSide(GalnoRex.LicenceService.Person person, string login, string pass)
        {
            GalnoRex.LicenceService.updatePerson_AdminSideRequest inValue = new GalnoRex.LicenceService.updatePerson_AdminSideRequest();
            inValue.person = person;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.updatePerson_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).updatePerson_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.resendClientMail_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.resendClientMail_DealerSide(GalnoRex.LicenceService.resendClientMail_DealerSideRequest request)
        {
            return base.Channel.resendClientMail_DealerSide(request);
        }

        /// <summary>
        /// Credentials come first and the subject last here. wantedclientId and MailSubj are copied
        /// as given, and nothing on this side checks MailSubj before sending.
        /// </summary>
        public GalnoRex.LicenceService.StringReturnAnswer resendClientMail_DealerSide(string login, string pass, int wantedclientId, string MailSubj)
        {
            GalnoRex.LicenceService.resendClientMail_DealerSideRequest inValue = new GalnoRex.LicenceService.resendClientMail_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.wantedclientId = wantedclientId;
            inValue.MailSubj = MailSubj;
            GalnoRex.LicenceService.resendClientMail_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).resendClientMail_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapCompanyClientsSorting_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapCompanyClientsSorting_DealerSide(GalnoRex.LicenceService.getIdMapCompanyClientsSorting_DealerSideRequest request)
        {
            return base.Channel.getIdMapCompanyClientsSorting_DealerSide(request);
        }

        /// <summary>
        /// Differs from getIdMapCompaniesFilteredSorting_AdminSide by taking an int wantedCompanyId
        /// instead of a search word. For example, ("name", true, 7, login, pass) sends filed
        /// "name", reverse true and company 7.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapCompanyClientsSorting_DealerSide(string filed, bool reverse, int wantedCompanyId, string login, string pass)
        {
            GalnoRex.LicenceService.getIdMapCompanyClientsSorting_DealerSideRequest inValue = new GalnoRex.LicenceService.getIdMapCompanyClientsSorting_DealerSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapCompanyClientsSorting_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapCompanyClientsSorting_DealerSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapEventsLog_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapEventsLog_AdminSide(GalnoRex.LicenceService.getIdMapEventsLog_AdminSideRequest request)
        {
            return base.Channel.getIdMapEventsLog_AdminSide(request);
        }

        /// <summary>
        /// filter is the only argument besides the credentials and is passed through unchanged; any
        /// parsing of it happens remotely.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapEventsLog_AdminSide(string filter, string login, string pass)
        {
            GalnoRex.LicenceService.getIdMapEventsLog_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapEventsLog_AdminSideRequest();
            inValue.filter = filter;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapEventsLog_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapEventsLog_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.isMaintenanceCompatibleLicenseResponse GalnoRex.LicenceService.LicenseServicePortType.isMaintenanceCompatibleLicense(GalnoRex.LicenceService.isMaintenanceCompatibleLicenseRequest request)
        {
            return base.Channel.isMaintenanceCompatibleLicense(request);
        }

        /// <summary>
        /// licId and maintId are both ints, so exchanging them compiles and silently asks a
        /// different question. Like getLicMaintenanceData_ClientSide, this uses a guid in place of
        /// login and pass.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer isMaintenanceCompatibleLicense(int licId, int maintId, string guid)
        {
            GalnoRex.LicenceService.isMaintenanceCompatibleLicenseRequest inValue = new GalnoRex.LicenceService.isMaintenanceCompatibleLicenseRequest();
            inValue.licId = licId;
            inValue.maintId = maintId;
            inValue.guid = guid;
            GalnoRex.LicenceService.isMaintenanceCompatibleLicenseResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).isMaintenanceCompatibleLicense(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.deleteProduct_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.deleteProduct_AdminSide(GalnoRex.LicenceService.deleteProduct_AdminSideRequest request)
        {
            return base.Channel.deleteProduct_AdminSide(request);
        }

        /// <summary>
        /// The product id comes first, then the credentials. Success or failure comes back inside
        /// BooleanReturnAnswer rather than as a bare bool, unlike setAdminAppVersion_JenkinsSide.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer deleteProduct_AdminSide(int product_id, string login, string pass)
        {
            GalnoRex.LicenceService.deleteProduct_AdminSideRequest inValue = new GalnoRex.LicenceService.deleteProduct_AdminSideRequest();
            inValue.product_id = product_id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.deleteProduct_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).deleteProduct_AdminSide(inValue);
            return retVal.@return;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapUncheckedLicensesSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapUncheckedLicensesSorting_AdminSide(GalnoRex.LicenceService.getIdMapUncheckedLicensesSorting_AdminSideRequest request)
        {
            return base.Channel.getIdMapUncheckedLicensesSorting_AdminSide(request);
        }

        /// <summary>
        /// Takes a sort field and direction but no filter word or company id. For example, ("date",
        /// true, login, pass) sends filed "date" with reverse true.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapUncheckedLicensesSorting_AdminSide(string filed, bool reverse, string login, string pass)
        {
            GalnoRex.LicenceService.getIdMapUncheckedLicensesSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapUncheckedLicensesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapUncheckedLicensesSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapUncheckedLicensesSorting_AdminSide(inValue);
            // The IntArrayAnswer is returned as received; any ordering implied by filed and
            // reverse is whatever the service put into it.
            return retVal.@return;
        }
    }
}
