/*
 * Guidance kinds. Apart from None at 0, each value is a distinct power of two, one bit each from 1
 * up to 131072, so values can be combined with bitwise OR into one int mask, though the enum
 * carries no Flags attribute.
 */
namespace Mivatix.Common
{
    public enum GuidanceType : int
    {
        None = 0,
        Auto = 1,
        SideShift = 2,
        Plough = 4,
        Track = 8,
        Disk = 16,
        Disk_CAN = 32,
        Grader = 64,
        Auto_CAN = 128,
        OnlandPlough = 256,
        Drainage = 512,
        SideShift_CAN = 1024,
        Plough_CAN = 2048,
        Grader_CAN = 4096,
        OnlandPlough_CAN = 8192,
        SteeringAssist = 16384,
        PassiveImplement = 32768,
        DualAxle = 65536,
        Drainage_CAN = 131072
    }
}
