/*
 * Steering drive kinds; zero, the default value, selects Digital_OnOff.
 */
namespace Mivatix.Common
{
  public enum SteeringType
  {
    Digital_OnOff = 0,
    Analog_OnOff = 1,
    Analog_Prop = 2,
  }
}
