using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// Gets or Sets OnshapeBillingPlanType
    /// </summary>
    public enum OnshapeBillingPlanType
    {
        /// <summary>
        /// Recurring
        /// </summary>
        RECURRING = 0,

        /// <summary>
        /// Consumable
        /// </summary>
        CONSUMABLE = 1,

        /// <summary>
        /// One time
        /// </summary>
        ONE_TIME = 2
    }
}
