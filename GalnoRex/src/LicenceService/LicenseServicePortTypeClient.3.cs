#pragma warning disable 1591

namespace GalnoRex.LicenceService {
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class LicenseServicePortTypeClient : System.ServiceModel.ClientBase<GalnoRex.LicenceService.LicenseServicePortType>, GalnoRex.LicenceService.LicenseServicePortType {
        
        /// <summary>
        /// Explicit interface member, marked EditorBrowsable Advanced so editors may hide it from
        /// completion lists. Because it is explicit, it is reachable only through a
        /// LicenseServicePortType reference, which is why the public overload below casts this
        /// first. It passes the whole request message to the channel untouched, and any transport,
        /// timeout or SOAP fault leaves here as an exception; nothing in this class catches it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyCompany_LicenseCountAndTotalItemsCount_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyCompany_LicenseCountAndTotalItemsCount_DealerSide(GalnoRex.LicenceService.getMyCompany_LicenseCountAndTotalItemsCount_DealerSideRequest request) {
            // base.Channel is the proxy held by ClientBase. The first use opens the client if it
            // is still in the Created state. If an earlier call left the client Faulted, this
            // throws instead of reaching the service, and a new client instance is needed.
            return base.Channel.getMyCompany_LicenseCountAndTotalItemsCount_DealerSide(request);
        }
        
        /// <summary>
        /// Paged, sorted and filtered query. The eight arguments are copied out unchanged with no
        /// client-side checks, so start 20 with end 10, a negative lastID or a null sort string all
        /// reach the service exactly as given. Any rejection comes back from the service in the
        /// answer or as a fault.
        /// </summary>
        public GalnoRex.LicenceService.Company_LicenceCountArrayReturnAnswer getMyCompany_LicenseCountAndTotalItemsCount_DealerSide(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass) {
            // A new request object is built on each call, so argument values never carry over
            // between calls made on the same client instance.
            GalnoRex.LicenceService.getMyCompany_LicenseCountAndTotalItemsCount_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyCompany_LicenseCountAndTotalItemsCount_DealerSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            // The cast selects the explicit member above rather than this overload. Without it the
            // explicit member is not visible by name, only the eight-argument overload would be
            // found, and the call would not compile.
            GalnoRex.LicenceService.getMyCompany_LicenseCountAndTotalItemsCount_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyCompany_LicenseCountAndTotalItemsCount_DealerSide(inValue);
            // Only the @return payload reaches the caller and the response wrapper is discarded.
            // The @ prefix is required because return is a C# keyword.
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards its own request and response types, so it reaches a separate remote operation
        /// even though its public parameters match the one above.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyCompany_LicenseCount_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyCompany_LicenseCount_DealerSide(GalnoRex.LicenceService.getMyCompany_LicenseCount_DealerSideRequest request) {
            return base.Channel.getMyCompany_LicenseCount_DealerSide(request);
        }
        
        /// <summary>
        /// Takes exactly the same eight arguments and returns the same
        /// Company_LicenceCountArrayReturnAnswer type as
        /// getMyCompany_LicenseCountAndTotalItemsCount_DealerSide. Only the request type built on
        /// the next line decides which remote operation runs, so a caller that swaps the two
        /// methods still compiles but calls a different operation.
        /// </summary>
        public GalnoRex.LicenceService.Company_LicenceCountArrayReturnAnswer getMyCompany_LicenseCount_DealerSide(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass) {
            GalnoRex.LicenceService.getMyCompany_LicenseCount_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyCompany_LicenseCount_DealerSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            // Same interface cast as the other operations; the request object built above is the
            // whole message sent.
            GalnoRex.LicenceService.getMyCompany_LicenseCount_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyCompany_LicenseCount_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Single-product lookup forwarded straight to the channel with no local caching, so each
        /// call is a full round trip.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getProductById_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getProductById_DealerSide(GalnoRex.LicenceService.getProductById_DealerSideRequest request) {
            return base.Channel.getProductById_DealerSide(request);
        }
        
        /// <summary>
        /// wantedProductId is sent as given; zero or negative ids are not screened here. The
        /// ProductReturnAnswer wrapper is the caller's only view of success or failure short of an
        /// exception.
        /// </summary>
        public GalnoRex.LicenceService.ProductReturnAnswer getProductById_DealerSide(int wantedProductId, string login, string pass) {
            GalnoRex.LicenceService.getProductById_DealerSideRequest inValue = new GalnoRex.LicenceService.getProductById_DealerSideRequest();
            inValue.wantedProductId = wantedProductId;
            inValue.login = login;
            inValue.pass = pass;
            // The request carries just three fields: the id plus the login and pass credentials.
            GalnoRex.LicenceService.getProductById_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getProductById_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the client-list request without changing it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyCompanyClients_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyCompanyClients_DealerSide(GalnoRex.LicenceService.getMyCompanyClients_DealerSideRequest request) {
            return base.Channel.getMyCompanyClients_DealerSide(request);
        }
        
        /// <summary>
        /// Takes no filter or paging arguments, only login and pass, so the whole answer comes back
        /// in one response.
        /// </summary>
        public GalnoRex.LicenceService.ClientArrayReturnAnswer getMyCompanyClients_DealerSide(string login, string pass) {
            GalnoRex.LicenceService.getMyCompanyClients_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyCompanyClients_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            // The ClientArrayReturnAnswer is returned as the service built it; this method neither
            // sorts nor filters it.
            GalnoRex.LicenceService.getMyCompanyClients_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyCompanyClients_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards a settings-save request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.saveAppSettingsResponse GalnoRex.LicenceService.LicenseServicePortType.saveAppSettings(GalnoRex.LicenceService.saveAppSettingsRequest request) {
            return base.Channel.saveAppSettings(request);
        }
        
        /// <summary>
        /// settingsFile and app are plain strings. The caller is responsible for reading any file
        /// content into settingsFile; this method sends the string it receives and nothing else.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer saveAppSettings(string settingsFile, string app, string login, string pass) {
            GalnoRex.LicenceService.saveAppSettingsRequest inValue = new GalnoRex.LicenceService.saveAppSettingsRequest();
            // Copied verbatim, so an empty or null string is sent as is and the service decides
            // the outcome, reported through the BooleanReturnAnswer.
            inValue.settingsFile = settingsFile;
            inValue.app = app;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.saveAppSettingsResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).saveAppSettings(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the licence update message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.updateLicence_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.updateLicence_DealerSide(GalnoRex.LicenceService.updateLicence_DealerSideRequest request) {
            return base.Channel.updateLicence_DealerSide(request);
        }
        
        /// <summary>
        /// The licence object is only referenced by the request. Its fields are serialized during
        /// the channel call, so the values it holds at that moment are the ones sent, and later
        /// changes to the object are not.
        /// </summary>
        public GalnoRex.LicenceService.LicenseReturnAnswer updateLicence_DealerSide(GalnoRex.LicenceService.License licence, string login, string pass) {
            GalnoRex.LicenceService.updateLicence_DealerSideRequest inValue = new GalnoRex.LicenceService.updateLicence_DealerSideRequest();
            // Stores the caller's object reference; the method makes no copy of it.
            inValue.licence = licence;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.updateLicence_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).updateLicence_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the id-map request for a company's clients.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapCompanyClients_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapCompanyClients_DealerSide(GalnoRex.LicenceService.getIdMapCompanyClients_DealerSideRequest request) {
            return base.Channel.getIdMapCompanyClients_DealerSide(request);
        }
        
        /// <summary>
        /// Returns an IntArrayAnswer, a list of ids rather than full records. Callers needing
        /// details fetch each id through the by-id operations in this class.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapCompanyClients_DealerSide(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getIdMapCompanyClients_DealerSideRequest inValue = new GalnoRex.LicenceService.getIdMapCompanyClients_DealerSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapCompanyClients_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapCompanyClients_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the sorted id-map request for dealer installation companies.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapDealerInstallationCompaniesSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapDealerInstallationCompaniesSorting_AdminSide(GalnoRex.LicenceService.getIdMapDealerInstallationCompaniesSorting_AdminSideRequest request) {
            return base.Channel.getIdMapDealerInstallationCompaniesSorting_AdminSide(request);
        }
        
        /// <summary>
        /// filed names the sort key and reverse flips the order. Both go out as given, so an
        /// unknown key string is accepted here and left for the service to handle.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapDealerInstallationCompaniesSorting_AdminSide(string filed, bool reverse, string login, string pass) {
            GalnoRex.LicenceService.getIdMapDealerInstallationCompaniesSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapDealerInstallationCompaniesSorting_AdminSideRequest();
            // The parameter is named filed and the request field matches it; renaming only one
            // side would break the assignment.
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapDealerInstallationCompaniesSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapDealerInstallationCompaniesSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the support-mail delete request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.deleteSupportMail_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.deleteSupportMail_AdminSide(GalnoRex.LicenceService.deleteSupportMail_AdminSideRequest request) {
            return base.Channel.deleteSupportMail_AdminSide(request);
        }
        
        /// <summary>
        /// Deletes by numeric id. The only outcome is the BooleanReturnAnswer or an exception; this
        /// method does not look the record up first.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer deleteSupportMail_AdminSide(int id, string login, string pass) {
            GalnoRex.LicenceService.deleteSupportMail_AdminSideRequest inValue = new GalnoRex.LicenceService.deleteSupportMail_AdminSideRequest();
            inValue.id = id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.deleteSupportMail_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).deleteSupportMail_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the client-side product request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getProduct_ClientSideResponse GalnoRex.LicenceService.LicenseServicePortType.getProduct_ClientSide(GalnoRex.LicenceService.getProduct_ClientSideRequest request) {
            return base.Channel.getProduct_ClientSide(request);
        }
        
        /// <summary>
        /// Client-side variant of the product lookup. It takes productId where
        /// getProductById_DealerSide takes wantedProductId, and it is a separate remote operation
        /// with its own request type.
        /// </summary>
        public GalnoRex.LicenceService.ProductReturnAnswer getProduct_ClientSide(int productId, string login, string pass) {
            GalnoRex.LicenceService.getProduct_ClientSideRequest inValue = new GalnoRex.LicenceService.getProduct_ClientSideRequest();
            inValue.productId = productId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getProduct_ClientSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getProduct_ClientSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the company-country update.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.setCompanyCountry_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.setCompanyCountry_AdminSide(GalnoRex.LicenceService.setCompanyCountry_AdminSideRequest request) {
            return base.Channel.setCompanyCountry_AdminSide(request);
        }
        
        /// <summary>
        /// Two ids go in: wantedCompanyId first, then wantedCountryId. Both are ints, so swapping
        /// them at a call site compiles cleanly and sends the wrong pairing.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer setCompanyCountry_AdminSide(int wantedCompanyId, int wantedCountryId, string login, string pass) {
            GalnoRex.LicenceService.setCompanyCountry_AdminSideRequest inValue = new GalnoRex.LicenceService.setCompanyCountry_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.wantedCountryId = wantedCountryId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.setCompanyCountry_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).setCompanyCountry_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the client login check.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.login_ClientSideResponse GalnoRex.LicenceService.LicenseServicePortType.login_ClientSide(GalnoRex.LicenceService.login_ClientSideRequest request) {
            return base.Channel.login_ClientSide(request);
        }
        
        /// <summary>
        /// Returns a bare bool instead of an answer wrapper. A false result and a communication
        /// failure are told apart only by false being returned versus an exception being thrown.
        /// </summary>
        public bool login_ClientSide(string login, string pass) {
            GalnoRex.LicenceService.login_ClientSideRequest inValue = new GalnoRex.LicenceService.login_ClientSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.login_ClientSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).login_ClientSide(inValue);
            // The bool is taken straight from the response field with no further handling.
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the install-count query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getInstallCountResponse GalnoRex.LicenceService.LicenseServicePortType.getInstallCount(GalnoRex.LicenceService.getInstallCountRequest request) {
            return base.Channel.getInstallCount(request);
        }
        
        /// <summary>
        /// Unlike the other operations here, it sends pass but no login. start and stop are long
        /// values, passed with no ordering check, so start greater than stop goes out unchanged.
        /// </summary>
        public int getInstallCount(string pass, long start, long stop, string product, string configuration, string distributive) {
            GalnoRex.LicenceService.getInstallCountRequest inValue = new GalnoRex.LicenceService.getInstallCountRequest();
            // Only pass is set as a credential because the request has no login field to fill.
            inValue.pass = pass;
            // start and stop are copied as longs; no unit or range conversion happens on the
            // client side.
            inValue.start = start;
            inValue.stop = stop;
            inValue.product = product;
            inValue.configuration = configuration;
            inValue.distributive = distributive;
            GalnoRex.LicenceService.getInstallCountResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getInstallCount(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the rebind request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.rebindCompanyClientsToDealerCompany_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.rebindCompanyClientsToDealerCompany_AdminSide(GalnoRex.LicenceService.rebindCompanyClientsToDealerCompany_AdminSideRequest request) {
            return base.Channel.rebindCompanyClientsToDealerCompany_AdminSide(request);
        }
        
        /// <summary>
        /// wantedClientCompanyId names the client company whose clients move, and
        /// targetDealerCompanyId names the destination dealer company. Both are ints, so their
        /// order at the call site matters and the compiler cannot catch a swap.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer rebindCompanyClientsToDealerCompany_AdminSide(int wantedClientCompanyId, int targetDealerCompanyId, string login, string pass) {
            GalnoRex.LicenceService.rebindCompanyClientsToDealerCompany_AdminSideRequest inValue = new GalnoRex.LicenceService.rebindCompanyClientsToDealerCompany_AdminSideRequest();
            inValue.wantedClientCompanyId = wantedClientCompanyId;
            inValue.targetDealerCompanyId = targetDealerCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.rebindCompanyClientsToDealerCompany_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).rebindCompanyClientsToDealerCompany_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the dealer-installation lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDealerInstallationByIdResponse GalnoRex.LicenceService.LicenseServicePortType.getDealerInstallationById(GalnoRex.LicenceService.getDealerInstallationByIdRequest request) {
            return base.Channel.getDealerInstallationById(request);
        }
        
        /// <summary>
        /// Fetches one dealer installation by wantedId. This pairs with the sorted id-map
        /// operations, which return ids that can be fed in here one at a time.
        /// </summary>
        public GalnoRex.LicenceService.DealerInstallationReturnAnswer getDealerInstallationById(int wantedId, string login, string pass) {
            GalnoRex.LicenceService.getDealerInstallationByIdRequest inValue = new GalnoRex.LicenceService.getDealerInstallationByIdRequest();
            inValue.wantedId = wantedId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getDealerInstallationByIdResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDealerInstallationById(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the licence-request count query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getLicenceRequestsCount_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getLicenceRequestsCount_AdminSide(GalnoRex.LicenceService.getLicenceRequestsCount_AdminSideRequest request) {
            return base.Channel.getLicenceRequestsCount_AdminSide(request);
        }
        
        /// <summary>
        /// Takes only a filter string and returns an IntReturnAnswer. The filter is sent as given,
        /// and an empty string is not replaced with any default on this side.
        /// </summary>
        public GalnoRex.LicenceService.IntReturnAnswer getLicenceRequestsCount_AdminSide(string filter, string login, string pass) {
            GalnoRex.LicenceService.getLicenceRequestsCount_AdminSideRequest inValue = new GalnoRex.LicenceService.getLicenceRequestsCount_AdminSideRequest();
            inValue.filter = filter;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getLicenceRequestsCount_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getLicenceRequestsCount_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the licence hand-over request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.giveExistingLicenseToMyClient_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.giveExistingLicenseToMyClient_DealerSide(GalnoRex.LicenceService.giveExistingLicenseToMyClient_DealerSideRequest request) {
            return base.Channel.giveExistingLicenseToMyClient_DealerSide(request);
        }
        
        /// <summary>
        /// LicenseId comes first and clientId second. Both are ints, so swapping them still
        /// compiles. The result is the LicenseReturnAnswer the service returns.
        /// </summary>
        public GalnoRex.LicenceService.LicenseReturnAnswer giveExistingLicenseToMyClient_DealerSide(int LicenseId, int clientId, string login, string pass) {
            GalnoRex.LicenceService.giveExistingLicenseToMyClient_DealerSideRequest inValue = new GalnoRex.LicenceService.giveExistingLicenseToMyClient_DealerSideRequest();
            inValue.LicenseId = LicenseId;
            inValue.clientId = clientId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.giveExistingLicenseToMyClient_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).giveExistingLicenseToMyClient_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the request for all dealer companies.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getAllDealerCompanies_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getAllDealerCompanies_AdminSide(GalnoRex.LicenceService.getAllDealerCompanies_AdminSideRequest request) {
            return base.Channel.getAllDealerCompanies_AdminSide(request);
        }
        
        /// <summary>
        /// Credentials only, with no paging, so the full CompanyArrayReturnAnswer arrives in a
        /// single response and its size depends wholly on the service.
        /// </summary>
        public GalnoRex.LicenceService.CompanyArrayReturnAnswer getAllDealerCompanies_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getAllDealerCompanies_AdminSideRequest inValue = new GalnoRex.LicenceService.getAllDealerCompanies_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getAllDealerCompanies_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getAllDealerCompanies_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the dealer update message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.updateDealer_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.updateDealer_AdminSide(GalnoRex.LicenceService.updateDealer_AdminSideRequest request) {
            return base.Channel.updateDealer_AdminSide(request);
        }
        
        /// <summary>
        /// As with the other update calls, the Dealer object is serialized as it stands when the
        /// channel call runs, and the service's result comes back in a DealerReturnAnswer.
        /// </summary>
        public GalnoRex.LicenceService.DealerReturnAnswer updateDealer_AdminSide(GalnoRex.LicenceService.Dealer dealer, string login, string pass) {
            GalnoRex.LicenceService.updateDealer_AdminSideRequest inValue = new GalnoRex.LicenceService.updateDealer_AdminSideRequest();
            inValue.dealer = dealer;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.updateDealer_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).updateDealer_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the product delete request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.deleteProduct_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.deleteProduct_DealerSide(GalnoRex.LicenceService.deleteProduct_DealerSideRequest request) {
            return base.Channel.deleteProduct_DealerSide(request);
        }
        
        /// <summary>
        /// Deletes by product_id. The result type is ProductReturnAnswer rather than a boolean, so
        /// callers read the outcome from that wrapper.
        /// </summary>
        public GalnoRex.LicenceService.ProductReturnAnswer deleteProduct_DealerSide(int product_id, string login, string pass) {
            GalnoRex.LicenceService.deleteProduct_DealerSideRequest inValue = new GalnoRex.LicenceService.deleteProduct_DealerSideRequest();
            inValue.product_id = product_id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.deleteProduct_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).deleteProduct_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the per-PC installation check.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.hadInstalledLicenceToThisPC_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.hadInstalledLicenceToThisPC_DealerSide(GalnoRex.LicenceService.hadInstalledLicenceToThisPC_DealerSideRequest request) {
            return base.Channel.hadInstalledLicenceToThisPC_DealerSide(request);
        }
        
        /// <summary>
        /// pcinfo is an opaque string the caller assembles. This method adds, trims or validates
        /// nothing before sending it.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer hadInstalledLicenceToThisPC_DealerSide(string pcinfo, string login, string pass) {
            GalnoRex.LicenceService.hadInstalledLicenceToThisPC_DealerSideRequest inValue = new GalnoRex.LicenceService.hadInstalledLicenceToThisPC_DealerSideRequest();
            // Copied as is; two callers that format the same machine differently will send
            // different strings.
            inValue.pcinfo = pcinfo;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.hadInstalledLicenceToThisPC_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).hadInstalledLicenceToThisPC_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the client update message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.updateClient_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.updateClient_AdminSide(GalnoRex.LicenceService.updateClient_AdminSideRequest request) {
            return base.Channel.updateClient_AdminSide(request);
        }
        
        /// <summary>
        /// The Client object is sent as a reference in the request and serialized at call time. The
        /// ClientReturnAnswer carries the service's reply.
        /// </summary>
        public GalnoRex.LicenceService.ClientReturnAnswer updateClient_AdminSide(GalnoRex.LicenceService.Client client, string login, string pass) {
            GalnoRex.LicenceService.updateClient_AdminSideRequest inValue = new GalnoRex.LicenceService.updateClient_AdminSideRequest();
            inValue.client = client;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.updateClient_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).updateClient_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the default notification mail query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getDefaultLicenceNotificationMail_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getDefaultLicenceNotificationMail_AdminSide(GalnoRex.LicenceService.getDefaultLicenceNotificationMail_AdminSideRequest request) {
            return base.Channel.getDefaultLicenceNotificationMail_AdminSide(request);
        }
        
        /// <summary>
        /// Returns a raw string rather than an answer wrapper, so the only failure signal this
        /// method itself gives is an exception from the channel.
        /// </summary>
        public string getDefaultLicenceNotificationMail_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getDefaultLicenceNotificationMail_AdminSideRequest inValue = new GalnoRex.LicenceService.getDefaultLicenceNotificationMail_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getDefaultLicenceNotificationMail_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getDefaultLicenceNotificationMail_AdminSide(inValue);
            // The string is returned exactly as deserialized from the response.
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the combined company, persons and licences message in one request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.addCompany_Persons_Licences_Products_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.addCompany_Persons_Licences_Products_DealerSide(GalnoRex.LicenceService.addCompany_Persons_Licences_Products_DealerSideRequest request) {
            return base.Channel.addCompany_Persons_Licences_Products_DealerSide(request);
        }
        
        /// <summary>
        /// Sends three related payloads in a single message: the company, the persons wrapped in a
        /// PersonArrayReturnAnswer, and an array of LicenceAndProducts. Because they travel
        /// together, the service receives all of them in one call instead of several separate
        /// calls.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer addCompany_Persons_Licences_Products_DealerSide(GalnoRex.LicenceService.Company company, GalnoRex.LicenceService.PersonArrayReturnAnswer personsArr, GalnoRex.LicenceService.LicenceAndProducts[] licenceArr, string login, string pass) {
            GalnoRex.LicenceService.addCompany_Persons_Licences_Products_DealerSideRequest inValue = new GalnoRex.LicenceService.addCompany_Persons_Licences_Products_DealerSideRequest();
            inValue.company = company;
            // personsArr is typed as an answer wrapper, so callers pass a PersonArrayReturnAnswer
            // instance here rather than a plain array.
            inValue.personsArr = personsArr;
            // The array reference is stored as given; an empty or null array is not replaced here.
            inValue.licenceArr = licenceArr;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.addCompany_Persons_Licences_Products_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).addCompany_Persons_Licences_Products_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the licence delete request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.deleteLicense_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.deleteLicense_DealerSide(GalnoRex.LicenceService.deleteLicense_DealerSideRequest request) {
            return base.Channel.deleteLicense_DealerSide(request);
        }
        
        /// <summary>
        /// The id parameter is named poorLicenseId, and the request field uses the same name. The
        /// reply is a LicenseReturnAnswer rather than a bool.
        /// </summary>
        public GalnoRex.LicenceService.LicenseReturnAnswer deleteLicense_DealerSide(int poorLicenseId, string login, string pass) {
            GalnoRex.LicenceService.deleteLicense_DealerSideRequest inValue = new GalnoRex.LicenceService.deleteLicense_DealerSideRequest();
            inValue.poorLicenseId = poorLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.deleteLicense_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).deleteLicense_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the client-person lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getMyClientsPerson_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getMyClientsPerson_DealerSide(GalnoRex.LicenceService.getMyClientsPerson_DealerSideRequest request) {
            return base.Channel.getMyClientsPerson_DealerSide(request);
        }
        
        /// <summary>
        /// WantedclientId is copied into the request field of the same name; the PersonReturnAnswer
        /// holds the service's reply.
        /// </summary>
        public GalnoRex.LicenceService.PersonReturnAnswer getMyClientsPerson_DealerSide(int WantedclientId, string login, string pass) {
            GalnoRex.LicenceService.getMyClientsPerson_DealerSideRequest inValue = new GalnoRex.LicenceService.getMyClientsPerson_DealerSideRequest();
            inValue.WantedclientId = WantedclientId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getMyClientsPerson_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getMyClientsPerson_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the dealer login check.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.login_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.login_DealerSide(GalnoRex.LicenceService.login_DealerSideRequest request) {
            return base.Channel.login_DealerSide(request);
        }
        
        /// <summary>
        /// Dealer counterpart of login_ClientSide, with its own request type and the same bare-bool
        /// result, so false means rejected while a communication failure throws.
        /// </summary>
        public bool login_DealerSide(string login, string pass) {
            GalnoRex.LicenceService.login_DealerSideRequest inValue = new GalnoRex.LicenceService.login_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.login_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).login_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the unbind request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.unBindProductFromLicense_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.unBindProductFromLicense_DealerSide(GalnoRex.LicenceService.unBindProductFromLicense_DealerSideRequest request) {
            return base.Channel.unBindProductFromLicense_DealerSide(request);
        }
        
        /// <summary>
        /// Takes only product_id, with no licence id, so the request identifies the binding through
        /// the product alone.
        /// </summary>
        public GalnoRex.LicenceService.ProductReturnAnswer unBindProductFromLicense_DealerSide(int product_id, string login, string pass) {
            GalnoRex.LicenceService.unBindProductFromLicense_DealerSideRequest inValue = new GalnoRex.LicenceService.unBindProductFromLicense_DealerSideRequest();
            inValue.product_id = product_id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.unBindProductFromLicense_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).unBindProductFromLicense_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the sorted installation id-map query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapDealerInstallationsSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapDealerInstallationsSorting_AdminSide(GalnoRex.LicenceService.getIdMapDealerInstallationsSorting_AdminSideRequest request) {
            return base.Channel.getIdMapDealerInstallationsSorting_AdminSide(request);
        }
        
        /// <summary>
        /// Adds wantedCompanyId to the filed and reverse sort pair used by
        /// getIdMapDealerInstallationCompaniesSorting_AdminSide, so the ids can be narrowed to one
        /// company.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapDealerInstallationsSorting_AdminSide(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getIdMapDealerInstallationsSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapDealerInstallationsSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapDealerInstallationsSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapDealerInstallationsSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the sorted licence-product id-map query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapLicenseProductsSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapLicenseProductsSorting_AdminSide(GalnoRex.LicenceService.getIdMapLicenseProductsSorting_AdminSideRequest request) {
            return base.Channel.getIdMapLicenseProductsSorting_AdminSide(request);
        }
        
        /// <summary>
        /// Same filed, reverse and id shape as the installation id-map call, but keyed by
        /// wantedLicenseId; the result is again a plain IntArrayAnswer of ids.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapLicenseProductsSorting_AdminSide(string filed, bool reverse, int wantedLicenseId, string login, string pass) {
            GalnoRex.LicenceService.getIdMapLicenseProductsSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapLicenseProductsSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedLicenseId = wantedLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapLicenseProductsSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapLicenseProductsSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the client delete request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.deleteClient_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.deleteClient_AdminSide(GalnoRex.LicenceService.deleteClient_AdminSideRequest request) {
            return base.Channel.deleteClient_AdminSide(request);
        }
        
        /// <summary>
        /// Deletes by client_id and reports the outcome through a BooleanReturnAnswer.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer deleteClient_AdminSide(int client_id, string login, string pass) {
            GalnoRex.LicenceService.deleteClient_AdminSideRequest inValue = new GalnoRex.LicenceService.deleteClient_AdminSideRequest();
            inValue.client_id = client_id;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.deleteClient_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).deleteClient_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the paged client-company licence query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getClientCompanyLicenses_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getClientCompanyLicenses_DealerSide(GalnoRex.LicenceService.getClientCompanyLicenses_DealerSideRequest request) {
            return base.Channel.getClientCompanyLicenses_DealerSide(request);
        }
        
        /// <summary>
        /// Same paging arguments as the company licence-count queries, plus clientCompanyId, which
        /// narrows the result. It returns a LicenceRequestDealerSideArrayReturnAnswer.
        /// </summary>
        public GalnoRex.LicenceService.LicenceRequestDealerSideArrayReturnAnswer getClientCompanyLicenses_DealerSide(string sort, string filter, int start, int end, int lastID, bool reverse, int clientCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getClientCompanyLicenses_DealerSideRequest inValue = new GalnoRex.LicenceService.getClientCompanyLicenses_DealerSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            // clientCompanyId is the one field that differs from the count queries' requests; the
            // rest are copied in the same order.
            inValue.clientCompanyId = clientCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getClientCompanyLicenses_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getClientCompanyLicenses_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the sorted event-log id-map query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapEventsLogSorting_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapEventsLogSorting_AdminSide(GalnoRex.LicenceService.getIdMapEventsLogSorting_AdminSideRequest request) {
            return base.Channel.getIdMapEventsLogSorting_AdminSide(request);
        }
        
        /// <summary>
        /// The only id-map call here that takes both filter and filed. filter selects the rows and
        /// filed names the sort key; the two are separate strings and are easy to swap by mistake
        /// at call sites.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapEventsLogSorting_AdminSide(string filter, string filed, bool reverse, string login, string pass) {
            GalnoRex.LicenceService.getIdMapEventsLogSorting_AdminSideRequest inValue = new GalnoRex.LicenceService.getIdMapEventsLogSorting_AdminSideRequest();
            inValue.filter = filter;
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapEventsLogSorting_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapEventsLogSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the unpaid-products check; the method name contains Dealer_Side with an extra
        /// underscore, unlike the others.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.haveClientCompanyUnpaidProducts_Dealer_SideResponse GalnoRex.LicenceService.LicenseServicePortType.haveClientCompanyUnpaidProducts_Dealer_Side(GalnoRex.LicenceService.haveClientCompanyUnpaidProducts_Dealer_SideRequest request) {
            return base.Channel.haveClientCompanyUnpaidProducts_Dealer_Side(request);
        }
        
        /// <summary>
        /// Asks about one company by wantedCompanyId, and the answer comes back in a
        /// BooleanReturnAnswer wrapper.
        /// </summary>
        public GalnoRex.LicenceService.BooleanReturnAnswer haveClientCompanyUnpaidProducts_Dealer_Side(int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.haveClientCompanyUnpaidProducts_Dealer_SideRequest inValue = new GalnoRex.LicenceService.haveClientCompanyUnpaidProducts_Dealer_SideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.haveClientCompanyUnpaidProducts_Dealer_SideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).haveClientCompanyUnpaidProducts_Dealer_Side(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the company limit update.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.setCompanyLimit_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.setCompanyLimit_AdminSide(GalnoRex.LicenceService.setCompanyLimit_AdminSideRequest request) {
            return base.Channel.setCompanyLimit_AdminSide(request);
        }
        
        /// <summary>
        /// Returns a bare bool, unlike setCompanyCountry_AdminSide, which returns a
        /// BooleanReturnAnswer. newLimit is sent without any range check.
        /// </summary>
        public bool setCompanyLimit_AdminSide(int wantedCompanyId, int newLimit, string login, string pass) {
            GalnoRex.LicenceService.setCompanyLimit_AdminSideRequest inValue = new GalnoRex.LicenceService.setCompanyLimit_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.newLimit = newLimit;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.setCompanyLimit_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).setCompanyLimit_AdminSide(inValue);
            // The bool is taken directly from the response, so no extra answer details are
            // available to the caller.
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the callback count query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getAllCallBackCount_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getAllCallBackCount_AdminSide(GalnoRex.LicenceService.getAllCallBackCount_AdminSideRequest request) {
            return base.Channel.getAllCallBackCount_AdminSide(request);
        }
        
        /// <summary>
        /// Returns a plain int taken from the response with no wrapper, so there is no separate
        /// status field to inspect.
        /// </summary>
        public int getAllCallBackCount_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getAllCallBackCount_AdminSideRequest inValue = new GalnoRex.LicenceService.getAllCallBackCount_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getAllCallBackCount_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getAllCallBackCount_AdminSide(inValue);
            // Returned unchanged; an error from the service reaches the caller only as an
            // exception from the channel.
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the sorted company-licence id-map query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getIdMapCompanyLicensesSorting_DealerSideResponse GalnoRex.LicenceService.LicenseServicePortType.getIdMapCompanyLicensesSorting_DealerSide(GalnoRex.LicenceService.getIdMapCompanyLicensesSorting_DealerSideRequest request) {
            return base.Channel.getIdMapCompanyLicensesSorting_DealerSide(request);
        }
        
        /// <summary>
        /// Dealer-side counterpart of the admin id-map calls, with the same filed, reverse and
        /// wantedCompanyId order, returning an IntArrayAnswer of licence ids.
        /// </summary>
        public GalnoRex.LicenceService.IntArrayAnswer getIdMapCompanyLicensesSorting_DealerSide(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
            GalnoRex.LicenceService.getIdMapCompanyLicensesSorting_DealerSideRequest inValue = new GalnoRex.LicenceService.getIdMapCompanyLicensesSorting_DealerSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getIdMapCompanyLicensesSorting_DealerSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getIdMapCompanyLicensesSorting_DealerSide(inValue);
            return retVal.@return;
        }
        
        /// <summary>
        /// Forwards the Active Directory user list request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GalnoRex.LicenceService.getAllDealerActiveDirectoryUsers_AdminSideResponse GalnoRex.LicenceService.LicenseServicePortType.getAllDealerActiveDirectoryUsers_AdminSide(GalnoRex.LicenceService.getAllDealerActiveDirectoryUsers_AdminSideRequest request) {
            return base.Channel.getAllDealerActiveDirectoryUsers_AdminSide(request);
        }
        
        /// <summary>
        /// Takes credentials only and returns an ActiveDirectoryUserArrayReturnAnswer holding
        /// whatever the service sends, with no paging.
        /// </summary>
        public GalnoRex.LicenceService.ActiveDirectoryUserArrayReturnAnswer getAllDealerActiveDirectoryUsers_AdminSide(string login, string pass) {
            GalnoRex.LicenceService.getAllDealerActiveDirectoryUsers_AdminSideRequest inValue = new GalnoRex.LicenceService.getAllDealerActiveDirectoryUsers_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            GalnoRex.LicenceService.getAllDealerActiveDirectoryUsers_AdminSideResponse retVal = ((GalnoRex.LicenceService.LicenseServicePortType)(this)).getAllDealerActiveDirectoryUsers_AdminSide(inValue);
            return retVal.@return;
        }
    }
}

#pragma warning restore 1591
