namespace GalnoRex.LicenceService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getProduct_ClientSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getProduct_ClientSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int productId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getProduct_ClientSideRequest() {
        }
        
        public getProduct_ClientSideRequest(int productId, string login, string pass) {
            this.productId = productId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getProduct_ClientSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getProduct_ClientSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ProductReturnAnswer @return;
        
        public getProduct_ClientSideResponse() {
        }
        
        public getProduct_ClientSideResponse(ProductReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setCompanyCountry_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class setCompanyCountry_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public int wantedCountryId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public setCompanyCountry_AdminSideRequest() {
        }
        
        public setCompanyCountry_AdminSideRequest(int wantedCompanyId, int wantedCountryId, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.wantedCountryId = wantedCountryId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setCompanyCountry_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class setCompanyCountry_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanReturnAnswer @return;
        
        public setCompanyCountry_AdminSideResponse() {
        }
        
        public setCompanyCountry_AdminSideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="login_ClientSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class login_ClientSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public login_ClientSideRequest() {
        }
        
        public login_ClientSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="login_ClientSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class login_ClientSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public login_ClientSideResponse() {
        }
        
        public login_ClientSideResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getInstallCount", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getInstallCountRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public long start;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public long stop;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string product;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string configuration;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string distributive;
        
        public getInstallCountRequest() {
        }
        
        public getInstallCountRequest(string pass, long start, long stop, string product, string configuration, string distributive) {
            this.pass = pass;
            this.start = start;
            this.stop = stop;
            this.product = product;
            this.configuration = configuration;
            this.distributive = distributive;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getInstallCountResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getInstallCountResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int @return;
        
        public getInstallCountResponse() {
        }
        
        public getInstallCountResponse(int @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="rebindCompanyClientsToDealerCompany_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class rebindCompanyClientsToDealerCompany_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedClientCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public int targetDealerCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public rebindCompanyClientsToDealerCompany_AdminSideRequest() {
        }
        
        public rebindCompanyClientsToDealerCompany_AdminSideRequest(int wantedClientCompanyId, int targetDealerCompanyId, string login, string pass) {
            this.wantedClientCompanyId = wantedClientCompanyId;
            this.targetDealerCompanyId = targetDealerCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="rebindCompanyClientsToDealerCompany_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class rebindCompanyClientsToDealerCompany_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanReturnAnswer @return;
        
        public rebindCompanyClientsToDealerCompany_AdminSideResponse() {
        }
        
        public rebindCompanyClientsToDealerCompany_AdminSideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerInstallationById", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getDealerInstallationByIdRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getDealerInstallationByIdRequest() {
        }
        
        public getDealerInstallationByIdRequest(int wantedId, string login, string pass) {
            this.wantedId = wantedId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerInstallationByIdResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getDealerInstallationByIdResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DealerInstallationReturnAnswer @return;
        
        public getDealerInstallationByIdResponse() {
        }
        
        public getDealerInstallationByIdResponse(DealerInstallationReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLicenceRequestsCount_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getLicenceRequestsCount_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getLicenceRequestsCount_AdminSideRequest() {
        }
        
        public getLicenceRequestsCount_AdminSideRequest(string filter, string login, string pass) {
            this.filter = filter;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLicenceRequestsCount_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getLicenceRequestsCount_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IntReturnAnswer @return;
        
        public getLicenceRequestsCount_AdminSideResponse() {
        }
        
        public getLicenceRequestsCount_AdminSideResponse(IntReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="giveExistingLicenseToMyClient_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class giveExistingLicenseToMyClient_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int LicenseId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public int clientId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public giveExistingLicenseToMyClient_DealerSideRequest() {
        }
        
        public giveExistingLicenseToMyClient_DealerSideRequest(int LicenseId, int clientId, string login, string pass) {
            this.LicenseId = LicenseId;
            this.clientId = clientId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="giveExistingLicenseToMyClient_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class giveExistingLicenseToMyClient_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LicenseReturnAnswer @return;
        
        public giveExistingLicenseToMyClient_DealerSideResponse() {
        }
        
        public giveExistingLicenseToMyClient_DealerSideResponse(LicenseReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllDealerCompanies_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getAllDealerCompanies_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getAllDealerCompanies_AdminSideRequest() {
        }
        
        public getAllDealerCompanies_AdminSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllDealerCompanies_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getAllDealerCompanies_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CompanyArrayReturnAnswer @return;
        
        public getAllDealerCompanies_AdminSideResponse() {
        }
        
        public getAllDealerCompanies_AdminSideResponse(CompanyArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateDealer_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateDealer_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Dealer dealer;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public updateDealer_AdminSideRequest() {
        }
        
        public updateDealer_AdminSideRequest(Dealer dealer, string login, string pass) {
            this.dealer = dealer;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateDealer_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateDealer_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DealerReturnAnswer @return;
        
        public updateDealer_AdminSideResponse() {
        }
        
        public updateDealer_AdminSideResponse(DealerReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteProduct_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class deleteProduct_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int product_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public deleteProduct_DealerSideRequest() {
        }
        
        public deleteProduct_DealerSideRequest(int product_id, string login, string pass) {
            this.product_id = product_id;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteProduct_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class deleteProduct_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ProductReturnAnswer @return;
        
        public deleteProduct_DealerSideResponse() {
        }
        
        public deleteProduct_DealerSideResponse(ProductReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="hadInstalledLicenceToThisPC_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class hadInstalledLicenceToThisPC_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pcinfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public hadInstalledLicenceToThisPC_DealerSideRequest() {
        }
        
        public hadInstalledLicenceToThisPC_DealerSideRequest(string pcinfo, string login, string pass) {
            this.pcinfo = pcinfo;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="hadInstalledLicenceToThisPC_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class hadInstalledLicenceToThisPC_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanReturnAnswer @return;
        
        public hadInstalledLicenceToThisPC_DealerSideResponse() {
        }
        
        public hadInstalledLicenceToThisPC_DealerSideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateClient_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateClient_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Client client;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public updateClient_AdminSideRequest() {
        }
        
        public updateClient_AdminSideRequest(Client client, string login, string pass) {
            this.client = client;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateClient_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateClient_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientReturnAnswer @return;
        
        public updateClient_AdminSideResponse() {
        }
        
        public updateClient_AdminSideResponse(ClientReturnAnswer @return) {
            this.@return = @return;
        }
    }
}
