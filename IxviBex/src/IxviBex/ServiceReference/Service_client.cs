/*
 * Defines the message shapes a WCF client uses for two service operations, translate and
 * checkLoginSimple. Each request class wraps its parameters in an element named after the
 * operation, and each response class wraps a single return value in an element named after the
 * operation plus "Response". The Order on each body member fixes its position in the XML body, and
 * each constructor takes its arguments in that same order. InstallationModule is a separate
 * XML-serialized data type whose ten string properties raise PropertyChanged whenever they are
 * set, so bound views can follow changes.
 */
namespace IxviBex.ServiceReference
{

    /// <summary>
    /// Because IsWrapped is true, phraze and duid travel as child elements of a single "translate"
    /// element rather than sitting directly in the message body.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="translate", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class translateRequest
    {

        /// <summary>
        /// Serialized first (Order 0); with IsNullable true, a null phraze is written as an element
        /// marked nil instead of being left out.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string phraze;

        /// <summary>
        /// Serialized second, after phraze, in the same wrapper namespace.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string duid;

        /// <summary>
        /// Leaves both fields null; keeps the type constructible without arguments, which
        /// serializers of this kind need when they build the object from a message.
        /// </summary>
        public translateRequest()
        {
        }

        /// <summary>
        /// Argument order matches the body order, phraze then duid.
        /// </summary>
        public translateRequest(string phraze, string duid)
        {
            this.phraze = phraze;
            this.duid = duid;
        }
    }

    /// <summary>
    /// Holds the single value that comes back from translate, wrapped in a "translateResponse"
    /// element.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="translateResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class translateResponse
    {

        /// <summary>
        /// The @ prefix lets the C# keyword serve as a field name, so the XML element is named
        /// "return"; the field is null when the reply carries a nil element.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string @return;

        public translateResponse()
        {
        }

        /// <summary>
        /// Sets the returned value directly, for building a response without a serializer.
        /// </summary>
        public translateResponse(string @return)
        {
            this.@return = @return;
        }
    }

    /// <summary>
    /// Wraps the two sign-in strings in a "checkLoginSimple" element, login first and pass second.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="checkLoginSimple", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class checkLoginSimpleRequest
    {

        /// <summary>
        /// Sent as a plain string element at Order 0; a null value is written as nil.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string login;

        /// <summary>
        /// Sent at Order 1, right after login, as an ordinary string element.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pass;

        public checkLoginSimpleRequest()
        {
        }

        public checkLoginSimpleRequest(string login, string pass)
        {
            this.login = login;
            this.pass = pass;
        }
    }

    /// <summary>
    /// Unlike the message contracts, this type is shaped only by XML serialization attributes, and
    /// its elements belong to the namespace given in XmlType.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.telbera.dornezo.com/xsd")]
    public class InstallationModule : object, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; assigning one of these directly bypasses the
        /// setter and raises no PropertyChanged.
        /// </summary>
        private string architectureField;
        private string containerField;
        private string dealerIdField;
        private string fileNameField;
        private string md5Field;
        private string moduleNameField;
        private string statusField;
        private string timestampField;
        private string versionField;
        private string versionsFolderField;

        /// <summary>
        /// The Order values 0 to 9 fix the element sequence, so the properties are written
        /// alphabetically, from architecture through versionsFolder.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string architecture
        {
            get
            {
                return this.architectureField;
            }
            set
            {
                this.architectureField = value;
                // Notification fires on every assignment, even when the new value equals the old
                // one.
                this.RaisePropertyChanged("architecture");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string container
        {
            get
            {
                return this.containerField;
            }
            set
            {
                this.containerField = value;
                this.RaisePropertyChanged("container");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string dealerId
        {
            get
            {
                return this.dealerIdField;
            }
            set
            {
                this.dealerIdField = value;
                this.RaisePropertyChanged("dealerId");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string fileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
                this.RaisePropertyChanged("fileName");
            }
        }

        /// <summary>
        /// The checksum is kept as the text the service sends; nothing here parses or checks it.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string md5
        {
            get
            {
                return this.md5Field;
            }
            set
            {
                this.md5Field = value;
                this.RaisePropertyChanged("md5");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string moduleName
        {
            get
            {
                return this.moduleNameField;
            }
            set
            {
                this.moduleNameField = value;
                this.RaisePropertyChanged("moduleName");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }

        /// <summary>
        /// The timestamp is a string, not a DateTime, so its format is whatever the service sends.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
                this.RaisePropertyChanged("timestamp");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
                this.RaisePropertyChanged("version");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string versionsFolder
        {
            get
            {
                return this.versionsFolderField;
            }
            set
            {
                this.versionsFolderField = value;
                this.RaisePropertyChanged("versionsFolder");
            }
        }

        /// <summary>
        /// Raised with the property's name as it appears in XML, for example "versionsFolder".
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a call through null.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Holds the result of checkLoginSimple as a single boolean inside a "checkLoginSimpleResponse"
    /// element.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="checkLoginSimpleResponse", WrapperNamespace="http://services/telbera/dornezo/com/xsd", IsWrapped=true)]
    public class checkLoginSimpleResponse
    {

        /// <summary>
        /// Unlike the string members, this value has no IsNullable setting; it is false until the
        /// reply sets it.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services/telbera/dornezo/com/xsd", Order=0)]
        public bool @return;

        public checkLoginSimpleResponse()
        {
        }

        /// <summary>
        /// Sets the login result directly, for building a response by hand.
        /// </summary>
        public checkLoginSimpleResponse(bool @return)
        {
            this.@return = @return;
        }
    }
}
