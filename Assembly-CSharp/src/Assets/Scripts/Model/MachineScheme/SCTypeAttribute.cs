/*
 * Lists attribute kinds with implicit values counted from zero in declaration order, so Undefined
 * is the default and inserting or reordering members shifts every later value.
 */
using Newtonsoft.Json;

namespace Assets.Scripts.Model.MachineScheme
{
    public enum SCTypeAttribute
    {
        Undefined,
        Parent,
	    Expanded,
	    Enabled,
	    VisToolHolderID,
        IsConnector,
        IsTemplatedTBS,
	    InchDefaultValue,
        Use3DModelColors,
        IsCalibrated,
        IsFixedLocation,
        RealLimitValue,
        IsClamp,
        DefaultClampID,
        IsMainSelectedRobot,
        Visible,
        ViewGroupID,
    }
}
