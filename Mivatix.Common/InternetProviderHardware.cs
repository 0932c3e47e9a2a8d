/*
 * Internet provider hardware choices, with None at zero as the default.
 */
namespace Mivatix.Common
{
  public enum InternetProviderHardware
  {
    None = 0,
    GeoConnect = 1,
    SlingshotFieldHub = 2,
    WiFi = 3,
    DualDigi = 4,
  }
}
