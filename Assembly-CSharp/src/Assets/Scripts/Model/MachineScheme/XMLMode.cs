/*
 * Three modes numbered 0 to 2 by declaration order, so IsSCType is the default.
 */
namespace Assets.Scripts.Model.MachineScheme
{
    public enum XMLMode
    {
        IsSCType,
        IsObject,
        IsText,
    }
}
