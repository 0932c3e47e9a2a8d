/*
 * Byte-backed satellite system codes; Unknown at zero is the default.
 */
namespace Mivatix.Common
{
  public enum SatelliteSystem : byte
  {
    Unknown = 0,
    GPS = 1,
    GLONASS = 2,
    Galileo = 3,
    BeiDou = 4,
    SBAS = 5,
    LBand = 6,
  }
}
