namespace IxviBex.ServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getScSetupLink", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public partial class getScSetupLinkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string version;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filename;
        
        public getScSetupLinkRequest() {
        }
        
        public getScSetupLinkRequest(string version, string filename) {
            this.version = version;
            this.filename = filename;
        }
    }
}
