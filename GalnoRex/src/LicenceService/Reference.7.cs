namespace GalnoRex.LicenceService {
    using System.Diagnostics.CodeAnalysis;
    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getDefaultLicenceNotificationMail_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getDefaultLicenceNotificationMail_AdminSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public getDefaultLicenceNotificationMail_AdminSideRequest() {
		}

		public getDefaultLicenceNotificationMail_AdminSideRequest(string login, string pass) {
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getDefaultLicenceNotificationMail_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getDefaultLicenceNotificationMail_AdminSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string @return;

		public getDefaultLicenceNotificationMail_AdminSideResponse() {
		}

		public getDefaultLicenceNotificationMail_AdminSideResponse(string @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="addCompany_Persons_Licences_Products_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class addCompany_Persons_Licences_Products_DealerSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public Company company;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public PersonArrayReturnAnswer personsArr;

		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("items", Namespace="http://db.SOAPAnswers.licensemanager.telbera.dornezo.com/xsd")]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		public LicenceAndProducts[] licenceArr;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public addCompany_Persons_Licences_Products_DealerSideRequest() {
		}

		public addCompany_Persons_Licences_Products_DealerSideRequest(Company company, PersonArrayReturnAnswer personsArr, LicenceAndProducts[] licenceArr, string login, string pass) {
			this.company = company;
			this.personsArr = personsArr;
			this.licenceArr = licenceArr;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="addCompany_Persons_Licences_Products_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class addCompany_Persons_Licences_Products_DealerSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public BooleanReturnAnswer @return;

		public addCompany_Persons_Licences_Products_DealerSideResponse() {
		}

		public addCompany_Persons_Licences_Products_DealerSideResponse(BooleanReturnAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="deleteLicense_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class deleteLicense_DealerSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		public int poorLicenseId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public deleteLicense_DealerSideRequest() {
		}

		public deleteLicense_DealerSideRequest(int poorLicenseId, string login, string pass) {
			this.poorLicenseId = poorLicenseId;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="deleteLicense_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class deleteLicense_DealerSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public LicenseReturnAnswer @return;

		public deleteLicense_DealerSideResponse() {
		}

		public deleteLicense_DealerSideResponse(LicenseReturnAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getMyClientsPerson_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getMyClientsPerson_DealerSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		public int WantedclientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public getMyClientsPerson_DealerSideRequest() {
		}

		public getMyClientsPerson_DealerSideRequest(int WantedclientId, string login, string pass) {
			this.WantedclientId = WantedclientId;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getMyClientsPerson_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getMyClientsPerson_DealerSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public PersonReturnAnswer @return;

		public getMyClientsPerson_DealerSideResponse() {
		}

		public getMyClientsPerson_DealerSideResponse(PersonReturnAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="login_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class login_DealerSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public login_DealerSideRequest() {
		}

		public login_DealerSideRequest(string login, string pass) {
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="login_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class login_DealerSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		public bool @return;

		public login_DealerSideResponse() {
		}

		public login_DealerSideResponse(bool @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="unBindProductFromLicense_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class unBindProductFromLicense_DealerSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		public int product_id;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public unBindProductFromLicense_DealerSideRequest() {
		}

		public unBindProductFromLicense_DealerSideRequest(int product_id, string login, string pass) {
			this.product_id = product_id;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="unBindProductFromLicense_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class unBindProductFromLicense_DealerSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public ProductReturnAnswer @return;

		public unBindProductFromLicense_DealerSideResponse() {
		}

		public unBindProductFromLicense_DealerSideResponse(ProductReturnAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapDealerInstallationsSorting_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getIdMapDealerInstallationsSorting_AdminSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string filed;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		public bool reverse;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		public int wantedCompanyId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public getIdMapDealerInstallationsSorting_AdminSideRequest() {
		}

		public getIdMapDealerInstallationsSorting_AdminSideRequest(string filed, bool reverse, int wantedCompanyId, string login, string pass) {
			this.filed = filed;
			this.reverse = reverse;
			this.wantedCompanyId = wantedCompanyId;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapDealerInstallationsSorting_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getIdMapDealerInstallationsSorting_AdminSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public IntArrayAnswer @return;

		public getIdMapDealerInstallationsSorting_AdminSideResponse() {
		}

		public getIdMapDealerInstallationsSorting_AdminSideResponse(IntArrayAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapLicenseProductsSorting_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getIdMapLicenseProductsSorting_AdminSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string filed;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		public bool reverse;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		public int wantedLicenseId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public getIdMapLicenseProductsSorting_AdminSideRequest() {
		}

		public getIdMapLicenseProductsSorting_AdminSideRequest(string filed, bool reverse, int wantedLicenseId, string login, string pass) {
			this.filed = filed;
			this.reverse = reverse;
			this.wantedLicenseId = wantedLicenseId;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapLicenseProductsSorting_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getIdMapLicenseProductsSorting_AdminSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public IntArrayAnswer @return;

		public getIdMapLicenseProductsSorting_AdminSideResponse() {
		}

		public getIdMapLicenseProductsSorting_AdminSideResponse(IntArrayAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="deleteClient_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class deleteClient_AdminSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		public int client_id;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public deleteClient_AdminSideRequest() {
		}

		public deleteClient_AdminSideRequest(int client_id, string login, string pass) {
			this.client_id = client_id;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="deleteClient_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class deleteClient_AdminSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public BooleanReturnAnswer @return;

		public deleteClient_AdminSideResponse() {
		}

		public deleteClient_AdminSideResponse(BooleanReturnAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getClientCompanyLicenses_DealerSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getClientCompanyLicenses_DealerSideRequest {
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
		public int clientCompanyId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=7)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=8)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public getClientCompanyLicenses_DealerSideRequest() {
		}

		public getClientCompanyLicenses_DealerSideRequest(string sort, string filter, int start, int end, int lastID, bool reverse, int clientCompanyId, string login, string pass) {
			this.sort = sort;
			this.filter = filter;
			this.start = start;
			this.end = end;
			this.lastID = lastID;
			this.reverse = reverse;
			this.clientCompanyId = clientCompanyId;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getClientCompanyLicenses_DealerSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getClientCompanyLicenses_DealerSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public LicenceRequestDealerSideArrayReturnAnswer @return;

		public getClientCompanyLicenses_DealerSideResponse() {
		}

		public getClientCompanyLicenses_DealerSideResponse(LicenceRequestDealerSideArrayReturnAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapEventsLogSorting_AdminSide", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getIdMapEventsLogSorting_AdminSideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string filter;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string filed;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		public bool reverse;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=3)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=4)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public getIdMapEventsLogSorting_AdminSideRequest() {
		}

		public getIdMapEventsLogSorting_AdminSideRequest(string filter, string filed, bool reverse, string login, string pass) {
			this.filter = filter;
			this.filed = filed;
			this.reverse = reverse;
			this.login = login;
			this.pass = pass;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="getIdMapEventsLogSorting_AdminSideResponse", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getIdMapEventsLogSorting_AdminSideResponse {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public IntArrayAnswer @return;

		public getIdMapEventsLogSorting_AdminSideResponse() {
		}

		public getIdMapEventsLogSorting_AdminSideResponse(IntArrayAnswer @return) {
			this.@return = @return;
		}
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="haveClientCompanyUnpaidProducts_Dealer_Side", WrapperNamespace="http://licensemanager/telbera/dornezo/com/xsd", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class haveClientCompanyUnpaidProducts_Dealer_SideRequest {
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=0)]
		public int wantedCompanyId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=1)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string login;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://licensemanager/telbera/dornezo/com/xsd", Order=2)]
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string pass;

		public haveClientCompanyUnpaidProducts_Dealer_SideRequest() {
		}

		public haveClientCompanyUnpaidProducts_Dealer_SideRequest(int wantedCompanyId, string login, string pass) {
			this.wantedCompanyId = wantedCompanyId;
			this.login = login;
			this.pass = pass;
		}
    }
}
