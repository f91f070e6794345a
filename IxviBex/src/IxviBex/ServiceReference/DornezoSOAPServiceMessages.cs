// Message contracts and data types of DornezoSOAPServicePortType that the other files of this
// folder do not hold, written in their generated style from the client wrappers.
namespace IxviBex.ServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="hello", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class helloRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string name;
        
        public helloRequest() {
        }
        
        public helloRequest(string name) {
            this.name = name;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="helloResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class helloResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;
        
        public helloResponse() {
        }
        
        public helloResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getScSetupLinkResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getScSetupLinkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;
        
        public getScSetupLinkResponse() {
        }
        
        public getScSetupLinkResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="checkLogin", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class checkLoginRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LoginInfo li;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientInfo ci;
        
        public checkLoginRequest() {
        }
        
        public checkLoginRequest(LoginInfo li, ClientInfo ci) {
            this.li = li;
            this.ci = ci;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="checkLoginResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class checkLoginResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public checkLoginResponse() {
        }
        
        public checkLoginResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registerInstallation", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class registerInstallationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ProductInfo pi;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientInfo ci;
        
        public registerInstallationRequest() {
        }
        
        public registerInstallationRequest(ProductInfo pi, ClientInfo ci) {
            this.pi = pi;
            this.ci = ci;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registerInstallationResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class registerInstallationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public registerInstallationResponse() {
        }
        
        public registerInstallationResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isProtocolSupported", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class isProtocolSupportedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public int cp;
        
        public isProtocolSupportedRequest() {
        }
        
        public isProtocolSupportedRequest(int cp) {
            this.cp = cp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isProtocolSupportedResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class isProtocolSupportedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public isProtocolSupportedResponse() {
        }
        
        public isProtocolSupportedResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLink", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class deleteLinkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string linkURL;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientInfo ci;
        
        public deleteLinkRequest() {
        }
        
        public deleteLinkRequest(string linkURL, ClientInfo ci) {
            this.linkURL = linkURL;
            this.ci = ci;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLinkResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class deleteLinkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public deleteLinkResponse() {
        }
        
        public deleteLinkResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sometest", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class sometestRequest {
        
        public sometestRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sometestResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class sometestResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;
        
        public sometestResponse() {
        }
        
        public sometestResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isUpdaterSupported", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class isUpdaterSupportedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public int cp;
        
        public isUpdaterSupportedRequest() {
        }
        
        public isUpdaterSupportedRequest(int cp) {
            this.cp = cp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isUpdaterSupportedResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class isUpdaterSupportedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public isUpdaterSupportedResponse() {
        }
        
        public isUpdaterSupportedResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="canUpdate", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class canUpdateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string duid;
        
        public canUpdateRequest() {
        }
        
        public canUpdateRequest(string duid) {
            this.duid = duid;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="canUpdateResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class canUpdateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public int @return;
        
        public canUpdateResponse() {
        }
        
        public canUpdateResponse(int @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getModuleLink", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getModuleLinkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public InstallationModule module;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientInfo ci;
        
        public getModuleLinkRequest() {
        }
        
        public getModuleLinkRequest(InstallationModule module, ClientInfo ci) {
            this.module = module;
            this.ci = ci;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getModuleLinkResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getModuleLinkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;
        
        public getModuleLinkResponse() {
        }
        
        public getModuleLinkResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="canIUpdate", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class canIUpdateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public InstallationModule module;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientInfo ci;
        
        public canIUpdateRequest() {
        }
        
        public canIUpdateRequest(InstallationModule module, ClientInfo ci) {
            this.module = module;
            this.ci = ci;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="canIUpdateResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class canIUpdateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;
        
        public canIUpdateResponse() {
        }
        
        public canIUpdateResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.telbera.dornezo.com/xsd")]
    public partial class ClientInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string clientTypeField;
        
        private string idField;
        
        private string myLanguageField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string clientType {
            get {
                return this.clientTypeField;
            }
            set {
                this.clientTypeField = value;
                this.RaisePropertyChanged("clientType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string myLanguage {
            get {
                return this.myLanguageField;
            }
            set {
                this.myLanguageField = value;
                this.RaisePropertyChanged("myLanguage");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.telbera.dornezo.com/xsd")]
    public partial class LoginInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.telbera.dornezo.com/xsd")]
    public partial class ProductInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
}
