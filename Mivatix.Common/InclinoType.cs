/*
 * Byte-backed inclinometer kinds; a default-initialized value reads as AccuStar.
 */
namespace Mivatix.Common
{
  public enum InclinoType : byte
  {
    AccuStar = 0,
    Meas = 1,
  }
}
