/*
 * Control loop kind with explicit int values; Unknown is 0 and P through PID2 run 1 to 4.
 */
namespace Mivatix.Common
{
    public enum ControllerType : int
    {
        Unknown = 0,
        P_Control = 1,
        PI_Control = 2,
        PID_Control = 3,
        PID2_Control = 4
    }
}
