using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// Gets or Sets OnshapeSortOrder
    /// </summary>
    public enum OnshapeSortOrder
    {
        /// <summary>
        /// Ascending
        /// </summary>
        ASC = 0,

        /// <summary>
        /// Descending
        /// </summary>
        DESC = 1
    }
}
