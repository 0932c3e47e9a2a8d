/*
 * Signal output kinds numbered in sequence from NONE at 0 to CAN at 6.
 */
namespace Mivatix.Common
{
  public enum SignalOutType
  {
    NONE = 0,
    FWD = 1,
    LED = 2,
    SSLR = 3,
    SS = 4,
    BEEP = 5,
    CAN = 6,
  }
}
