/*
 * Message kinds on distinct bit values, so they can be OR-ed into one mask; None is zero.
 */
namespace Mivatix.Common
{
  public enum ScmMessageType
  {
    None = 0,
    PositionMain = 1,
    AttitudeMain = 2,
    SBGuidanceStatus = 4,
    RasterStatus = 8,
    GpsStatus = 16, // 0x00000010
  }
}
