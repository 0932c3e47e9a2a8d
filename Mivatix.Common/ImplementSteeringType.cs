/*
 * Implement steering kinds; zero, and so any unset value, is None.
 */
namespace Mivatix.Common
{
  public enum ImplementSteeringType
  {
    None = 0,
    Sideshift = 1,
    Drawbar = 2,
    Wheel = 3,
    Disk = 4,
  }
}
