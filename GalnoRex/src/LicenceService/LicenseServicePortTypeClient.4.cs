/*
 * Gives callers a typed, blocking client for the licence web service, with each remote operation
 * exposed as a pair of members on this partial client class. A public method takes plain
 * arguments, copies them into a new request message object and calls the matching explicit
 * interface member by casting the client to LicenseServicePortType. That member passes the message
 * to the WCF channel held by ClientBase, which sends it and waits for the response message. The
 * public method then returns only the response's @return value. None of these members reads or
 * writes a field of the class, so the pairs share nothing but the ClientBase channel and can be
 * called in any order.
 */
namespace GalnoRex.LicenceService
{
    public partial class LicenseServicePortTypeClient : System.ServiceModel.ClientBase<LicenseServicePortType>, LicenseServicePortType
    {
        /// <summary>
        /// Marks the message-level member as advanced, so editors that honour EditorBrowsableState
        /// can hide it from completion lists and point callers to the plain-argument overload. The
        /// attribute has no effect at run time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDealerCompanies_StatisticsSiteResponse LicenseServicePortType.getDealerCompanies_StatisticsSite(getDealerCompanies_StatisticsSiteRequest request)
        {
            // Channel is the typed proxy that ClientBase creates for LicenseServicePortType.
            // Calling it serializes the request, sends it and blocks until the reply arrives or
            // the binding's timeout expires. Transport failures and service faults surface here as
            // exceptions such as CommunicationException, TimeoutException or FaultException.
            // Nothing in this class catches them, so they pass through the public wrapper to its
            // caller unchanged.
            return base.Channel.getDealerCompanies_StatisticsSite(request);
        }
        
        /// <summary>
        /// This is the entry point callers see on the class type; the message-level overload above
        /// can only be reached through the interface. The pass string is the only input and is
        /// forwarded exactly as given, including null.
        /// </summary>
        public CompanyArrayReturnAnswer getDealerCompanies_StatisticsSite(string pass)
        {
            // A new request object is built on every call, so no value from an earlier call can
            // carry over into this one.
            getDealerCompanies_StatisticsSiteRequest inValue = new getDealerCompanies_StatisticsSiteRequest();
            inValue.pass = pass;
            // The cast is needed because the message-level overload is an explicit interface
            // implementation. Without it, overload resolution on the class would find only the
            // string overload, and passing a request object would not compile.
            getDealerCompanies_StatisticsSiteResponse retVal = ((LicenseServicePortType)(this)).getDealerCompanies_StatisticsSite(inValue);
            // The @ prefix lets the response member be named return, which is a C# keyword. The
            // wrapper returns just this value, and the response object it came in is dropped.
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicenseById_DealerSideResponse LicenseServicePortType.getLicenseById_DealerSide(getLicenseById_DealerSideRequest request)
        {
            // Like every message-level member in this class, this is a single forward to the
            // channel with no logic of its own. Any change to how requests are sent belongs in the
            // channel or binding configuration, not here.
            return base.Channel.getLicenseById_DealerSide(request);
        }
        
        /// <summary>
        /// The int id is forwarded with the login and pass strings. The wrapper applies no range
        /// check, so zero or a negative id is sent exactly as given.
        /// </summary>
        public LicenseReturnAnswer getLicenseById_DealerSide(int wantedLicenseId, string login, string pass)
        {
            getLicenseById_DealerSideRequest inValue = new getLicenseById_DealerSideRequest();
            inValue.wantedLicenseId = wantedLicenseId;
            inValue.login = login;
            inValue.pass = pass;
            getLicenseById_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getLicenseById_DealerSide(inValue);
            // The result is a LicenseReturnAnswer rather than a bare license object.
            // generateLicenseFile_ClientSide returns the same type, so code that handles both
            // results can share one path.
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        resendWelcomeMailToClient_DealerSideResponse LicenseServicePortType.resendWelcomeMailToClient_DealerSide(resendWelcomeMailToClient_DealerSideRequest request)
        {
            return base.Channel.resendWelcomeMailToClient_DealerSide(request);
        }
        
        /// <summary>
        /// Returns a BooleanReturnAnswer, the wrapper type also used by the deletable check,
        /// delete, accept, unite, unbind and the two set operations further down. addChangeLog,
        /// setDealerAppLink_JenkinsSide, login_AdminSide and checkLogin_AdminSide return a bare
        /// bool instead.
        /// </summary>
        public BooleanReturnAnswer resendWelcomeMailToClient_DealerSide(int clientId, string login, string pass)
        {
            resendWelcomeMailToClient_DealerSideRequest inValue = new resendWelcomeMailToClient_DealerSideRequest();
            inValue.clientId = clientId;
            inValue.login = login;
            inValue.pass = pass;
            resendWelcomeMailToClient_DealerSideResponse retVal = ((LicenseServicePortType)(this)).resendWelcomeMailToClient_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMyCompanyLanguagesAsString_DealerSideResponse LicenseServicePortType.getMyCompanyLanguagesAsString_DealerSide(getMyCompanyLanguagesAsString_DealerSideRequest request)
        {
            return base.Channel.getMyCompanyLanguagesAsString_DealerSide(request);
        }
        
        /// <summary>
        /// Unlike most wrappers here, this one returns a plain string. delimiter is copied into the
        /// request unchanged, and the wrapper does no splitting or parsing of the result; any
        /// separation of that string is left to the caller.
        /// </summary>
        public string getMyCompanyLanguagesAsString_DealerSide(string login, string pass, string delimiter)
        {
            getMyCompanyLanguagesAsString_DealerSideRequest inValue = new getMyCompanyLanguagesAsString_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.delimiter = delimiter;
            getMyCompanyLanguagesAsString_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMyCompanyLanguagesAsString_DealerSide(inValue);
            // A null @return is handed back to the caller as null; the wrapper does not replace it
            // with an empty string.
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientById_AdminSideResponse LicenseServicePortType.getClientById_AdminSide(getClientById_AdminSideRequest request)
        {
            return base.Channel.getClientById_AdminSide(request);
        }
        
        /// <summary>
        /// The id comes first, then login and pass. Each value is assigned to a request field by
        /// name, so the order of the assignment statements below has no effect on the message that
        /// is sent.
        /// </summary>
        public ClientReturnAnswer getClientById_AdminSide(int wantedClientId, string login, string pass)
        {
            getClientById_AdminSideRequest inValue = new getClientById_AdminSideRequest();
            inValue.wantedClientId = wantedClientId;
            inValue.login = login;
            inValue.pass = pass;
            getClientById_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getClientById_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicenceRequests_AdminSideResponse LicenseServicePortType.getLicenceRequests_AdminSide(getLicenceRequests_AdminSideRequest request)
        {
            return base.Channel.getLicenceRequests_AdminSide(request);
        }
        
        /// <summary>
        /// Forwards eight values in one request: the sort and filter strings, the start, end and
        /// lastID ints, the reverse flag, then login and pass. The wrapper does not check that
        /// start is below end or that lastID matches anything. For example, start 40 with end 20 is
        /// sent exactly as given.
        /// </summary>
        public LicenceRequestArrayReturnAnswer getLicenceRequests_AdminSide(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass)
        {
            getLicenceRequests_AdminSideRequest inValue = new getLicenceRequests_AdminSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            // This wrapper has the same signature and the same LicenceRequestArrayReturnAnswer
            // result type as getLicenceRequestsAndCount_AdminSide. The two differ only in which
            // channel operation they invoke, so replacing one call with the other still compiles
            // and gives no warning.
            getLicenceRequests_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getLicenceRequests_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        generateLicenseFile_ClientSideResponse LicenseServicePortType.generateLicenseFile_ClientSide(generateLicenseFile_ClientSideRequest request)
        {
            return base.Channel.generateLicenseFile_ClientSide(request);
        }
        
        /// <summary>
        /// The License argument is stored in the request as the same object reference. Its state is
        /// read when the channel serializes the request, not at the moment of assignment.
        /// </summary>
        public LicenseReturnAnswer generateLicenseFile_ClientSide(string login, string pass, License license)
        {
            generateLicenseFile_ClientSideRequest inValue = new generateLicenseFile_ClientSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.license = license;
            // The license sent and the license inside the returned answer are separate objects
            // once the reply is deserialized. Changes the service reports appear only in the
            // result, never in the argument.
            generateLicenseFile_ClientSideResponse retVal = ((LicenseServicePortType)(this)).generateLicenseFile_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addChangeLogResponse LicenseServicePortType.addChangeLog(addChangeLogRequest request)
        {
            return base.Channel.addChangeLog(request);
        }
        
        /// <summary>
        /// This is the only operation in this class whose string argument is named password rather
        /// than pass. Its response carries a bare bool, so a false reply comes back as false, while
        /// a failed call throws instead.
        /// </summary>
        public bool addChangeLog(ChangeLogEntry logEntry, string password)
        {
            addChangeLogRequest inValue = new addChangeLogRequest();
            inValue.logEntry = logEntry;
            inValue.password = password;
            addChangeLogResponse retVal = ((LicenseServicePortType)(this)).addChangeLog(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompanyDealers_AdminSideResponse LicenseServicePortType.getCompanyDealers_AdminSide(getCompanyDealers_AdminSideRequest request)
        {
            return base.Channel.getCompanyDealers_AdminSide(request);
        }
        
        /// <summary>
        /// Takes a company id plus login and pass, and returns a DealerPersonArrayReturnAnswer. No
        /// filtering or paging arguments exist, so any narrowing of the list has to happen in the
        /// caller after the answer arrives.
        /// </summary>
        public DealerPersonArrayReturnAnswer getCompanyDealers_AdminSide(int wantedCompanyId, string login, string pass)
        {
            getCompanyDealers_AdminSideRequest inValue = new getCompanyDealers_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getCompanyDealers_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getCompanyDealers_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addCompany_AdminSideResponse LicenseServicePortType.addCompany_AdminSide(addCompany_AdminSideRequest request)
        {
            return base.Channel.addCompany_AdminSide(request);
        }
        
        /// <summary>
        /// The company object is sent by reference and never updated by the wrapper. Anything the
        /// service assigns on its side, for example a new id, is available only inside the returned
        /// CompanyReturnAnswer.
        /// </summary>
        public CompanyReturnAnswer addCompany_AdminSide(Company company, string login, string pass)
        {
            addCompany_AdminSideRequest inValue = new addCompany_AdminSideRequest();
            inValue.company = company;
            inValue.login = login;
            inValue.pass = pass;
            addCompany_AdminSideResponse retVal = ((LicenseServicePortType)(this)).addCompany_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isClientCompanyDeletable_DealerSideResponse LicenseServicePortType.isClientCompanyDeletable_DealerSide(isClientCompanyDeletable_DealerSideRequest request)
        {
            return base.Channel.isClientCompanyDeletable_DealerSide(request);
        }
        
        /// <summary>
        /// Takes the same three arguments in the same order as deleteClientCompany_DealerSide. The
        /// wrapper does not link the two calls, so checking before deleting is the caller's choice
        /// and is not enforced here.
        /// </summary>
        public BooleanReturnAnswer isClientCompanyDeletable_DealerSide(int company_id, string login, string pass)
        {
            isClientCompanyDeletable_DealerSideRequest inValue = new isClientCompanyDeletable_DealerSideRequest();
            inValue.company_id = company_id;
            inValue.login = login;
            inValue.pass = pass;
            isClientCompanyDeletable_DealerSideResponse retVal = ((LicenseServicePortType)(this)).isClientCompanyDeletable_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapCompanies_DealerSideResponse LicenseServicePortType.getIdMapCompanies_DealerSide(getIdMapCompanies_DealerSideRequest request)
        {
            return base.Channel.getIdMapCompanies_DealerSide(request);
        }
        
        /// <summary>
        /// Returns an IntArrayAnswer, the result type shared by every getIdMap member in this
        /// class. Only login and pass are sent, so the request has no filter or sort input.
        /// </summary>
        public IntArrayAnswer getIdMapCompanies_DealerSide(string login, string pass)
        {
            getIdMapCompanies_DealerSideRequest inValue = new getIdMapCompanies_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getIdMapCompanies_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapCompanies_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setDealerAppLink_JenkinsSideResponse LicenseServicePortType.setDealerAppLink_JenkinsSide(setDealerAppLink_JenkinsSideRequest request)
        {
            return base.Channel.setDealerAppLink_JenkinsSide(request);
        }
        
        /// <summary>
        /// val is forwarded as is, including null, alongside login and pass. The bare bool result
        /// means a false reply and a failed call look different to the caller: the first returns
        /// false and the second throws.
        /// </summary>
        public bool setDealerAppLink_JenkinsSide(string val, string login, string pass)
        {
            setDealerAppLink_JenkinsSideRequest inValue = new setDealerAppLink_JenkinsSideRequest();
            inValue.val = val;
            inValue.login = login;
            inValue.pass = pass;
            setDealerAppLink_JenkinsSideResponse retVal = ((LicenseServicePortType)(this)).setDealerAppLink_JenkinsSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInstallCountForMyCompanyResponse LicenseServicePortType.getInstallCountForMyCompany(getInstallCountForMyCompanyRequest request)
        {
            return base.Channel.getInstallCountForMyCompany(request);
        }
        
        /// <summary>
        /// Sends only login and pass and returns an IntReturnAnswer.
        /// getMyCompany_LicenseCount_Count_DealerSide further down uses the same result type.
        /// </summary>
        public IntReturnAnswer getInstallCountForMyCompany(string login, string pass)
        {
            getInstallCountForMyCompanyRequest inValue = new getInstallCountForMyCompanyRequest();
            inValue.login = login;
            inValue.pass = pass;
            getInstallCountForMyCompanyResponse retVal = ((LicenseServicePortType)(this)).getInstallCountForMyCompany(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompany_DealerSideResponse LicenseServicePortType.getCompany_DealerSide(getCompany_DealerSideRequest request)
        {
            return base.Channel.getCompany_DealerSide(request);
        }
        
        /// <summary>
        /// The argument shape matches getClientById_AdminSide and getCompanyDealers_AdminSide: an
        /// int id followed by login and pass. Because of that, a call written for one of them will
        /// compile against another, even though each invokes a different channel operation.
        /// </summary>
        public CompanyReturnAnswer getCompany_DealerSide(int wantedCompanyId, string login, string pass)
        {
            getCompany_DealerSideRequest inValue = new getCompany_DealerSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getCompany_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        login_AdminSideResponse LicenseServicePortType.login_AdminSide(login_AdminSideRequest request)
        {
            return base.Channel.login_AdminSide(request);
        }
        
        /// <summary>
        /// Has the same parameters and bare bool result as checkLogin_AdminSide; only the channel
        /// operation differs. Neither method stores anything on the client, so a true result does
        /// not change how later calls are sent, and every later call still carries its own login
        /// and pass.
        /// </summary>
        public bool login_AdminSide(string login, string pass)
        {
            login_AdminSideRequest inValue = new login_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            login_AdminSideResponse retVal = ((LicenseServicePortType)(this)).login_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompanyLicencesByApplicationProducts_ClientSideResponse LicenseServicePortType.getCompanyLicencesByApplicationProducts_ClientSide(getCompanyLicencesByApplicationProducts_ClientSideRequest request)
        {
            return base.Channel.getCompanyLicencesByApplicationProducts_ClientSide(request);
        }
        
        /// <summary>
        /// Compared with getCompanyLicencesByApplicationProducts further down, this one has no
        /// company id. The other method inserts clientCompanyid between pass and appName, so a
        /// positional call ported from one to the other must have its arguments shifted.
        /// </summary>
        public LicenseArrayReturnAnswer getCompanyLicencesByApplicationProducts_ClientSide(string login, string pass, string appName, string appVer)
        {
            getCompanyLicencesByApplicationProducts_ClientSideRequest inValue = new getCompanyLicencesByApplicationProducts_ClientSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.appName = appName;
            inValue.appVer = appVer;
            getCompanyLicencesByApplicationProducts_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getCompanyLicencesByApplicationProducts_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapMyLicensesSorting_ClientSideResponse LicenseServicePortType.getIdMapMyLicensesSorting_ClientSide(getIdMapMyLicensesSorting_ClientSideRequest request)
        {
            return base.Channel.getIdMapMyLicensesSorting_ClientSide(request);
        }
        
        /// <summary>
        /// filed and reverse come first and PCInfo comes last, after login and pass.
        /// getIdMapAcceptedLicensesSorting_AdminSide takes the same first four parameters without
        /// PCInfo.
        /// </summary>
        public IntArrayAnswer getIdMapMyLicensesSorting_ClientSide(string filed, bool reverse, string login, string pass, string PCInfo)
        {
            getIdMapMyLicensesSorting_ClientSideRequest inValue = new getIdMapMyLicensesSorting_ClientSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            inValue.PCInfo = PCInfo;
            getIdMapMyLicensesSorting_ClientSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapMyLicensesSorting_ClientSide(inValue);
            // The reverse flag is only copied into the request. The wrapper does not reorder the
            // returned ids itself, so the order of the array is whatever the reply contains.
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteClientCompany_DealerSideResponse LicenseServicePortType.deleteClientCompany_DealerSide(deleteClientCompany_DealerSideRequest request)
        {
            return base.Channel.deleteClientCompany_DealerSide(request);
        }
        
        /// <summary>
        /// Returns a BooleanReturnAnswer just like the deletable check above. The wrapper does not
        /// call that check first; this request is sent directly with the given company_id.
        /// </summary>
        public BooleanReturnAnswer deleteClientCompany_DealerSide(int company_id, string login, string pass)
        {
            deleteClientCompany_DealerSideRequest inValue = new deleteClientCompany_DealerSideRequest();
            inValue.company_id = company_id;
            inValue.login = login;
            inValue.pass = pass;
            deleteClientCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).deleteClientCompany_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAcceptedLicenses_AdminSideResponse LicenseServicePortType.getAcceptedLicenses_AdminSide(getAcceptedLicenses_AdminSideRequest request)
        {
            return base.Channel.getAcceptedLicenses_AdminSide(request);
        }
        
        /// <summary>
        /// Same shape as getRejectedLicenses_AdminSide: only login and pass go out, and a
        /// LicenseArrayReturnAnswer comes back. No paging arguments exist, so the whole answer
        /// arrives in one reply.
        /// </summary>
        public LicenseArrayReturnAnswer getAcceptedLicenses_AdminSide(string login, string pass)
        {
            getAcceptedLicenses_AdminSideRequest inValue = new getAcceptedLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getAcceptedLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getAcceptedLicenses_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLicenceRequestsAndCount_AdminSideResponse LicenseServicePortType.getLicenceRequestsAndCount_AdminSide(getLicenceRequestsAndCount_AdminSideRequest request)
        {
            return base.Channel.getLicenceRequestsAndCount_AdminSide(request);
        }
        
        /// <summary>
        /// The argument list is identical to getLicenceRequests_AdminSide, and the values are
        /// copied field by field in the same order. Any change to one of these two wrappers usually
        /// needs the matching change in the other.
        /// </summary>
        public LicenceRequestArrayReturnAnswer getLicenceRequestsAndCount_AdminSide(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass)
        {
            getLicenceRequestsAndCount_AdminSideRequest inValue = new getLicenceRequestsAndCount_AdminSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            getLicenceRequestsAndCount_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getLicenceRequestsAndCount_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapAcceptedLicensesSorting_AdminSideResponse LicenseServicePortType.getIdMapAcceptedLicensesSorting_AdminSide(getIdMapAcceptedLicensesSorting_AdminSideRequest request)
        {
            return base.Channel.getIdMapAcceptedLicensesSorting_AdminSide(request);
        }
        
        /// <summary>
        /// Same filed and reverse pair as the client-side sorting call, but without PCInfo. The
        /// result is an IntArrayAnswer.
        /// </summary>
        public IntArrayAnswer getIdMapAcceptedLicensesSorting_AdminSide(string filed, bool reverse, string login, string pass)
        {
            getIdMapAcceptedLicensesSorting_AdminSideRequest inValue = new getIdMapAcceptedLicensesSorting_AdminSideRequest();
            inValue.filed = filed;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapAcceptedLicensesSorting_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapAcceptedLicensesSorting_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapBindLicenses_AdminSideResponse LicenseServicePortType.getIdMapBindLicenses_AdminSide(getIdMapBindLicenses_AdminSideRequest request)
        {
            return base.Channel.getIdMapBindLicenses_AdminSide(request);
        }
        
        /// <summary>
        /// Takes only login and pass, like the other parameterless getIdMap calls, and returns an
        /// IntArrayAnswer.
        /// </summary>
        public IntArrayAnswer getIdMapBindLicenses_AdminSide(string login, string pass)
        {
            getIdMapBindLicenses_AdminSideRequest inValue = new getIdMapBindLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getIdMapBindLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapBindLicenses_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMyCompany_LicenseCount_Count_DealerSideResponse LicenseServicePortType.getMyCompany_LicenseCount_Count_DealerSide(getMyCompany_LicenseCount_Count_DealerSideRequest request)
        {
            return base.Channel.getMyCompany_LicenseCount_Count_DealerSide(request);
        }
        
        /// <summary>
        /// Sends the sort and filter strings but no start, end or lastID, and returns a single
        /// IntReturnAnswer rather than a list. Callers that page through a list with the same sort
        /// and filter can use it for a total.
        /// </summary>
        public IntReturnAnswer getMyCompany_LicenseCount_Count_DealerSide(string sort, string filter, string login, string pass)
        {
            getMyCompany_LicenseCount_Count_DealerSideRequest inValue = new getMyCompany_LicenseCount_Count_DealerSideRequest();
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.login = login;
            inValue.pass = pass;
            getMyCompany_LicenseCount_Count_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMyCompany_LicenseCount_Count_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPersonById_AdminSideResponse LicenseServicePortType.getPersonById_AdminSide(getPersonById_AdminSideRequest request)
        {
            return base.Channel.getPersonById_AdminSide(request);
        }
        
        /// <summary>
        /// The int person id is forwarded with login and pass unchanged. The result is a
        /// PersonReturnAnswer.
        /// </summary>
        public PersonReturnAnswer getPersonById_AdminSide(int wantedPersonId, string login, string pass)
        {
            getPersonById_AdminSideRequest inValue = new getPersonById_AdminSideRequest();
            inValue.wantedPersonId = wantedPersonId;
            inValue.login = login;
            inValue.pass = pass;
            getPersonById_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getPersonById_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRejectedLicenses_AdminSideResponse LicenseServicePortType.getRejectedLicenses_AdminSide(getRejectedLicenses_AdminSideRequest request)
        {
            return base.Channel.getRejectedLicenses_AdminSide(request);
        }
        
        /// <summary>
        /// Mirrors getAcceptedLicenses_AdminSide in arguments and result type; only the channel
        /// operation invoked differs.
        /// </summary>
        public LicenseArrayReturnAnswer getRejectedLicenses_AdminSide(string login, string pass)
        {
            getRejectedLicenses_AdminSideRequest inValue = new getRejectedLicenses_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getRejectedLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getRejectedLicenses_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        acceptMaintenance_AdminSideResponse LicenseServicePortType.acceptMaintenance_AdminSide(acceptMaintenance_AdminSideRequest request)
        {
            return base.Channel.acceptMaintenance_AdminSide(request);
        }
        
        /// <summary>
        /// The accept flag is copied as is. Both true and false go to this same operation, and the
        /// wrapper does not branch on the value.
        /// </summary>
        public BooleanReturnAnswer acceptMaintenance_AdminSide(int maintenanceID, bool accept, string login, string pass)
        {
            acceptMaintenance_AdminSideRequest inValue = new acceptMaintenance_AdminSideRequest();
            inValue.maintenanceID = maintenanceID;
            inValue.accept = accept;
            inValue.login = login;
            inValue.pass = pass;
            acceptMaintenance_AdminSideResponse retVal = ((LicenseServicePortType)(this)).acceptMaintenance_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompanyLicencesByApplicationProductsResponse LicenseServicePortType.getCompanyLicencesByApplicationProducts(getCompanyLicencesByApplicationProductsRequest request)
        {
            return base.Channel.getCompanyLicencesByApplicationProducts(request);
        }
        
        /// <summary>
        /// Five values are forwarded, with clientCompanyid placed between pass and appName. appName
        /// and appVer are strings passed unchanged, so no version parsing or comparison happens in
        /// this client.
        /// </summary>
        public LicenseArrayReturnAnswer getCompanyLicencesByApplicationProducts(string login, string pass, int clientCompanyid, string appName, string appVer)
        {
            getCompanyLicencesByApplicationProductsRequest inValue = new getCompanyLicencesByApplicationProductsRequest();
            inValue.login = login;
            inValue.pass = pass;
            inValue.clientCompanyid = clientCompanyid;
            inValue.appName = appName;
            inValue.appVer = appVer;
            getCompanyLicencesByApplicationProductsResponse retVal = ((LicenseServicePortType)(this)).getCompanyLicencesByApplicationProducts(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapCompaniesFiltered_AdminSideResponse LicenseServicePortType.getIdMapCompaniesFiltered_AdminSide(getIdMapCompaniesFiltered_AdminSideRequest request)
        {
            return base.Channel.getIdMapCompaniesFiltered_AdminSide(request);
        }
        
        public IntArrayAnswer getIdMapCompaniesFiltered_AdminSide(string wantedWord, string login, string pass)
        {
            getIdMapCompaniesFiltered_AdminSideRequest inValue = new getIdMapCompaniesFiltered_AdminSideRequest();
            inValue.wantedWord = wantedWord;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapCompaniesFiltered_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapCompaniesFiltered_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        monitoringTestUserSessionsResponse LicenseServicePortType.monitoringTestUserSessions(monitoringTestUserSessionsRequest request)
        {
            // Even an operation with no inputs goes through a request message, because the channel
            // contract is defined on request and response objects.
            return base.Channel.monitoringTestUserSessions(request);
        }
        
        /// <summary>
        /// Takes no arguments, but still builds an empty request object before calling the channel.
        /// The int result is returned bare, without an answer wrapper.
        /// </summary>
        public int monitoringTestUserSessions()
        {
            monitoringTestUserSessionsRequest inValue = new monitoringTestUserSessionsRequest();
            monitoringTestUserSessionsResponse retVal = ((LicenseServicePortType)(this)).monitoringTestUserSessions(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addSupportMail_ClientSideResponse LicenseServicePortType.addSupportMail_ClientSide(addSupportMail_ClientSideRequest request)
        {
            return base.Channel.addSupportMail_ClientSide(request);
        }
        
        /// <summary>
        /// The files array is forwarded as the same reference; the wrapper neither copies it nor
        /// checks it for null. Its contents are read only when the channel serializes the request,
        /// and guid and replyToMail are sent as given.
        /// </summary>
        public BooleanReturnAnswer addSupportMail_ClientSide(SupportMail mail, string replyToMail, string guid, FileBase64EncodedNamed[] files)
        {
            addSupportMail_ClientSideRequest inValue = new addSupportMail_ClientSideRequest();
            inValue.mail = mail;
            inValue.replyToMail = replyToMail;
            inValue.guid = guid;
            inValue.files = files;
            addSupportMail_ClientSideResponse retVal = ((LicenseServicePortType)(this)).addSupportMail_ClientSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uniteCompanies_AdminSideResponse LicenseServicePortType.uniteCompanies_AdminSide(uniteCompanies_AdminSideRequest request)
        {
            return base.Channel.uniteCompanies_AdminSide(request);
        }
        
        /// <summary>
        /// from and to are written into separately named fields in that order, so swapping the
        /// arguments swaps which id lands in which field. The wrapper does not reject equal values.
        /// </summary>
        public BooleanReturnAnswer uniteCompanies_AdminSide(int from, int to, string login, string pass)
        {
            uniteCompanies_AdminSideRequest inValue = new uniteCompanies_AdminSideRequest();
            inValue.from = from;
            inValue.to = to;
            inValue.login = login;
            inValue.pass = pass;
            uniteCompanies_AdminSideResponse retVal = ((LicenseServicePortType)(this)).uniteCompanies_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMaintenancesByCompany_DealerSideResponse LicenseServicePortType.getMaintenancesByCompany_DealerSide(getMaintenancesByCompany_DealerSideRequest request)
        {
            return base.Channel.getMaintenancesByCompany_DealerSide(request);
        }
        
        /// <summary>
        /// This is the longest argument list in the class: company_id, then the same paging set as
        /// getLicenceRequests_AdminSide, then login and pass, nine values in all. Each is copied
        /// one for one with no validation.
        /// </summary>
        public MaintenanceRequestArrayReturnAnswer getMaintenancesByCompany_DealerSide(int company_id, string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass)
        {
            getMaintenancesByCompany_DealerSideRequest inValue = new getMaintenancesByCompany_DealerSideRequest();
            inValue.company_id = company_id;
            inValue.sort = sort;
            inValue.filter = filter;
            inValue.start = start;
            inValue.end = end;
            inValue.lastID = lastID;
            inValue.reverse = reverse;
            inValue.login = login;
            inValue.pass = pass;
            getMaintenancesByCompany_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMaintenancesByCompany_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMyContainers_DealerSideResponse LicenseServicePortType.getMyContainers_DealerSide(getMyContainers_DealerSideRequest request)
        {
            return base.Channel.getMyContainers_DealerSide(request);
        }
        
        /// <summary>
        /// Sends only login and pass, and returns a ContainerArrayReturnAnswer.
        /// </summary>
        public ContainerArrayReturnAnswer getMyContainers_DealerSide(string login, string pass)
        {
            getMyContainers_DealerSideRequest inValue = new getMyContainers_DealerSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getMyContainers_DealerSideResponse retVal = ((LicenseServicePortType)(this)).getMyContainers_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        unBindMaintenance_DealerSideResponse LicenseServicePortType.unBindMaintenance_DealerSide(unBindMaintenance_DealerSideRequest request)
        {
            return base.Channel.unBindMaintenance_DealerSide(request);
        }
        
        /// <summary>
        /// The single int id is forwarded unchanged with login and pass, and the result is a
        /// BooleanReturnAnswer.
        /// </summary>
        public BooleanReturnAnswer unBindMaintenance_DealerSide(int id, string login, string pass)
        {
            unBindMaintenance_DealerSideRequest inValue = new unBindMaintenance_DealerSideRequest();
            inValue.id = id;
            inValue.login = login;
            inValue.pass = pass;
            unBindMaintenance_DealerSideResponse retVal = ((LicenseServicePortType)(this)).unBindMaintenance_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setMyCompanyLanguages_DealerSideResponse LicenseServicePortType.setMyCompanyLanguages_DealerSide(setMyCompanyLanguages_DealerSideRequest request)
        {
            return base.Channel.setMyCompanyLanguages_DealerSide(request);
        }
        
        /// <summary>
        /// languages is one string sent unchanged. Unlike the getter above, this method takes no
        /// delimiter, so the caller must build the string in whatever form the service expects.
        /// </summary>
        public BooleanReturnAnswer setMyCompanyLanguages_DealerSide(string languages, string login, string pass)
        {
            setMyCompanyLanguages_DealerSideRequest inValue = new setMyCompanyLanguages_DealerSideRequest();
            inValue.languages = languages;
            inValue.login = login;
            inValue.pass = pass;
            setMyCompanyLanguages_DealerSideResponse retVal = ((LicenseServicePortType)(this)).setMyCompanyLanguages_DealerSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllAdminLogins_AdminSideResponse LicenseServicePortType.getAllAdminLogins_AdminSide(getAllAdminLogins_AdminSideRequest request)
        {
            return base.Channel.getAllAdminLogins_AdminSide(request);
        }
        
        /// <summary>
        /// This is the only operation in this class that returns a StringsArrayAnswer.
        /// </summary>
        public StringsArrayAnswer getAllAdminLogins_AdminSide(string login, string pass)
        {
            getAllAdminLogins_AdminSideRequest inValue = new getAllAdminLogins_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            getAllAdminLogins_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getAllAdminLogins_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        checkLogin_AdminSideResponse LicenseServicePortType.checkLogin_AdminSide(checkLogin_AdminSideRequest request)
        {
            return base.Channel.checkLogin_AdminSide(request);
        }
        
        /// <summary>
        /// Identical in shape to login_AdminSide. The result is a bare bool, and a communication
        /// failure throws rather than returning false.
        /// </summary>
        public bool checkLogin_AdminSide(string login, string pass)
        {
            checkLogin_AdminSideRequest inValue = new checkLogin_AdminSideRequest();
            inValue.login = login;
            inValue.pass = pass;
            checkLogin_AdminSideResponse retVal = ((LicenseServicePortType)(this)).checkLogin_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdMapClientsCompanyLicenses_AdminSideResponse LicenseServicePortType.getIdMapClientsCompanyLicenses_AdminSide(getIdMapClientsCompanyLicenses_AdminSideRequest request)
        {
            return base.Channel.getIdMapClientsCompanyLicenses_AdminSide(request);
        }
        
        /// <summary>
        /// Takes a company id plus login and pass, and returns an IntArrayAnswer like the other
        /// getIdMap calls.
        /// </summary>
        public IntArrayAnswer getIdMapClientsCompanyLicenses_AdminSide(int wantedCompanyId, string login, string pass)
        {
            getIdMapClientsCompanyLicenses_AdminSideRequest inValue = new getIdMapClientsCompanyLicenses_AdminSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.login = login;
            inValue.pass = pass;
            getIdMapClientsCompanyLicenses_AdminSideResponse retVal = ((LicenseServicePortType)(this)).getIdMapClientsCompanyLicenses_AdminSide(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setCompanyCountry_DealerSideResponse LicenseServicePortType.setCompanyCountry_DealerSide(setCompanyCountry_DealerSideRequest request)
        {
            return base.Channel.setCompanyCountry_DealerSide(request);
        }
        
        /// <summary>
        /// The company id and the country id are both ints, so passing them in swapped order still
        /// compiles. The wrapper copies each one into its named field without checking either
        /// value.
        /// </summary>
        public BooleanReturnAnswer setCompanyCountry_DealerSide(int wantedCompanyId, int wantedCountryId, string login, string pass)
        {
            setCompanyCountry_DealerSideRequest inValue = new setCompanyCountry_DealerSideRequest();
            inValue.wantedCompanyId = wantedCompanyId;
            inValue.wantedCountryId = wantedCountryId;
            inValue.login = login;
            inValue.pass = pass;
            setCompanyCountry_DealerSideResponse retVal = ((LicenseServicePortType)(this)).setCompanyCountry_DealerSide(inValue);
            return retVal.@return;
        }
    }
}
