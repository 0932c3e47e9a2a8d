/*
 * Temperature units as combinable bit flags; no member equals zero.
 */
namespace Mivatix.Common
{
  using System;

  [Flags]
  public enum TemperatureUnit
  {
    Celcius = 1,
    Fahrenheit = 2,
    Kelvin = 4,
  }
}
