using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// Gets or Sets OnshapePurchaseStateType
    /// </summary>
    public enum OnshapePurchaseStateType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// Deleted
        /// </summary>
        DELETED = 1,

        /// <summary>
        /// Canceled
        /// </summary>
        CANCELED = 2,

        /// <summary>
        /// Unpaid
        /// </summary>
        UNPAID = 3,

        /// <summary>
        /// Past due
        /// </summary>
        PAST_DUE = 4,

        /// <summary>
        /// Trialing
        /// </summary>
        TRIALING = 5,

        /// <summary>
        /// Active
        /// </summary>
        ACTIVE = 6,

        /// <summary>
        /// Consumed
        /// </summary>
        CONSUMED = 7

    }
}
