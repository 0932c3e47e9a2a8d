/*
 * Byte-backed steering layouts numbered implicitly from zero, so TwoWheel is 0 and
 * FourWheelArticulated is 4.
 */
namespace Mivatix.Common
{
  public enum SteeringStatus : byte
  {
    TwoWheel,
    FourWheelFixed,
    FourWheelVariable,
    FourWheelCrab,
    FourWheelArticulated,
  }
}
