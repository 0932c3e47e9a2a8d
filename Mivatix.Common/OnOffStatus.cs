/*
 * Byte-backed switch state; NotAvailable takes 255, the largest byte value.
 */
namespace Mivatix.Common
{
  public enum OnOffStatus : byte
  {
    Off = 0,
    On = 1,
    ManualOff = 2,
    NotAvailable = 255, // 0x000000FF
  }
}
