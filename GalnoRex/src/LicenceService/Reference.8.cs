namespace GalnoRex.LicenceService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="haveClientCompanyUnpaidProducts_Dealer_SideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class haveClientCompanyUnpaidProducts_Dealer_SideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public BooleanReturnAnswer @return;
        
        public haveClientCompanyUnpaidProducts_Dealer_SideResponse() {
        }
        
        public haveClientCompanyUnpaidProducts_Dealer_SideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="setCompanyLimit_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class setCompanyLimit_AdminSideRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public int newLimit;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public string pass;
        
        public setCompanyLimit_AdminSideRequest() {
        }
        
        public setCompanyLimit_AdminSideRequest(int wantedCompanyId, int newLimit, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.newLimit = newLimit;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="setCompanyLimit_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class setCompanyLimit_AdminSideResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public setCompanyLimit_AdminSideResponse() {
        }
        
        public setCompanyLimit_AdminSideResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getAllCallBackCount_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getAllCallBackCount_AdminSideRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string pass;
        
        public getAllCallBackCount_AdminSideRequest() {
        }
        
        public getAllCallBackCount_AdminSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getAllCallBackCount_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getAllCallBackCount_AdminSideResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int @return;
        
        public getAllCallBackCount_AdminSideResponse() {
        }
        
        public getAllCallBackCount_AdminSideResponse(int @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getIdMapCompanyLicensesSorting_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getIdMapCompanyLicensesSorting_DealerSideRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string filed;
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public bool reverse;
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int wantedCompanyId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        public string pass;
        
        public getIdMapCompanyLicensesSorting_DealerSideRequest() {
        }
        
        public getIdMapCompanyLicensesSorting_DealerSideRequest(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
            this.filed = filed;
            this.reverse = reverse;
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getIdMapCompanyLicensesSorting_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getIdMapCompanyLicensesSorting_DealerSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public IntArrayAnswer @return;
        
        public getIdMapCompanyLicensesSorting_DealerSideResponse() {
        }
        
        public getIdMapCompanyLicensesSorting_DealerSideResponse(IntArrayAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getAllDealerActiveDirectoryUsers_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getAllDealerActiveDirectoryUsers_AdminSideRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string pass;
        
        public getAllDealerActiveDirectoryUsers_AdminSideRequest() {
        }
        
        public getAllDealerActiveDirectoryUsers_AdminSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getAllDealerActiveDirectoryUsers_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getAllDealerActiveDirectoryUsers_AdminSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public ActiveDirectoryUserArrayReturnAnswer @return;
        
        public getAllDealerActiveDirectoryUsers_AdminSideResponse() {
        }
        
        public getAllDealerActiveDirectoryUsers_AdminSideResponse(ActiveDirectoryUserArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getDealerCompanies_StatisticsSite", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getDealerCompanies_StatisticsSiteRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string pass;
        
        public getDealerCompanies_StatisticsSiteRequest() {
        }
        
        public getDealerCompanies_StatisticsSiteRequest(string pass) {
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getDealerCompanies_StatisticsSiteResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getDealerCompanies_StatisticsSiteResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public CompanyArrayReturnAnswer @return;
        
        public getDealerCompanies_StatisticsSiteResponse() {
        }
        
        public getDealerCompanies_StatisticsSiteResponse(CompanyArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getLicenseById_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getLicenseById_DealerSideRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedLicenseId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public getLicenseById_DealerSideRequest() {
        }
        
        public getLicenseById_DealerSideRequest(int wantedLicenseId, string login, string pass) {
            this.wantedLicenseId = wantedLicenseId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getLicenseById_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getLicenseById_DealerSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public LicenseReturnAnswer @return;
        
        public getLicenseById_DealerSideResponse() {
        }
        
        public getLicenseById_DealerSideResponse(LicenseReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="resendWelcomeMailToClient_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class resendWelcomeMailToClient_DealerSideRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int clientId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public resendWelcomeMailToClient_DealerSideRequest() {
        }
        
        public resendWelcomeMailToClient_DealerSideRequest(int clientId, string login, string pass) {
            this.clientId = clientId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="resendWelcomeMailToClient_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class resendWelcomeMailToClient_DealerSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public BooleanReturnAnswer @return;
        
        public resendWelcomeMailToClient_DealerSideResponse() {
        }
        
        public resendWelcomeMailToClient_DealerSideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getMyCompanyLanguagesAsString_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getMyCompanyLanguagesAsString_DealerSideRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string pass;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string delimiter;
        
        public getMyCompanyLanguagesAsString_DealerSideRequest() {
        }
        
        public getMyCompanyLanguagesAsString_DealerSideRequest(string login, string pass, string delimiter) {
            this.login = login;
            this.pass = pass;
            this.delimiter = delimiter;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getMyCompanyLanguagesAsString_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getMyCompanyLanguagesAsString_DealerSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string @return;
        
        public getMyCompanyLanguagesAsString_DealerSideResponse() {
        }
        
        public getMyCompanyLanguagesAsString_DealerSideResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getClientById_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getClientById_AdminSideRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedClientId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public getClientById_AdminSideRequest() {
        }
        
        public getClientById_AdminSideRequest(int wantedClientId, string login, string pass) {
            this.wantedClientId = wantedClientId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getClientById_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getClientById_AdminSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public ClientReturnAnswer @return;
        
        public getClientById_AdminSideResponse() {
        }
        
        public getClientById_AdminSideResponse(ClientReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getLicenceRequests_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getLicenceRequests_AdminSideRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string sort;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string filter;
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int start;
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public int end;
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        public int lastID;
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=5)]
        public bool reverse;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=6)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=7)]
        public string pass;
        
        public getLicenceRequests_AdminSideRequest() {
        }
        
        public getLicenceRequests_AdminSideRequest(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass) {
            this.sort = sort;
            this.filter = filter;
            this.start = start;
            this.end = end;
            this.lastID = lastID;
            this.reverse = reverse;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getLicenceRequests_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getLicenceRequests_AdminSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public LicenceRequestArrayReturnAnswer @return;
        
        public getLicenceRequests_AdminSideResponse() {
        }
        
        public getLicenceRequests_AdminSideResponse(LicenceRequestArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="generateLicenseFile_ClientSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class generateLicenseFile_ClientSideRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string pass;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public GalnoRex.LicenceService.License license;
        
        public generateLicenseFile_ClientSideRequest() {
        }
        
        public generateLicenseFile_ClientSideRequest(string login, string pass, GalnoRex.LicenceService.License license) {
            this.login = login;
            this.pass = pass;
            this.license = license;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="generateLicenseFile_ClientSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class generateLicenseFile_ClientSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public LicenseReturnAnswer @return;
        
        public generateLicenseFile_ClientSideResponse() {
        }
        
        public generateLicenseFile_ClientSideResponse(LicenseReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="addChangeLog", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class addChangeLogRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public ChangeLogEntry logEntry;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string password;
        
        public addChangeLogRequest() {
        }
        
        public addChangeLogRequest(ChangeLogEntry logEntry, string password) {
            this.logEntry = logEntry;
            this.password = password;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="addChangeLogResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class addChangeLogResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public addChangeLogResponse() {
        }
        
        public addChangeLogResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="getCompanyDealers_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getCompanyDealers_AdminSideRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public getCompanyDealers_AdminSideRequest() {
        }
        
        public getCompanyDealers_AdminSideRequest(int wantedCompanyId, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }
}
