/*
 * CAN interface maker, with UNKNOWN as 0 and the rest numbered 1 to 8 in order.
 */
namespace Mivatix.Common
{
    public enum CanManufacturer : int
    {
        UNKNOWN = 0,
        PEAK,
        VECTOR,
        CCPILOT,
        LAWICEL,
        SBGCAN,
        VIPER4,
        SOCKET,
        SYSTEC
    }
}
