/*
 * Pressure units as bit flags that can be combined; none equals zero.
 */
namespace Mivatix.Common
{
  using System;

  [Flags]
  public enum PressureUnit
  {
    Bar = 1,
    Psi = 2,
    Pascal = 4,
  }
}
