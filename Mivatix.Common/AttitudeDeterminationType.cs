/*
 * Attitude determination kind, numbered implicitly 0 to 3 starting from None.
 */
namespace Mivatix.Common
{
    public enum AttitudeDeterminationType : int
    {
        None = 0,
        ObroRix_INS,
        DynamIQ,
        Fixed_Frame
    }
}
