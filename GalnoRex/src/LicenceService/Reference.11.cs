namespace GalnoRex.LicenceService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMyLicenses_ClientSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getMyLicenses_ClientSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getMyLicenses_ClientSideRequest() {
        }
        
        public getMyLicenses_ClientSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateClientPerson_ClientSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateClientPerson_ClientSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Person person;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public updateClientPerson_ClientSideRequest() {
        }
        
        public updateClientPerson_ClientSideRequest(Person person, string login, string pass) {
            this.person = person;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapDealerInstallations_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getIdMapDealerInstallations_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getIdMapDealerInstallations_AdminSideRequest() {
        }
        
        public getIdMapDealerInstallations_AdminSideRequest(int wantedCompanyId, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addMaintenanceToCompany_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class addMaintenanceToCompany_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int cmpId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public long start;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public long end;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("prdcts", IsNullable=true)]
        public Product[] prdcts;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public addMaintenanceToCompany_DealerSideRequest() {
        }
        
        public addMaintenanceToCompany_DealerSideRequest(int cmpId, long start, long end, Product[] prdcts, string login, string pass) {
            this.cmpId = cmpId;
            this.start = start;
            this.end = end;
            this.prdcts = prdcts;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addMaintenanceToCompany_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class addMaintenanceToCompany_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanReturnAnswer @return;
        
        public addMaintenanceToCompany_DealerSideResponse() {
        }
        
        public addMaintenanceToCompany_DealerSideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapDealerInstallations_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getIdMapDealerInstallations_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IntArrayAnswer @return;
        
        public getIdMapDealerInstallations_AdminSideResponse() {
        }
        
        public getIdMapDealerInstallations_AdminSideResponse(IntArrayAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="minInts", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class minIntsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("vals")]
        public int[] vals;
        
        public minIntsRequest() {
        }
        
        public minIntsRequest(int[] vals) {
            this.vals = vals;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateClientPerson_ClientSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateClientPerson_ClientSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientPersonReturnAnswer @return;
        
        public updateClientPerson_ClientSideResponse() {
        }
        
        public updateClientPerson_ClientSideResponse(ClientPersonReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapAllDealerCompaniesSorting_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getIdMapAllDealerCompaniesSorting_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filed;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public bool reverse;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getIdMapAllDealerCompaniesSorting_AdminSideRequest() {
        }
        
        public getIdMapAllDealerCompaniesSorting_AdminSideRequest(string filed, bool reverse, string login, string pass) {
            this.filed = filed;
            this.reverse = reverse;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="bindMaintenance_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class bindMaintenance_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int maintenanceId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public int licenceId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public bindMaintenance_DealerSideRequest() {
        }
        
        public bindMaintenance_DealerSideRequest(int maintenanceId, int licenceId, string login, string pass) {
            this.maintenanceId = maintenanceId;
            this.licenceId = licenceId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMaintenanceRequestsAndCount_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getMaintenanceRequestsAndCount_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sort;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int start;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        public int end;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        public int lastID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=5)]
        public bool reverse;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getMaintenanceRequestsAndCount_AdminSideRequest() {
        }
        
        public getMaintenanceRequestsAndCount_AdminSideRequest(string sort, string filter, int start, int end, int lastID, bool reverse, string login, string pass) {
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMaintenanceRequestsAndCount_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getMaintenanceRequestsAndCount_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MaintenanceRequestArrayReturnAnswer @return;
        
        public getMaintenanceRequestsAndCount_AdminSideResponse() {
        }
        
        public getMaintenanceRequestsAndCount_AdminSideResponse(MaintenanceRequestArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="bindMaintenance_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class bindMaintenance_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanReturnAnswer @return;
        
        public bindMaintenance_DealerSideResponse() {
        }
        
        public bindMaintenance_DealerSideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="minIntsResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class minIntsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int @return;
        
        public minIntsResponse() {
        }
        
        public minIntsResponse(int @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompanyStuff_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getCompanyStuff_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getCompanyStuff_DealerSideRequest() {
        }
        
        public getCompanyStuff_DealerSideRequest(int wantedCompanyId, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCompanyStuff_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getCompanyStuff_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientPersonArrayReturnAnswer @return;
        
        public getCompanyStuff_DealerSideResponse() {
        }
        
        public getCompanyStuff_DealerSideResponse(ClientPersonArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerCompanyStuff_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getDealerCompanyStuff_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int companyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getDealerCompanyStuff_AdminSideRequest() {
        }
        
        public getDealerCompanyStuff_AdminSideRequest(int companyId, string login, string pass) {
            this.companyId = companyId;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMyLicenses_ClientSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getMyLicenses_ClientSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LicenseArrayReturnAnswer @return;
        
        public getMyLicenses_ClientSideResponse() {
        }
        
        public getMyLicenses_ClientSideResponse(LicenseArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerCompanyStuff_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getDealerCompanyStuff_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PersonArrayReturnAnswer @return;
        
        public getDealerCompanyStuff_AdminSideResponse() {
        }
        
        public getDealerCompanyStuff_AdminSideResponse(PersonArrayReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateCompany_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateCompany_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Company company;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public updateCompany_DealerSideRequest() {
        }
        
        public updateCompany_DealerSideRequest(Company company, string login, string pass) {
            this.company = company;
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateCompany_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateCompany_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CompanyReturnAnswer @return;
        
        public updateCompany_DealerSideResponse() {
        }
        
        public updateCompany_DealerSideResponse(CompanyReturnAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateAdminMails_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class updateAdminMails_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public updateAdminMails_AdminSideResponse() {
        }
        
        public updateAdminMails_AdminSideResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapAllDealerCompaniesSorting_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getIdMapAllDealerCompaniesSorting_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IntArrayAnswer @return;
        
        public getIdMapAllDealerCompaniesSorting_AdminSideResponse() {
        }
        
        public getIdMapAllDealerCompaniesSorting_AdminSideResponse(IntArrayAnswer @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapUncheckedLicenses_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getIdMapUncheckedLicenses_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getIdMapUncheckedLicenses_AdminSideRequest() {
        }
        
        public getIdMapUncheckedLicenses_AdminSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapUncheckedLicenses_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class getIdMapUncheckedLicenses_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IntArrayAnswer @return;
        
        public getIdMapUncheckedLicenses_AdminSideResponse() {
        }
        
        public getIdMapUncheckedLicenses_AdminSideResponse(IntArrayAnswer @return) {
            this.@return = @return;
        }
    }
}
