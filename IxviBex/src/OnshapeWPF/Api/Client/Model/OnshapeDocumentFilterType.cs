using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// Gets or Sets OnshapeDocumentFilterType
    /// </summary>
    public enum OnshapeDocumentFilterType
    {
        /// <summary>
        /// Enum MY_DOCS for value: 0
        /// </summary>
        MY_DOCS = 0,

        /// <summary>
        /// Enum CREATED for value: 1
        /// </summary>
        CREATED = 1,

        /// <summary>
        /// Enum SHARED for value: 2
        /// </summary>
        SHARED = 2,

        /// <summary>
        /// Enum TRASH for value: 3
        /// </summary>
        TRASH = 3,

        /// <summary>
        /// Enum PUBLIC for value: 4
        /// </summary>
        PUBLIC = 4,

        /// <summary>
        /// Enum RECENT for value: 5
        /// </summary>
        RECENT = 5,

        /// <summary>
        /// Enum BY_OWNER for value: 6
        /// </summary>
        BY_OWNER = 6,

        /// <summary>
        /// Enum BY_COMPANY for value: 7
        /// </summary>
        BY_COMPANY = 7,

        /// <summary>
        /// Enum BY_TEAM for value: 8
        /// </summary>
        BY_TEAM = 8
    }
}
