/*
 * Decides whether an upload's target names a supported application, using the part of Target
 * before the first colon.
 */
using System.Collections.Generic;

namespace ValvoNia.Model
{
    public class SupportedApplications
    {
        private static readonly List<string> SupportedApps = new List<string> { "jira" };

        /// <summary>
        /// Compares case-insensitively: a Target of JIRA:ABC-1 yields JIRA, which matches jira, so
        /// the result is true. A null task or a Target with no colon gives false. The check runs
        /// inside App.ExceptError, and res stays false unless a match is found.
        /// </summary>
        public static bool ContainsSupportedApp(UploadingTask uploadingTask)
        {
            var res = false;

            App.ExceptError(() =>
            {
                if (uploadingTask != null && uploadingTask.Target.Contains(":"))
                {
                    var targetApp = uploadingTask.Target.Split(':')[0];
                    foreach (var supportedApp in SupportedApps)
                    {
                        if (supportedApp.ToLower().Equals(targetApp.ToLower()))
                        {
                            res = true;
                            break;
                        }
                    }
                }
            });
            return res;
        }
    }
}
