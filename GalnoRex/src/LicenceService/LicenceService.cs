using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace GalnoRex.LicenceService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getProduct_AdminSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getProduct_AdminSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public ProductReturnAnswer @return;

        public getProduct_AdminSideResponse() : base() {}

        public getProduct_AdminSideResponse(ProductReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "updateDealerPerson_DealerSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class updateDealerPerson_DealerSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public Person person;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string pass;

        public updateDealerPerson_DealerSideRequest() : base() {}

        public updateDealerPerson_DealerSideRequest(Person person, string login, string pass)
        {
            this.person = person;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "updateDealerPerson_DealerSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class updateDealerPerson_DealerSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public DealerPersonReturnAnswer @return;

        public updateDealerPerson_DealerSideResponse() : base() {}

        public updateDealerPerson_DealerSideResponse(DealerPersonReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "markProductPaid_AdminSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class markProductPaid_AdminSideRequest
    {
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public int product_id;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string pass;

        public markProductPaid_AdminSideRequest() : base() {}

        public markProductPaid_AdminSideRequest(int product_id, string login, string pass)
        {
            this.product_id = product_id;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "markProductPaid_AdminSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class markProductPaid_AdminSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public ProductReturnAnswer @return;

        public markProductPaid_AdminSideResponse() : base() {}

        public markProductPaid_AdminSideResponse(ProductReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapCompaniesFilteredSorting_AdminSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapCompaniesFilteredSorting_AdminSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public string filed;

        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public bool reverse;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string wantedWord;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 3)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 4)]
        public string pass;

        public getIdMapCompaniesFilteredSorting_AdminSideRequest() : base() {}

        public getIdMapCompaniesFilteredSorting_AdminSideRequest(string filed, bool reverse, string wantedWord, string login, string pass)
        {
            this.filed = filed;
            this.reverse = reverse;
            this.wantedWord = wantedWord;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapCompaniesFilteredSorting_AdminSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapCompaniesFilteredSorting_AdminSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public IntArrayAnswer @return;

        public getIdMapCompaniesFilteredSorting_AdminSideResponse() : base() {}

        public getIdMapCompaniesFilteredSorting_AdminSideResponse(IntArrayAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getMyClientsPersons_DealerSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getMyClientsPersons_DealerSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public string pass;

        public getMyClientsPersons_DealerSideRequest() : base() {}

        public getMyClientsPersons_DealerSideRequest(string login, string pass)
        {
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getMyClientsPersons_DealerSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getMyClientsPersons_DealerSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public PersonArrayReturnAnswer @return;

        public getMyClientsPersons_DealerSideResponse() : base() {}

        public getMyClientsPersons_DealerSideResponse(PersonArrayReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "updatePerson_AdminSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class updatePerson_AdminSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public Person person;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string pass;

        public updatePerson_AdminSideRequest() : base() {}

        public updatePerson_AdminSideRequest(Person person, string login, string pass)
        {
            this.person = person;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "updatePerson_AdminSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class updatePerson_AdminSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public PersonReturnAnswer @return;

        public updatePerson_AdminSideResponse() : base() {}

        public updatePerson_AdminSideResponse(PersonReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "resendClientMail_DealerSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class resendClientMail_DealerSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public string pass;

        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public int wantedclientId;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 3)]
        public string MailSubj;

        public resendClientMail_DealerSideRequest() : base() {}

        public resendClientMail_DealerSideRequest(string login, string pass, int wantedclientId, string MailSubj)
        {
            this.login = login;
            this.pass = pass;
            this.wantedclientId = wantedclientId;
            this.MailSubj = MailSubj;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "resendClientMail_DealerSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class resendClientMail_DealerSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public StringReturnAnswer @return;

        public resendClientMail_DealerSideResponse() : base() {}

        public resendClientMail_DealerSideResponse(StringReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapCompanyClientsSorting_DealerSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapCompanyClientsSorting_DealerSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public string filed;

        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public bool reverse;

        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public int wantedCompanyId;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 3)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 4)]
        public string pass;

        public getIdMapCompanyClientsSorting_DealerSideRequest() : base() {}

        public getIdMapCompanyClientsSorting_DealerSideRequest(string filed, bool reverse, int wantedCompanyId, string login, string pass)
        {
            this.filed = filed;
            this.reverse = reverse;
            this.wantedCompanyId = wantedCompanyId;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapCompanyClientsSorting_DealerSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapCompanyClientsSorting_DealerSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public IntArrayAnswer @return;

        public getIdMapCompanyClientsSorting_DealerSideResponse() : base() {}

        public getIdMapCompanyClientsSorting_DealerSideResponse(IntArrayAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapEventsLog_AdminSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapEventsLog_AdminSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public string filter;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string pass;

        public getIdMapEventsLog_AdminSideRequest() : base() {}

        public getIdMapEventsLog_AdminSideRequest(string filter, string login, string pass)
        {
            this.filter = filter;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapEventsLog_AdminSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapEventsLog_AdminSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public IntArrayAnswer @return;

        public getIdMapEventsLog_AdminSideResponse() : base() {}

        public getIdMapEventsLog_AdminSideResponse(IntArrayAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "isMaintenanceCompatibleLicense", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class isMaintenanceCompatibleLicenseRequest
    {
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public int licId;

        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public int maintId;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string guid;

        public isMaintenanceCompatibleLicenseRequest() : base() {}

        public isMaintenanceCompatibleLicenseRequest(int licId, int maintId, string guid)
        {
            this.licId = licId;
            this.maintId = maintId;
            this.guid = guid;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "isMaintenanceCompatibleLicenseResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class isMaintenanceCompatibleLicenseResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public BooleanReturnAnswer @return;

        public isMaintenanceCompatibleLicenseResponse() : base() {}

        public isMaintenanceCompatibleLicenseResponse(BooleanReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "deleteProduct_AdminSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class deleteProduct_AdminSideRequest
    {
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public int product_id;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string pass;

        public deleteProduct_AdminSideRequest() : base() {}

        public deleteProduct_AdminSideRequest(int product_id, string login, string pass)
        {
            this.product_id = product_id;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "deleteProduct_AdminSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class deleteProduct_AdminSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public BooleanReturnAnswer @return;

        public deleteProduct_AdminSideResponse() : base() {}

        public deleteProduct_AdminSideResponse(BooleanReturnAnswer @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapUncheckedLicensesSorting_AdminSide", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapUncheckedLicensesSorting_AdminSideRequest
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public string filed;

        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 1)]
        public bool reverse;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 2)]
        public string login;

        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 3)]
        public string pass;

        public getIdMapUncheckedLicensesSorting_AdminSideRequest() : base() {}

        public getIdMapUncheckedLicensesSorting_AdminSideRequest(string filed, bool reverse, string login, string pass)
        {
            this.filed = filed;
            this.reverse = reverse;
            this.login = login;
            this.pass = pass;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "getIdMapUncheckedLicensesSorting_AdminSideResponse", WrapperNamespace = "http://licensemanager/telbera/dornezo/com/xsd")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getIdMapUncheckedLicensesSorting_AdminSideResponse
    {
        [XmlElement(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://licensemanager/telbera/dornezo/com/xsd", Order = 0)]
        public IntArrayAnswer @return;

        public getIdMapUncheckedLicensesSorting_AdminSideResponse() : base() {}

        public getIdMapUncheckedLicensesSorting_AdminSideResponse(IntArrayAnswer @return)
        {
            this.@return = @return;
        }
    }
}
