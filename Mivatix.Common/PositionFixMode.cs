/*
 * Position correction sources, with UNKNOWN at zero as the default.
 */
namespace Mivatix.Common
{
  public enum PositionFixMode
  {
    UNKNOWN = 0,
    SBAS = 1,
    RTK = 2,
    OMNISTAR = 3,
    STARFIRE = 4,
    TERRASTAR = 5,
  }
}
