/*
 * Splits a request type's stored "header[@]content" text into a Header and a Description, and
 * builds an image URI from the enum name. The description list is static, so
 * ChangeRequestTypeSupportHeader changes what later constructions and GetDescription calls see.
 */
using System;
using System.Collections.Generic;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters
{
    public class RequestTypePresenter
    {
        public string Header { get; private set; }
        public string Description { get; private set; }
        public string Image { get; private set; }
        public RequestType Value { get; private set; }

        /// <summary>
        /// Entries are indexed by RequestType's integer values 0 to 5, in the enum's order; "[@]"
        /// separates the header from the content.
        /// </summary>
        private static readonly List<string> RequestTypeDescriptions = new List<string>
        {
            Strings.RequestTypeSupportHeader + "[@]" + Strings.RequestTypeSupportContent,
            Strings.RequestTypeBugHeader + "[@]" + Strings.RequestTypeBugContent,
            Strings.RequestTypeProjectAssistanceHeader + "[@]" + Strings.RequestTypeProjectAssistanceContent,
            Strings.RequestTypeLicIssuesHeader + "[@]" + Strings.RequestTypeLicIssuesContent,
            Strings.RequestTypeNewFuncHeader + "[@]" + Strings.RequestTypeNewFuncContent,
            Strings.RequestTypePostProcessorHeader + "[@]" + Strings.RequestTypePostProcessorContent
        };

        public RequestTypePresenter(RequestType requestType)
        {
            string requestDescription = GetDescription(requestType);
            // Example: "Bug[@]Details" has length 13 and the separator at 3, so Header is "Bug"
            // and Description is Substring(6, 7), "Details".
            int separatorPos = requestDescription.IndexOf("[@]", StringComparison.CurrentCulture);
            Value = requestType;
            Header = requestDescription.Substring(0, separatorPos);
            Description = requestDescription.Substring(separatorPos + 3,
                requestDescription.Length - separatorPos - 3);
            // The interpolated enum gives its member name, e.g. ".../Images/BugInfo.svg" for
            // BugInfo.
            Image = $@"pack://application:,,,/Images/{requestType}.svg";
        }

        /// <summary>
        /// Only presenters built after this call get the new header, because Header is computed
        /// once in the constructor; the support content text is kept.
        /// </summary>
        public static void ChangeRequestTypeSupportHeader(string newHeader)
        {
            RequestTypeDescriptions[(int)RequestType.SupportRequest] = newHeader + "[@]" +
                                                                       Strings.RequestTypeSupportContent;
        }

        public static string GetDescription(RequestType requestType)
        {
            if (RequestTypeDescriptions.Count < (int)requestType)
                return "";
            return RequestTypeDescriptions[(int)requestType];
        }
    }
}
