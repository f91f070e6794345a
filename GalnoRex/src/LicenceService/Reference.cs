namespace GalnoRex.LicenceService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://maintenance.vendor.example/xsd")]
    public partial class MaintenanceRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string clientCompanyNameField;
        
        private string dealerCompanyNameField;
        
        private long endField;
        
        private bool endFieldSpecified;
        
        private int idField;
        
        private bool idFieldSpecified;
        
        private int licenceIdField;
        
        private bool licenceIdFieldSpecified;
        
        private string maintenanceStatusField;
        
        private int maintenanceUsedField;
        
        private bool maintenanceUsedFieldSpecified;
        
        private string productsField;
        
        private long startField;
        
        private bool startFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string clientCompanyName {
            get {
                return this.clientCompanyNameField;
            }
            set {
                this.clientCompanyNameField = value;
                this.RaisePropertyChanged("clientCompanyName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string dealerCompanyName {
            get {
                return this.dealerCompanyNameField;
            }
            set {
                this.dealerCompanyNameField = value;
                this.RaisePropertyChanged("dealerCompanyName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public long end {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
                this.RaisePropertyChanged("end");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endSpecified {
            get {
                return this.endFieldSpecified;
            }
            set {
                this.endFieldSpecified = value;
                this.RaisePropertyChanged("endSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
                this.RaisePropertyChanged("idSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int licenceId {
            get {
                return this.licenceIdField;
            }
            set {
                this.licenceIdField = value;
                this.RaisePropertyChanged("licenceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool licenceIdSpecified {
            get {
                return this.licenceIdFieldSpecified;
            }
            set {
                this.licenceIdFieldSpecified = value;
                this.RaisePropertyChanged("licenceIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string maintenanceStatus {
            get {
                return this.maintenanceStatusField;
            }
            set {
                this.maintenanceStatusField = value;
                this.RaisePropertyChanged("maintenanceStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int maintenanceUsed {
            get {
                return this.maintenanceUsedField;
            }
            set {
                this.maintenanceUsedField = value;
                this.RaisePropertyChanged("maintenanceUsed");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maintenanceUsedSpecified {
            get {
                return this.maintenanceUsedFieldSpecified;
            }
            set {
                this.maintenanceUsedFieldSpecified = value;
                this.RaisePropertyChanged("maintenanceUsedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
                this.RaisePropertyChanged("products");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public long start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
                this.RaisePropertyChanged("start");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startSpecified {
            get {
                return this.startFieldSpecified;
            }
            set {
                this.startFieldSpecified = value;
                this.RaisePropertyChanged("startSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.license.vendor.example/xsd")]
    public partial class LicenceRequestDealerSide : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<int> actionField;
        
        private bool actionFieldSpecified;
        
        private string additionalInfoField;
        
        private System.Nullable<int> bindToClientField;
        
        private bool bindToClientFieldSpecified;
        
        private int clientCompanyIDField;
        
        private bool clientCompanyIDFieldSpecified;
        
        private string clientCompanyNameField;
        
        private string clientPersonMailField;
        
        private string clientPersonNameField;
        
        private long creationTimeField;
        
        private bool creationTimeFieldSpecified;
        
        private int dealerCompanyIDField;
        
        private bool dealerCompanyIDFieldSpecified;
        
        private string dealerPersonsNameField;
        
        private string guidField;
        
        private int idField;
        
        private bool idFieldSpecified;
        
        private string keyIdField;
        
        private long lastUpdateField;
        
        private bool lastUpdateFieldSpecified;
        
        private long licenseEndField;
        
        private bool licenseEndFieldSpecified;
        
        private long licenseStartField;
        
        private bool licenseStartFieldSpecified;
        
        private int licenseTypeField;
        
        private bool licenseTypeFieldSpecified;
        
        private string maintenanceField;
        
        private int oemField;
        
        private bool oemFieldSpecified;
        
        private string orderDetailField;
        
        private System.Nullable<int> paymentField;
        
        private bool paymentFieldSpecified;
        
        private int previousLicenceIdField;
        
        private bool previousLicenceIdFieldSpecified;
        
        private string protectionTypeField;
        
        private string softRegistrationField;
        
        private int statusField;
        
        private bool statusFieldSpecified;
        
        private string statusMessageField;
        
        private long supportEndField;
        
        private bool supportEndFieldSpecified;
        
        private long supportStartField;
        
        private bool supportStartFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public System.Nullable<int> action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
                this.RaisePropertyChanged("action");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool actionSpecified {
            get {
                return this.actionFieldSpecified;
            }
            set {
                this.actionFieldSpecified = value;
                this.RaisePropertyChanged("actionSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string additionalInfo {
            get {
                return this.additionalInfoField;
            }
            set {
                this.additionalInfoField = value;
                this.RaisePropertyChanged("additionalInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<int> bindToClient {
            get {
                return this.bindToClientField;
            }
            set {
                this.bindToClientField = value;
                this.RaisePropertyChanged("bindToClient");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bindToClientSpecified {
            get {
                return this.bindToClientFieldSpecified;
            }
            set {
                this.bindToClientFieldSpecified = value;
                this.RaisePropertyChanged("bindToClientSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int clientCompanyID {
            get {
                return this.clientCompanyIDField;
            }
            set {
                this.clientCompanyIDField = value;
                this.RaisePropertyChanged("clientCompanyID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clientCompanyIDSpecified {
            get {
                return this.clientCompanyIDFieldSpecified;
            }
            set {
                this.clientCompanyIDFieldSpecified = value;
                this.RaisePropertyChanged("clientCompanyIDSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string clientCompanyName {
            get {
                return this.clientCompanyNameField;
            }
            set {
                this.clientCompanyNameField = value;
                this.RaisePropertyChanged("clientCompanyName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string clientPersonMail {
            get {
                return this.clientPersonMailField;
            }
            set {
                this.clientPersonMailField = value;
                this.RaisePropertyChanged("clientPersonMail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string clientPersonName {
            get {
                return this.clientPersonNameField;
            }
            set {
                this.clientPersonNameField = value;
                this.RaisePropertyChanged("clientPersonName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public long creationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
                this.RaisePropertyChanged("creationTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationTimeSpecified {
            get {
                return this.creationTimeFieldSpecified;
            }
            set {
                this.creationTimeFieldSpecified = value;
                this.RaisePropertyChanged("creationTimeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int dealerCompanyID {
            get {
                return this.dealerCompanyIDField;
            }
            set {
                this.dealerCompanyIDField = value;
                this.RaisePropertyChanged("dealerCompanyID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dealerCompanyIDSpecified {
            get {
                return this.dealerCompanyIDFieldSpecified;
            }
            set {
                this.dealerCompanyIDFieldSpecified = value;
                this.RaisePropertyChanged("dealerCompanyIDSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string dealerPersonsName {
            get {
                return this.dealerPersonsNameField;
            }
            set {
                this.dealerPersonsNameField = value;
                this.RaisePropertyChanged("dealerPersonsName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
                this.RaisePropertyChanged("guid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
                this.RaisePropertyChanged("idSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string keyId {
            get {
                return this.keyIdField;
            }
            set {
                this.keyIdField = value;
                this.RaisePropertyChanged("keyId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public long lastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
                this.RaisePropertyChanged("lastUpdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastUpdateSpecified {
            get {
                return this.lastUpdateFieldSpecified;
            }
            set {
                this.lastUpdateFieldSpecified = value;
                this.RaisePropertyChanged("lastUpdateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public long licenseEnd {
            get {
                return this.licenseEndField;
            }
            set {
                this.licenseEndField = value;
                this.RaisePropertyChanged("licenseEnd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool licenseEndSpecified {
            get {
                return this.licenseEndFieldSpecified;
            }
            set {
                this.licenseEndFieldSpecified = value;
                this.RaisePropertyChanged("licenseEndSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public long licenseStart {
            get {
                return this.licenseStartField;
            }
            set {
                this.licenseStartField = value;
                this.RaisePropertyChanged("licenseStart");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool licenseStartSpecified {
            get {
                return this.licenseStartFieldSpecified;
            }
            set {
                this.licenseStartFieldSpecified = value;
                this.RaisePropertyChanged("licenseStartSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int licenseType {
            get {
                return this.licenseTypeField;
            }
            set {
                this.licenseTypeField = value;
                this.RaisePropertyChanged("licenseType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool licenseTypeSpecified {
            get {
                return this.licenseTypeFieldSpecified;
            }
            set {
                this.licenseTypeFieldSpecified = value;
                this.RaisePropertyChanged("licenseTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public string maintenance {
            get {
                return this.maintenanceField;
            }
            set {
                this.maintenanceField = value;
                this.RaisePropertyChanged("maintenance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public int oem {
            get {
                return this.oemField;
            }
            set {
                this.oemField = value;
                this.RaisePropertyChanged("oem");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oemSpecified {
            get {
                return this.oemFieldSpecified;
            }
            set {
                this.oemFieldSpecified = value;
                this.RaisePropertyChanged("oemSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public string orderDetail {
            get {
                return this.orderDetailField;
            }
            set {
                this.orderDetailField = value;
                this.RaisePropertyChanged("orderDetail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=20)]
        public System.Nullable<int> payment {
            get {
                return this.paymentField;
            }
            set {
                this.paymentField = value;
                this.RaisePropertyChanged("payment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentSpecified {
            get {
                return this.paymentFieldSpecified;
            }
            set {
                this.paymentFieldSpecified = value;
                this.RaisePropertyChanged("paymentSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public int previousLicenceId {
            get {
                return this.previousLicenceIdField;
            }
            set {
                this.previousLicenceIdField = value;
                this.RaisePropertyChanged("previousLicenceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool previousLicenceIdSpecified {
            get {
                return this.previousLicenceIdFieldSpecified;
            }
            set {
                this.previousLicenceIdFieldSpecified = value;
                this.RaisePropertyChanged("previousLicenceIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public string protectionType {
            get {
                return this.protectionTypeField;
            }
            set {
                this.protectionTypeField = value;
                this.RaisePropertyChanged("protectionType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public string softRegistration {
            get {
                return this.softRegistrationField;
            }
            set {
                this.softRegistrationField = value;
                this.RaisePropertyChanged("softRegistration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
                this.RaisePropertyChanged("statusSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=25)]
        public string statusMessage {
            get {
                return this.statusMessageField;
            }
            set {
                this.statusMessageField = value;
                this.RaisePropertyChanged("statusMessage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public long supportEnd {
            get {
                return this.supportEndField;
            }
            set {
                this.supportEndField = value;
                this.RaisePropertyChanged("supportEnd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool supportEndSpecified {
            get {
                return this.supportEndFieldSpecified;
            }
            set {
                this.supportEndFieldSpecified = value;
                this.RaisePropertyChanged("supportEndSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public long supportStart {
            get {
                return this.supportStartField;
            }
            set {
                this.supportStartField = value;
                this.RaisePropertyChanged("supportStart");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool supportStartSpecified {
            get {
                return this.supportStartFieldSpecified;
            }
            set {
                this.supportStartFieldSpecified = value;
                this.RaisePropertyChanged("supportStartSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://db.license.vendor.example/xsd")]
    public partial class LicenceRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string additionalInfoField;
        
        private string bindField;
        
        private string clientCompanyNameField;
        
        private string clientCountryField;
        
        private string clientPersonMailField;
        
        private string clientPersonNameField;
        
        private long creationTimeField;
        
        private bool creationTimeFieldSpecified;
        
        private string dealerCompanyNameField;
        
        private string dealerCountryField;
        
        private string dealerPersonsNameField;
        
        private string durationField;
        
        private string guidField;
        
        private int idField;
        
        private bool idFieldSpecified;
        
        private long lastUpdateField;
        
        private bool lastUpdateFieldSpecified;
        
        private long licenseEndField;
        
        private bool licenseEndFieldSpecified;
        
        private long licenseStartField;
        
        private bool licenseStartFieldSpecified;
        
        private int licenseTypeField;
        
        private bool licenseTypeFieldSpecified;
        
        private string maintenanceField;
        
        private int oemField;
        
        private bool oemFieldSpecified;
        
        private string orderDetailField;
        
        private string paymentField;
        
        private string productsField;
        
        private string protectionTypeField;
        
        private string softRegistrationField;
        
        private string statusField;
        
        private long supportEndField;
        
        private bool supportEndFieldSpecified;
        
        private long supportStartField;
        
        private bool supportStartFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string additionalInfo {
            get {
                return this.additionalInfoField;
            }
            set {
                this.additionalInfoField = value;
                this.RaisePropertyChanged("additionalInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string bind {
            get {
                return this.bindField;
            }
            set {
                this.bindField = value;
                this.RaisePropertyChanged("bind");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string clientCompanyName {
            get {
                return this.clientCompanyNameField;
            }
            set {
                this.clientCompanyNameField = value;
                this.RaisePropertyChanged("clientCompanyName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string clientCountry {
            get {
                return this.clientCountryField;
            }
            set {
                this.clientCountryField = value;
                this.RaisePropertyChanged("clientCountry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string clientPersonMail {
            get {
                return this.clientPersonMailField;
            }
            set {
                this.clientPersonMailField = value;
                this.RaisePropertyChanged("clientPersonMail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string clientPersonName {
            get {
                return this.clientPersonNameField;
            }
            set {
                this.clientPersonNameField = value;
                this.RaisePropertyChanged("clientPersonName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public long creationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
                this.RaisePropertyChanged("creationTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationTimeSpecified {
            get {
                return this.creationTimeFieldSpecified;
            }
            set {
                this.creationTimeFieldSpecified = value;
                this.RaisePropertyChanged("creationTimeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string dealerCompanyName {
            get {
                return this.dealerCompanyNameField;
            }
            set {
                this.dealerCompanyNameField = value;
                this.RaisePropertyChanged("dealerCompanyName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string dealerCountry {
            get {
                return this.dealerCountryField;
            }
            set {
                this.dealerCountryField = value;
                this.RaisePropertyChanged("dealerCountry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string dealerPersonsName {
            get {
                return this.dealerPersonsNameField;
            }
            set {
                this.dealerPersonsNameField = value;
                this.RaisePropertyChanged("dealerPersonsName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
                this.RaisePropertyChanged("duration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
                this.RaisePropertyChanged("guid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
                this.RaisePropertyChanged("idSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public long lastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
                this.RaisePropertyChanged("lastUpdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastUpdateSpecified {
            get {
                return this.lastUpdateFieldSpecified;
            }
            set {
                this.lastUpdateFieldSpecified = value;
                this.RaisePropertyChanged("lastUpdateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public long licenseEnd {
            get {
                return this.licenseEndField;
            }
            set {
                this.licenseEndField = value;
                this.RaisePropertyChanged("licenseEnd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool licenseEndSpecified {
            get {
                return this.licenseEndFieldSpecified;
            }
            set {
                this.licenseEndFieldSpecified = value;
                this.RaisePropertyChanged("licenseEndSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public long licenseStart {
            get {
                return this.licenseStartField;
            }
            set {
                this.licenseStartField = value;
                this.RaisePropertyChanged("licenseStart");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool licenseStartSpecified {
            get {
                return this.licenseStartFieldSpecified;
            }
            set {
                this.licenseStartFieldSpecified = value;
                this.RaisePropertyChanged("licenseStartSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int licenseType {
            get {
                return this.licenseTypeField;
            }
            set {
                this.licenseTypeField = value;
                this.RaisePropertyChanged("licenseType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool licenseTypeSpecified {
            get {
                return this.licenseTypeFieldSpecified;
            }
            set {
                this.licenseTypeFieldSpecified = value;
                this.RaisePropertyChanged("licenseTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public string maintenance {
            get {
                return this.maintenanceField;
            }
            set {
                this.maintenanceField = value;
                this.RaisePropertyChanged("maintenance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public int oem {
            get {
                return this.oemField;
            }
            set {
                this.oemField = value;
                this.RaisePropertyChanged("oem");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oemSpecified {
            get {
                return this.oemFieldSpecified;
            }
            set {
                this.oemFieldSpecified = value;
                this.RaisePropertyChanged("oemSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public string orderDetail {
            get {
                return this.orderDetailField;
            }
            set {
                this.orderDetailField = value;
                this.RaisePropertyChanged("orderDetail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=20)]
        public string payment {
            get {
                return this.paymentField;
            }
            set {
                this.paymentField = value;
                this.RaisePropertyChanged("payment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=21)]
        public string products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
                this.RaisePropertyChanged("products");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public string protectionType {
            get {
                return this.protectionTypeField;
            }
            set {
                this.protectionTypeField = value;
                this.RaisePropertyChanged("protectionType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public string softRegistration {
            get {
                return this.softRegistrationField;
            }
            set {
                this.softRegistrationField = value;
                this.RaisePropertyChanged("softRegistration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=24)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public long supportEnd {
            get {
                return this.supportEndField;
            }
            set {
                this.supportEndField = value;
                this.RaisePropertyChanged("supportEnd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool supportEndSpecified {
            get {
                return this.supportEndFieldSpecified;
            }
            set {
                this.supportEndFieldSpecified = value;
                this.RaisePropertyChanged("supportEndSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public long supportStart {
            get {
                return this.supportStartField;
            }
            set {
                this.supportStartField = value;
                this.RaisePropertyChanged("supportStart");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool supportStartSpecified {
            get {
                return this.supportStartFieldSpecified;
            }
            set {
                this.supportStartFieldSpecified = value;
                this.RaisePropertyChanged("supportStartSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
