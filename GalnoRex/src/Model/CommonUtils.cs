/*
 * Two small static helpers: one reports whether a mutex with the given name already exists, and
 * one pulls the trailing numeric part out of a dotted version string.
 */
using System;
using System.Threading;

namespace GalnoRex.Model
{
    public static class CommonUtils
    {
        public static bool IsMutexOwned(string key)
        {
            try
            {
                // Any exception from OpenExisting, such as a missing name or denied access, makes
                // the result false. A successful open only proves the name exists, and the handle
                // is closed at once.
                Mutex mutex = Mutex.OpenExisting(key);
                mutex.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int extractRevision(string versionStr)
        {
            int revision = -1;
            string revisionStr = versionStr;
            try
            {
                revisionStr = revisionStr.Substring(revisionStr.LastIndexOf(".") + 1);
            }
            catch (Exception)
            { }
            if (!int.TryParse(revisionStr, out revision))
            {
                revision = -1;
            }
            return revision;
        }

     
    }
}
