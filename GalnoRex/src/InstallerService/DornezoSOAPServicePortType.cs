namespace GalnoRex.InstallerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://services/telbera/dornezo/com/", ConfigurationName="InstallerService.DornezoSOAPServicePortType")]
    public interface DornezoSOAPServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:translate", ReplyAction="urn:translateResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.translateResponse translate(GalnoRex.InstallerService.translateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:checkLoginSimple", ReplyAction="urn:checkLoginSimpleResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.checkLoginSimpleResponse checkLoginSimple(GalnoRex.InstallerService.checkLoginSimpleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getModuleLink", ReplyAction="urn:getModuleLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.getModuleLinkResponse getModuleLink(GalnoRex.InstallerService.getModuleLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isUpdaterSupported", ReplyAction="urn:isUpdaterSupportedResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.isUpdaterSupportedResponse isUpdaterSupported(GalnoRex.InstallerService.isUpdaterSupportedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:deleteLink", ReplyAction="urn:deleteLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.deleteLinkResponse deleteLink(GalnoRex.InstallerService.deleteLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:checkLogin", ReplyAction="urn:checkLoginResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.checkLoginResponse checkLogin(GalnoRex.InstallerService.checkLoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:canUpdate", ReplyAction="urn:canUpdateResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.canUpdateResponse canUpdate(GalnoRex.InstallerService.canUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:hello", ReplyAction="urn:helloResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.helloResponse hello(GalnoRex.InstallerService.helloRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:canIUpdate", ReplyAction="urn:canIUpdateResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.canIUpdateResponse canIUpdate(GalnoRex.InstallerService.canIUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:sometest", ReplyAction="urn:sometestResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.sometestResponse sometest(GalnoRex.InstallerService.sometestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:isProtocolSupported", ReplyAction="urn:isProtocolSupportedResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.isProtocolSupportedResponse isProtocolSupported(GalnoRex.InstallerService.isProtocolSupportedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:registerInstallation", ReplyAction="urn:registerInstallationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GalnoRex.InstallerService.registerInstallationResponse registerInstallation(GalnoRex.InstallerService.registerInstallationRequest request);
    }
    
}
