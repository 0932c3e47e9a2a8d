/*
 * Radio kinds on power-of-two values, with Unknown at zero.
 */
namespace Mivatix.Common
{
  public enum RadioType
  {
    Unknown = 0,
    Satel_3ASrm = 1,
    PDL = 2,
    NTRIP = 4,
    Satel_M3_TR1 = 8,
    ADL_Foundation = 16, // 0x00000010
  }
}
