namespace IxviBex.ServiceReference {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DornezoSOAPServicePortTypeClient : System.ServiceModel.ClientBase<DornezoSOAPServicePortType>, DornezoSOAPServicePortType {
        
        public DornezoSOAPServicePortTypeClient() {
        }
        
        public DornezoSOAPServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DornezoSOAPServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DornezoSOAPServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DornezoSOAPServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        helloResponse DornezoSOAPServicePortType.hello(helloRequest request) {
            return base.Channel.hello(request);
        }
        
        public string hello(string name) {
            helloRequest inValue = new helloRequest();
            inValue.name = name;
            helloResponse retVal = ((DornezoSOAPServicePortType)(this)).hello(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<helloResponse> DornezoSOAPServicePortType.helloAsync(helloRequest request) {
            return base.Channel.helloAsync(request);
        }
        
        public System.Threading.Tasks.Task<helloResponse> helloAsync(string name) {
            helloRequest inValue = new helloRequest();
            inValue.name = name;
            return ((DornezoSOAPServicePortType)(this)).helloAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getScSetupLinkResponse DornezoSOAPServicePortType.getScSetupLink(getScSetupLinkRequest request) {
            return base.Channel.getScSetupLink(request);
        }
        
        public string getScSetupLink(string version, string filename) {
            getScSetupLinkRequest inValue = new getScSetupLinkRequest();
            inValue.version = version;
            inValue.filename = filename;
            getScSetupLinkResponse retVal = ((DornezoSOAPServicePortType)(this)).getScSetupLink(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getScSetupLinkResponse> DornezoSOAPServicePortType.getScSetupLinkAsync(getScSetupLinkRequest request) {
            return base.Channel.getScSetupLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<getScSetupLinkResponse> getScSetupLinkAsync(string version, string filename) {
            getScSetupLinkRequest inValue = new getScSetupLinkRequest();
            inValue.version = version;
            inValue.filename = filename;
            return ((DornezoSOAPServicePortType)(this)).getScSetupLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        checkLoginSimpleResponse DornezoSOAPServicePortType.checkLoginSimple(checkLoginSimpleRequest request) {
            return base.Channel.checkLoginSimple(request);
        }
        
        public bool checkLoginSimple(string login, string pass) {
            checkLoginSimpleRequest inValue = new checkLoginSimpleRequest();
            inValue.login = login;
            inValue.pass = pass;
            checkLoginSimpleResponse retVal = ((DornezoSOAPServicePortType)(this)).checkLoginSimple(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<checkLoginSimpleResponse> DornezoSOAPServicePortType.checkLoginSimpleAsync(checkLoginSimpleRequest request) {
            return base.Channel.checkLoginSimpleAsync(request);
        }
        
        public System.Threading.Tasks.Task<checkLoginSimpleResponse> checkLoginSimpleAsync(string login, string pass) {
            checkLoginSimpleRequest inValue = new checkLoginSimpleRequest();
            inValue.login = login;
            inValue.pass = pass;
            return ((DornezoSOAPServicePortType)(this)).checkLoginSimpleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerInstallationResponse DornezoSOAPServicePortType.registerInstallation(registerInstallationRequest request) {
            return base.Channel.registerInstallation(request);
        }
        
        public bool registerInstallation(ProductInfo pi, ClientInfo ci) {
            registerInstallationRequest inValue = new registerInstallationRequest();
            inValue.pi = pi;
            inValue.ci = ci;
            registerInstallationResponse retVal = ((DornezoSOAPServicePortType)(this)).registerInstallation(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<registerInstallationResponse> DornezoSOAPServicePortType.registerInstallationAsync(registerInstallationRequest request) {
            return base.Channel.registerInstallationAsync(request);
        }
        
        public System.Threading.Tasks.Task<registerInstallationResponse> registerInstallationAsync(ProductInfo pi, ClientInfo ci) {
            registerInstallationRequest inValue = new registerInstallationRequest();
            inValue.pi = pi;
            inValue.ci = ci;
            return ((DornezoSOAPServicePortType)(this)).registerInstallationAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        translateResponse DornezoSOAPServicePortType.translate(translateRequest request) {
            return base.Channel.translate(request);
        }
        
        public string translate(string phraze, string duid) {
            translateRequest inValue = new translateRequest();
            inValue.phraze = phraze;
            inValue.duid = duid;
            translateResponse retVal = ((DornezoSOAPServicePortType)(this)).translate(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<translateResponse> DornezoSOAPServicePortType.translateAsync(translateRequest request) {
            return base.Channel.translateAsync(request);
        }
        
        public System.Threading.Tasks.Task<translateResponse> translateAsync(string phraze, string duid) {
            translateRequest inValue = new translateRequest();
            inValue.phraze = phraze;
            inValue.duid = duid;
            return ((DornezoSOAPServicePortType)(this)).translateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isProtocolSupportedResponse DornezoSOAPServicePortType.isProtocolSupported(isProtocolSupportedRequest request) {
            return base.Channel.isProtocolSupported(request);
        }
        
        public bool isProtocolSupported(int cp) {
            isProtocolSupportedRequest inValue = new isProtocolSupportedRequest();
            inValue.cp = cp;
            isProtocolSupportedResponse retVal = ((DornezoSOAPServicePortType)(this)).isProtocolSupported(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<isProtocolSupportedResponse> DornezoSOAPServicePortType.isProtocolSupportedAsync(isProtocolSupportedRequest request) {
            return base.Channel.isProtocolSupportedAsync(request);
        }
        
        public System.Threading.Tasks.Task<isProtocolSupportedResponse> isProtocolSupportedAsync(int cp) {
            isProtocolSupportedRequest inValue = new isProtocolSupportedRequest();
            inValue.cp = cp;
            return ((DornezoSOAPServicePortType)(this)).isProtocolSupportedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteLinkResponse DornezoSOAPServicePortType.deleteLink(deleteLinkRequest request) {
            return base.Channel.deleteLink(request);
        }
        
        public bool deleteLink(string linkURL, ClientInfo ci) {
            deleteLinkRequest inValue = new deleteLinkRequest();
            inValue.linkURL = linkURL;
            inValue.ci = ci;
            deleteLinkResponse retVal = ((DornezoSOAPServicePortType)(this)).deleteLink(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deleteLinkResponse> DornezoSOAPServicePortType.deleteLinkAsync(deleteLinkRequest request) {
            return base.Channel.deleteLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<deleteLinkResponse> deleteLinkAsync(string linkURL, ClientInfo ci) {
            deleteLinkRequest inValue = new deleteLinkRequest();
            inValue.linkURL = linkURL;
            inValue.ci = ci;
            return ((DornezoSOAPServicePortType)(this)).deleteLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        checkLoginResponse DornezoSOAPServicePortType.checkLogin(checkLoginRequest request) {
            return base.Channel.checkLogin(request);
        }
        
        public bool checkLogin(LoginInfo li, ClientInfo ci) {
            checkLoginRequest inValue = new checkLoginRequest();
            inValue.li = li;
            inValue.ci = ci;
            checkLoginResponse retVal = ((DornezoSOAPServicePortType)(this)).checkLogin(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<checkLoginResponse> DornezoSOAPServicePortType.checkLoginAsync(checkLoginRequest request) {
            return base.Channel.checkLoginAsync(request);
        }
        
        public System.Threading.Tasks.Task<checkLoginResponse> checkLoginAsync(LoginInfo li, ClientInfo ci) {
            checkLoginRequest inValue = new checkLoginRequest();
            inValue.li = li;
            inValue.ci = ci;
            return ((DornezoSOAPServicePortType)(this)).checkLoginAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sometestResponse DornezoSOAPServicePortType.sometest(sometestRequest request) {
            return base.Channel.sometest(request);
        }
        
        public string sometest() {
            sometestRequest inValue = new sometestRequest();
            sometestResponse retVal = ((DornezoSOAPServicePortType)(this)).sometest(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<sometestResponse> DornezoSOAPServicePortType.sometestAsync(sometestRequest request) {
            return base.Channel.sometestAsync(request);
        }
        
        public System.Threading.Tasks.Task<sometestResponse> sometestAsync() {
            sometestRequest inValue = new sometestRequest();
            return ((DornezoSOAPServicePortType)(this)).sometestAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isUpdaterSupportedResponse DornezoSOAPServicePortType.isUpdaterSupported(isUpdaterSupportedRequest request) {
            return base.Channel.isUpdaterSupported(request);
        }
        
        public bool isUpdaterSupported(int cp) {
            isUpdaterSupportedRequest inValue = new isUpdaterSupportedRequest();
            inValue.cp = cp;
            isUpdaterSupportedResponse retVal = ((DornezoSOAPServicePortType)(this)).isUpdaterSupported(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<isUpdaterSupportedResponse> DornezoSOAPServicePortType.isUpdaterSupportedAsync(isUpdaterSupportedRequest request) {
            return base.Channel.isUpdaterSupportedAsync(request);
        }
        
        public System.Threading.Tasks.Task<isUpdaterSupportedResponse> isUpdaterSupportedAsync(int cp) {
            isUpdaterSupportedRequest inValue = new isUpdaterSupportedRequest();
            inValue.cp = cp;
            return ((DornezoSOAPServicePortType)(this)).isUpdaterSupportedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        canUpdateResponse DornezoSOAPServicePortType.canUpdate(canUpdateRequest request) {
            return base.Channel.canUpdate(request);
        }
        
        public int canUpdate(string duid) {
            canUpdateRequest inValue = new canUpdateRequest();
            inValue.duid = duid;
            canUpdateResponse retVal = ((DornezoSOAPServicePortType)(this)).canUpdate(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<canUpdateResponse> DornezoSOAPServicePortType.canUpdateAsync(canUpdateRequest request) {
            return base.Channel.canUpdateAsync(request);
        }
        
        public System.Threading.Tasks.Task<canUpdateResponse> canUpdateAsync(string duid) {
            canUpdateRequest inValue = new canUpdateRequest();
            inValue.duid = duid;
            return ((DornezoSOAPServicePortType)(this)).canUpdateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getModuleLinkResponse DornezoSOAPServicePortType.getModuleLink(getModuleLinkRequest request) {
            return base.Channel.getModuleLink(request);
        }
        
        public string getModuleLink(InstallationModule module, ClientInfo ci) {
            getModuleLinkRequest inValue = new getModuleLinkRequest();
            inValue.module = module;
            inValue.ci = ci;
            getModuleLinkResponse retVal = ((DornezoSOAPServicePortType)(this)).getModuleLink(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getModuleLinkResponse> DornezoSOAPServicePortType.getModuleLinkAsync(getModuleLinkRequest request) {
            return base.Channel.getModuleLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<getModuleLinkResponse> getModuleLinkAsync(InstallationModule module, ClientInfo ci) {
            getModuleLinkRequest inValue = new getModuleLinkRequest();
            inValue.module = module;
            inValue.ci = ci;
            return ((DornezoSOAPServicePortType)(this)).getModuleLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        canIUpdateResponse DornezoSOAPServicePortType.canIUpdate(canIUpdateRequest request) {
            return base.Channel.canIUpdate(request);
        }
        
        public bool canIUpdate(InstallationModule module, ClientInfo ci) {
            canIUpdateRequest inValue = new canIUpdateRequest();
            inValue.module = module;
            inValue.ci = ci;
            canIUpdateResponse retVal = ((DornezoSOAPServicePortType)(this)).canIUpdate(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<canIUpdateResponse> DornezoSOAPServicePortType.canIUpdateAsync(canIUpdateRequest request) {
            return base.Channel.canIUpdateAsync(request);
        }
        
        public System.Threading.Tasks.Task<canIUpdateResponse> canIUpdateAsync(InstallationModule module, ClientInfo ci) {
            canIUpdateRequest inValue = new canIUpdateRequest();
            inValue.module = module;
            inValue.ci = ci;
            return ((DornezoSOAPServicePortType)(this)).canIUpdateAsync(inValue);
        }
    }
}
