/*
 * Keyboard input kinds; zero, the default value, selects AlphaNumeric.
 */
namespace Mivatix.Common
{
  using System;

  public enum KeyboardType
  {
    AlphaNumeric = 0,
    Numeric = 1,
    Decimal = 2,
  }
}
