/*
 * Speed units as single-bit flags that can be combined; no member is zero, so a default value
 * matches no unit.
 */
namespace Mivatix.Common
{
  using System;

  [Flags]
  public enum SpeedUnit
  {
    MeterPerSecond = 1,
    MeterPerHour = 2,
    KilometerPerHour = 4,
    MilePerHour = 8,
    InchPerHour = 16, // 0x00000010
    InchPerSecond = 32, // 0x00000020
    FeetPerHour = 64, // 0x00000040
  }
}
