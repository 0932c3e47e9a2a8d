/*
 * Selectable input sources: None at 0, GpsSpeed at 1, then AnalogInput1 to AnalogInput8 at 2
 * through 9, so AnalogInputN equals N plus 1.
 */
namespace Mivatix.Common
{
  public enum VariableInputField
  {
    None = 0,
    GpsSpeed = 1,
    AnalogInput1 = 2,
    AnalogInput2 = 3,
    AnalogInput3 = 4,
    AnalogInput4 = 5,
    AnalogInput5 = 6,
    AnalogInput6 = 7,
    AnalogInput7 = 8,
    AnalogInput8 = 9,
  }
}
