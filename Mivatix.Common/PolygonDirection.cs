/*
 * Polygon winding orders, with Unknown at zero as the default.
 */
namespace Mivatix.Common
{
  public enum PolygonDirection
  {
    Unknown = 0,
    Clockwise = 1,
    CounterClockwise = 2,
  }
}
