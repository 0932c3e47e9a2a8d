/*
 * Look-ahead modes; zero, the default value, selects Fixed.
 */
namespace Mivatix.Common
{
  public enum LookAheadType
  {
    Fixed = 0,
    Adaptive = 1,
    Predictive = 2,
  }
}
