namespace GalnoRex.LicenceService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapRejectedLicensesSorting_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getIdMapRejectedLicensesSorting_AdminSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string filed;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public bool reverse;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public string pass;
        
        public getIdMapRejectedLicensesSorting_AdminSideRequest() {
        }
        
        public getIdMapRejectedLicensesSorting_AdminSideRequest(string filed, bool reverse, string login, string pass) {
            this.filed = filed;
            this.reverse = reverse;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapRejectedLicensesSorting_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getIdMapRejectedLicensesSorting_AdminSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.IntArrayAnswer @return;
        
        public getIdMapRejectedLicensesSorting_AdminSideResponse() {
        }
        
        public getIdMapRejectedLicensesSorting_AdminSideResponse(GalnoRex.LicenceService.IntArrayAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="generateLicenseFile_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class generateLicenseFile_DealerSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string pass;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int clientId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public GalnoRex.LicenceService.License license;
        
        public generateLicenseFile_DealerSideRequest() {
        }
        
        public generateLicenseFile_DealerSideRequest(string login, string pass, int clientId, GalnoRex.LicenceService.License license) {
            this.login = login;
            this.pass = pass;
            this.clientId = clientId;
            this.license = license;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="generateLicenseFile_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class generateLicenseFile_DealerSideResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.LicenseReturnAnswer @return;
        
        public generateLicenseFile_DealerSideResponse() {
        }
        
        public generateLicenseFile_DealerSideResponse(GalnoRex.LicenceService.LicenseReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getDealerAppVersionRequest {
        
        public getDealerAppVersionRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerAppVersionResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getDealerAppVersionResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string @return;
        
        public getDealerAppVersionResponse() {
        }
        
        public getDealerAppVersionResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="generateKeyUpdateUtility_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class generateKeyUpdateUtility_DealerSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.License license;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public bool useStartTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public bool useEndTime;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        public string pass;
        
        public generateKeyUpdateUtility_DealerSideRequest() {
        }
        
        public generateKeyUpdateUtility_DealerSideRequest(GalnoRex.LicenceService.License license, bool useStartTime, bool useEndTime, string login, string pass) {
            this.license = license;
            this.useStartTime = useStartTime;
            this.useEndTime = useEndTime;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="generateKeyUpdateUtility_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class generateKeyUpdateUtility_DealerSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.StringReturnAnswer @return;
        
        public generateKeyUpdateUtility_DealerSideResponse() {
        }
        
        public generateKeyUpdateUtility_DealerSideResponse(GalnoRex.LicenceService.StringReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompany_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getCompany_AdminSideRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public getCompany_AdminSideRequest() {
        }
        
        public getCompany_AdminSideRequest(int wantedCompanyId, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompany_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getCompany_AdminSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.CompanyReturnAnswer @return;
        
        public getCompany_AdminSideResponse() {
        }
        
        public getCompany_AdminSideResponse(GalnoRex.LicenceService.CompanyReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="loginDealer_DornezoStoreSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class loginDealer_DornezoStoreSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string pass;
        
        public loginDealer_DornezoStoreSideRequest() {
        }
        
        public loginDealer_DornezoStoreSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="loginDealer_DornezoStoreSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class loginDealer_DornezoStoreSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string @return;
        
        public loginDealer_DornezoStoreSideResponse() {
        }
        
        public loginDealer_DornezoStoreSideResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapDealerCompanyStuffPersonsSorting_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getIdMapDealerCompanyStuffPersonsSorting_AdminSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string filed;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public bool reverse;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int wantedCompanyId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        public string pass;
        
        public getIdMapDealerCompanyStuffPersonsSorting_AdminSideRequest() {
        }
        
        public getIdMapDealerCompanyStuffPersonsSorting_AdminSideRequest(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
            this.filed = filed;
            this.reverse = reverse;
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.IntArrayAnswer @return;
        
        public getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse() {
        }
        
        public getIdMapDealerCompanyStuffPersonsSorting_AdminSideResponse(GalnoRex.LicenceService.IntArrayAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapAllLicenses_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getIdMapAllLicenses_AdminSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string pass;
        
        public getIdMapAllLicenses_AdminSideRequest() {
        }
        
        public getIdMapAllLicenses_AdminSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapAllLicenses_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getIdMapAllLicenses_AdminSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.IntArrayAnswer @return;
        
        public getIdMapAllLicenses_AdminSideResponse() {
        }
        
        public getIdMapAllLicenses_AdminSideResponse(GalnoRex.LicenceService.IntArrayAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMaintenanceRequests_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getMaintenanceRequests_AdminSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public string sort;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int start;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public int end;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        public int lastID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=5)]
        public bool reverse;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=6)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=7)]
        public string pass;
        
        public getMaintenanceRequests_AdminSideRequest() {
        }
        
        public getMaintenanceRequests_AdminSideRequest(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass) {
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
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMaintenanceRequests_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getMaintenanceRequests_AdminSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.MaintenanceRequestArrayReturnAnswer @return;
        
        public getMaintenanceRequests_AdminSideResponse() {
        }
        
        public getMaintenanceRequests_AdminSideResponse(GalnoRex.LicenceService.MaintenanceRequestArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isPersonDealer", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class isPersonDealerRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int personId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public isPersonDealerRequest() {
        }
        
        public isPersonDealerRequest(int personId, string login, string pass) {
            this.personId = personId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isPersonDealerResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class isPersonDealerResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.BooleanReturnAnswer @return;
        
        public isPersonDealerResponse() {
        }
        
        public isPersonDealerResponse(GalnoRex.LicenceService.BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLicenseProducts_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getLicenseProducts_DealerSideRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int licenseId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public getLicenseProducts_DealerSideRequest() {
        }
        
        public getLicenseProducts_DealerSideRequest(int licenseId, string login, string pass) {
            this.licenseId = licenseId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLicenseProducts_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getLicenseProducts_DealerSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.ProductArrayReturnAnswer @return;
        
        public getLicenseProducts_DealerSideResponse() {
        }
        
        public getLicenseProducts_DealerSideResponse(GalnoRex.LicenceService.ProductArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateDealer_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class updateDealer_DealerSideRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.Dealer dealer;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public updateDealer_DealerSideRequest() {
        }
        
        public updateDealer_DealerSideRequest(GalnoRex.LicenceService.Dealer dealer, string login, string pass) {
            this.dealer = dealer;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateDealer_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class updateDealer_DealerSideResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public GalnoRex.LicenceService.DealerReturnAnswer @return;
        
        public updateDealer_DealerSideResponse() {
        }
        
        public updateDealer_DealerSideResponse(GalnoRex.LicenceService.DealerReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerIdByLicenceId_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class getDealerIdByLicenceId_AdminSideRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int licId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public string login;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public string pass;
        
        public getDealerIdByLicenceId_AdminSideRequest() {
        }
        
        public getDealerIdByLicenceId_AdminSideRequest(int licId, string login, string pass) {
            this.licId = licId;
            this.login = login;
            this.pass = pass;
        }
    }
}
