using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// Gets or Sets OnshapeDocumentOwnerType
    /// </summary>
    public enum OnshapeDocumentOwnerType
    {
        /// <summary>
        /// Gets or Sets USER
        /// </summary>
        USER = 0,

        /// <summary>
        /// Gets or Sets COMPANY
        /// </summary>
        COMPANY = 1,

        /// <summary>
        /// Gets or Sets ONSHAPE
        /// </summary>
        ONSHAPE = 2
    }

}
