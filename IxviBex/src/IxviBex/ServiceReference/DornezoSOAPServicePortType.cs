#pragma warning disable 1591

namespace IxviBex.ServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://services/telbera/dornezo/com/", ConfigurationName="ServiceReference.DornezoSOAPServicePortType")]
    public interface DornezoSOAPServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:hello", ReplyAction="urn:helloResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.helloResponse hello(IxviBex.ServiceReference.helloRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:hello", ReplyAction="urn:helloResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.helloResponse> helloAsync(IxviBex.ServiceReference.helloRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getScSetupLink", ReplyAction="urn:getScSetupLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.getScSetupLinkResponse getScSetupLink(IxviBex.ServiceReference.getScSetupLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getScSetupLink", ReplyAction="urn:getScSetupLinkResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.getScSetupLinkResponse> getScSetupLinkAsync(IxviBex.ServiceReference.getScSetupLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:checkLoginSimple", ReplyAction="urn:checkLoginSimpleResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.checkLoginSimpleResponse checkLoginSimple(IxviBex.ServiceReference.checkLoginSimpleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:checkLoginSimple", ReplyAction="urn:checkLoginSimpleResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.checkLoginSimpleResponse> checkLoginSimpleAsync(IxviBex.ServiceReference.checkLoginSimpleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:registerInstallation", ReplyAction="urn:registerInstallationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.registerInstallationResponse registerInstallation(IxviBex.ServiceReference.registerInstallationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:registerInstallation", ReplyAction="urn:registerInstallationResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.registerInstallationResponse> registerInstallationAsync(IxviBex.ServiceReference.registerInstallationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:translate", ReplyAction="urn:translateResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.translateResponse translate(IxviBex.ServiceReference.translateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:translate", ReplyAction="urn:translateResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.translateResponse> translateAsync(IxviBex.ServiceReference.translateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isProtocolSupported", ReplyAction="urn:isProtocolSupportedResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.isProtocolSupportedResponse isProtocolSupported(IxviBex.ServiceReference.isProtocolSupportedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isProtocolSupported", ReplyAction="urn:isProtocolSupportedResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.isProtocolSupportedResponse> isProtocolSupportedAsync(IxviBex.ServiceReference.isProtocolSupportedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteLink", ReplyAction="urn:deleteLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.deleteLinkResponse deleteLink(IxviBex.ServiceReference.deleteLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteLink", ReplyAction="urn:deleteLinkResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.deleteLinkResponse> deleteLinkAsync(IxviBex.ServiceReference.deleteLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:checkLogin", ReplyAction="urn:checkLoginResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.checkLoginResponse checkLogin(IxviBex.ServiceReference.checkLoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:checkLogin", ReplyAction="urn:checkLoginResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.checkLoginResponse> checkLoginAsync(IxviBex.ServiceReference.checkLoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:sometest", ReplyAction="urn:sometestResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.sometestResponse sometest(IxviBex.ServiceReference.sometestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:sometest", ReplyAction="urn:sometestResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.sometestResponse> sometestAsync(IxviBex.ServiceReference.sometestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isUpdaterSupported", ReplyAction="urn:isUpdaterSupportedResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.isUpdaterSupportedResponse isUpdaterSupported(IxviBex.ServiceReference.isUpdaterSupportedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isUpdaterSupported", ReplyAction="urn:isUpdaterSupportedResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.isUpdaterSupportedResponse> isUpdaterSupportedAsync(IxviBex.ServiceReference.isUpdaterSupportedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:canUpdate", ReplyAction="urn:canUpdateResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.canUpdateResponse canUpdate(IxviBex.ServiceReference.canUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:canUpdate", ReplyAction="urn:canUpdateResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.canUpdateResponse> canUpdateAsync(IxviBex.ServiceReference.canUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getModuleLink", ReplyAction="urn:getModuleLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.getModuleLinkResponse getModuleLink(IxviBex.ServiceReference.getModuleLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getModuleLink", ReplyAction="urn:getModuleLinkResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.getModuleLinkResponse> getModuleLinkAsync(IxviBex.ServiceReference.getModuleLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:canIUpdate", ReplyAction="urn:canIUpdateResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IxviBex.ServiceReference.canIUpdateResponse canIUpdate(IxviBex.ServiceReference.canIUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:canIUpdate", ReplyAction="urn:canIUpdateResponse")]
        System.Threading.Tasks.Task<IxviBex.ServiceReference.canIUpdateResponse> canIUpdateAsync(IxviBex.ServiceReference.canIUpdateRequest request);
    }
}

#pragma warning restore 1591
