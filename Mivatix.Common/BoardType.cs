/*
 * Board kind, implicitly numbered 0 to 8 in declaration order, so adding members at the end keeps
 * existing numbers.
 */
namespace Mivatix.Common
{
    public enum BoardType : int
    {
        AX10410A = 0,
        HERCULES2,
        CCPILOTXM,
        ACCESUSB,
        BEEPONLY,
        VIPER4,
        CHRIST,
        VIPER4PLUS,
        CHRIST_REVB
    }
}
