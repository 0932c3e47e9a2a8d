/*
 * Length units as single-bit flags that can be OR-ed together; no member equals zero, so a default
 * value matches no unit.
 */
namespace Mivatix.Common
{
  using System;

  [Flags]
  public enum LengthUnit
  {
    Meter = 1,
    Centimeter = 2,
    Kilometer = 4,
    Mile = 8,
    Inch = 16, // 0x00000010
    Foot = 32, // 0x00000020
    Yard = 64, // 0x00000040
    Mils = 128, // 0x00000080
  }
}
