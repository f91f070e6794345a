namespace GalnoRex.LicenceService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.SOAPAnswers.licensemanager.telbera.dornezo.com/xsd")]
    public partial class ClientPersonReturnAnswer : StatusedAnswer {
        
        private Client clientField;
        
        private Person personField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public Client client {
            get {
                return this.clientField;
            }
            set {
                this.clientField = value;
                this.RaisePropertyChanged("client");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public Person person {
            get {
                return this.personField;
            }
            set {
                this.personField = value;
                this.RaisePropertyChanged("person");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.SOAPAnswers.licensemanager.telbera.dornezo.com/xsd")]
    public partial class ClientPersonArrayReturnAnswer : StatusedAnswer {
        
        private ClientPersonReturnAnswer[] clientPersonsField;
        
        [System.Xml.Serialization.XmlElementAttribute("clientPersons", IsNullable=true, Order=0)]
        public ClientPersonReturnAnswer[] clientPersons {
            get {
                return this.clientPersonsField;
            }
            set {
                this.clientPersonsField = value;
                this.RaisePropertyChanged("clientPersons");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.SOAPAnswers.licensemanager.telbera.dornezo.com/xsd")]
    public partial class ClientArrayReturnAnswer : StatusedAnswer {
        
        private Client[] clientsField;
        
        [System.Xml.Serialization.XmlElementAttribute("clients", IsNullable=true, Order=0)]
        public Client[] clients {
            get {
                return this.clientsField;
            }
            set {
                this.clientsField = value;
                this.RaisePropertyChanged("clients");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.SOAPAnswers.licensemanager.telbera.dornezo.com/xsd")]
    public partial class PersonArrayReturnAnswer : StatusedAnswer {
        
        private Person[] personsField;
        
        [System.Xml.Serialization.XmlElementAttribute("persons", IsNullable=true, Order=0)]
        public Person[] persons {
            get {
                return this.personsField;
            }
            set {
                this.personsField = value;
                this.RaisePropertyChanged("persons");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.SOAPAnswers.licensemanager.telbera.dornezo.com/xsd")]
    public partial class BooleanReturnAnswer : StatusedAnswer {
        
        private bool boolResField;

        private bool boolResFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool boolRes {
            get {
                return this.boolResField;
            }
            set {
                this.boolResField = value;
                this.RaisePropertyChanged("boolRes");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool boolResSpecified {
            get {
                return this.boolResFieldSpecified;
            }
            set {
                this.boolResFieldSpecified = value;
                this.RaisePropertyChanged("boolResSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.SOAPAnswers.licensemanager.telbera.dornezo.com/xsd")]
    public partial class ActiveDirectoryUserArrayReturnAnswer : StatusedAnswer {
        
        private ActiveDirectoryUser[] usersField;
        
        [System.Xml.Serialization.XmlElementAttribute("users", IsNullable=true, Order=0)]
        public ActiveDirectoryUser[] users {
            get {
                return this.usersField;
            }
            set {
                this.usersField = value;
                this.RaisePropertyChanged("users");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getClientCompanyLicensesCount_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getClientCompanyLicensesCount_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sort;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int clientCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getClientCompanyLicensesCount_DealerSideRequest() {
        }
        
        public getClientCompanyLicensesCount_DealerSideRequest(string sort, string filter, int clientCompanyId, string login, string pass) {
            this.sort = sort;
            this.filter = filter;
            this.clientCompanyId = clientCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getClientCompanyLicensesCount_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getClientCompanyLicensesCount_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IntReturnAnswer @return;
        
        public getClientCompanyLicensesCount_DealerSideResponse() {
        }
        
        public getClientCompanyLicensesCount_DealerSideResponse(IntReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="convertLicenceRequestDealerSideToLicence_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class convertLicenceRequestDealerSideToLicence_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedLicRequest;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public convertLicenceRequestDealerSideToLicence_DealerSideRequest() {
        }
        
        public convertLicenceRequestDealerSideToLicence_DealerSideRequest(int wantedLicRequest, string login, string pass) {
            this.wantedLicRequest = wantedLicRequest;
            this.login = login;
            this.pass = pass;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="convertLicenceRequestDealerSideToLicence_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class convertLicenceRequestDealerSideToLicence_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LicenseReturnAnswer @return;
        
        public convertLicenceRequestDealerSideToLicence_DealerSideResponse() {
        }
        
        public convertLicenceRequestDealerSideToLicence_DealerSideResponse(LicenseReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerResponsibleForCountry_AnySide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getDealerResponsibleForCountry_AnySideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int countrycode;
        
        public getDealerResponsibleForCountry_AnySideRequest() {
        }
        
        public getDealerResponsibleForCountry_AnySideRequest(int countrycode) {
            this.countrycode = countrycode;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerResponsibleForCountry_AnySideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getDealerResponsibleForCountry_AnySideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IntReturnAnswer @return;
        
        public getDealerResponsibleForCountry_AnySideResponse() {
        }
        
        public getDealerResponsibleForCountry_AnySideResponse(IntReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapCompanyLicenses_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getIdMapCompanyLicenses_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getIdMapCompanyLicenses_DealerSideRequest() {
        }
        
        public getIdMapCompanyLicenses_DealerSideRequest(int wantedCompanyId, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapCompanyLicenses_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getIdMapCompanyLicenses_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IntArrayAnswer @return;
        
        public getIdMapCompanyLicenses_DealerSideResponse() {
        }
        
        public getIdMapCompanyLicenses_DealerSideResponse(IntArrayAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerObject", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getDealerObjectRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getDealerObjectRequest() {
        }
        
        public getDealerObjectRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDealerObjectResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getDealerObjectResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DealerReturnAnswer @return;
        
        public getDealerObjectResponse() {
        }
        
        public getDealerObjectResponse(DealerReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="haveDealerCompanyUnpaidProducts_Admin_Side", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class haveDealerCompanyUnpaidProducts_Admin_SideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int wantedCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public haveDealerCompanyUnpaidProducts_Admin_SideRequest() {
        }
        
        public haveDealerCompanyUnpaidProducts_Admin_SideRequest(int wantedCompanyId, string login, string pass) {
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="haveDealerCompanyUnpaidProducts_Admin_SideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class haveDealerCompanyUnpaidProducts_Admin_SideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanReturnAnswer @return;
        
        public haveDealerCompanyUnpaidProducts_Admin_SideResponse() {
        }
        
        public haveDealerCompanyUnpaidProducts_Admin_SideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="changePersonCompany_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class changePersonCompany_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int personId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        public int TargetCompanyId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public bool moveLics;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public changePersonCompany_AdminSideRequest() {
        }
        
        public changePersonCompany_AdminSideRequest(int personId, int TargetCompanyId, bool moveLics, string login, string pass) {
            this.personId = personId;
            this.TargetCompanyId = TargetCompanyId;
            this.moveLics = moveLics;
            this.login = login;
            this.pass = pass;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="changePersonCompany_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class changePersonCompany_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanReturnAnswer @return;
        
        public changePersonCompany_AdminSideResponse() {
        }
        
        public changePersonCompany_AdminSideResponse(BooleanReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addClientToExistngCompany_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class addClientToExistngCompany_DealerSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Person person;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string personPass;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Client client;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public addClientToExistngCompany_DealerSideRequest() {
        }
        
        public addClientToExistngCompany_DealerSideRequest(Person person, string personPass, Client client, string login, string pass) {
            this.person = person;
            this.personPass = personPass;
            this.client = client;
            this.login = login;
            this.pass = pass;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addClientToExistngCompany_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class addClientToExistngCompany_DealerSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PersonClientCompanyReturnAnswer @return;
        
        public addClientToExistngCompany_DealerSideResponse() {
        }
        
        public addClientToExistngCompany_DealerSideResponse(PersonClientCompanyReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getItem_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getItem_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
        public int wantedNumber;
        
        public getItem_AdminSideRequest() {
        }
        
        public getItem_AdminSideRequest(string login, string pass, int wantedNumber) {
            this.login = login;
            this.pass = pass;
            this.wantedNumber = wantedNumber;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getItem_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getItem_AdminSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserCallBack @return;
        
        public getItem_AdminSideResponse() {
        }
        
        public getItem_AdminSideResponse(UserCallBack @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLicMailData_ClientSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getLicMailData_ClientSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        public int id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string guid;
        
        public getLicMailData_ClientSideRequest() {
        }
        
        public getLicMailData_ClientSideRequest(int id, string guid) {
            this.id = id;
            this.guid = guid;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLicMailData_ClientSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getLicMailData_ClientSideResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public StringReturnAnswer @return;
        
        public getLicMailData_ClientSideResponse() {
        }
        
        public getLicMailData_ClientSideResponse(StringReturnAnswer @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapRejectedLicenses_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getIdMapRejectedLicenses_AdminSideRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;
        
        public getIdMapRejectedLicenses_AdminSideRequest() {
        }
        
        public getIdMapRejectedLicenses_AdminSideRequest(string login, string pass) {
            this.login = login;
            this.pass = pass;
        }
    }
}
