/*
 * Arc direction and X/Y/Z axis enums used by the circular motion former.
 */
namespace TallaRex
{
    public enum TNCCircularMode
    {
        cmCW,			//Circular Clock-wise
	    cmCCW			//Circular Counter-Clock-wise
    }

    public enum TNCAxisType
    {
        axX = 1,
        axY = 2,
        axZ = 3,
    }
}
