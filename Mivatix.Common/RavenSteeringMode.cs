/*
 * Byte-backed steering modes, with Off at zero as the default.
 */
namespace Mivatix.Common
{
  public enum RavenSteeringMode : byte
  {
    Off = 0,
    LineAcquistion = 1,
    Online = 2,
    DecimeterMode = 3,
  }
}
