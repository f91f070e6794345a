using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// Gets or Sets OnshapeTranslationStateType
    /// </summary>
    public enum OnshapeTranslationStateType
    {
        /// <summary>
        /// Gets or Sets ACTIVE
        /// </summary>
        ACTIVE = 0,

        /// <summary>
        /// Gets or Sets DONE
        /// </summary>
        DONE = 1,

        /// <summary>
        /// Gets or Sets FAILED
        /// </summary>
        FAILED = 2
    }

}
