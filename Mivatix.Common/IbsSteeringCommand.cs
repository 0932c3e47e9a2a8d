/*
 * Steering command: DoNotSteer is 0, AutoSteer 1, then ManualSteerLeft, ManualSteerRight and
 * ManualCenter as 2 to 4.
 */
namespace Mivatix.Common
{
    public enum IbsSteeringCommand : int
    {
        DoNotSteer = 0,
        AutoSteer,
        ManualSteerLeft,
        ManualSteerRight,
        ManualCenter
    }
}
