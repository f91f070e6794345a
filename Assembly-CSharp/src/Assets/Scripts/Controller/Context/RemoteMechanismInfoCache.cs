/*
 * Base for per-mechanism caches stored as JSON files. LastUpdate records the remote timestamp the
 * data matches; SaveCache writes the whole object into the mechanism's cache folder and LoadCache
 * reads it back. Both log errors instead of throwing.
 */
using Assets.Scripts.Controller.Common;
using Newtonsoft.Json;
using System.IO;
using System.Text;

namespace Assets.Scripts.Controller.Context
{
    public class RemoteMechanismInfoCache
    {
        public long LastUpdate;

        public RemoteMechanismInfoCache(long lastUpdate)
        {
            LastUpdate = lastUpdate;
        }

        /// <summary>
        /// Any difference counts as outdated, including an older current value; only equal stamps
        /// mean the cache is usable.
        /// </summary>
        public bool IsOutDated(long current)
        {
            return (current != LastUpdate);
        }

        public void SaveCache(RemoteMechanismInfo mechInfo, string fileName)
        {
            try
            {
                // The stamp is taken from mechInfo before serializing, so the file stores the
                // timestamp it was saved for. The path is the folder string followed directly by
                // fileName.
                LastUpdate = mechInfo.LastUpdate;
                File.WriteAllText(MechanismsLibraryContext.Instance.GetMechanismCacheFolder(mechInfo) + fileName, JsonConvert.SerializeObject(this));
            }
            catch (System.Exception ex)
            {
                MLogger.Error(ex);
            }
        }
        /// <summary>
        /// Returns default(T), which is null for classes, when the file is missing or when reading
        /// or parsing fails.
        /// </summary>
        public static T LoadCache<T>(RemoteMechanismInfo mechInfo, string fileName)
        {
            try
            {
                string path = MechanismsLibraryContext.Instance.GetMechanismCacheFolder(mechInfo) + fileName;

                if (File.Exists(path))
                    return JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8));
            }
            catch (System.Exception ex)
            {
                MLogger.Error(ex);
            }

            return default;
        }

        /// <summary>
        /// Lets code write if (cache) as a null check.
        /// </summary>
        public static implicit operator bool(RemoteMechanismInfoCache cache) => cache != null;
    }
}
