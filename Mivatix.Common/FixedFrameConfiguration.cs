/*
 * Fixed frame layout choices, implicitly numbered 0 to 3 from LeftRight to RearFront.
 */
namespace Mivatix.Common
{
    public enum FixedFrameConfiguration : int
    {
        LeftRight = 0,
        RightLeft,
        FrontRear,
        RearFront
    }
}
