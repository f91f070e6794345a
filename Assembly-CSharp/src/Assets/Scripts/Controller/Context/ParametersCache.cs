/*
 * Holds a cached list of mechanism parameters, stamped with the LastUpdate value inherited from
 * RemoteMechanismInfoCache.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Controller.Context
{
    public class ParametersCache : RemoteMechanismInfoCache
    {
        public List<MechanismParameter> Parameters;

        public ParametersCache(long lastUpdate, List<MechanismParameter> parameters) : base(lastUpdate)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Refills the existing list in place, so code that holds the Parameters reference sees the
        /// new items.
        /// </summary>
        public void SetNewParameters(long lastUpdate, List<MechanismParameter> parameters)
        {
            LastUpdate = lastUpdate;

            Parameters.Clear();
            Parameters.AddRange(parameters);
        }
    }
}
