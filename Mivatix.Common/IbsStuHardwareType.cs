/*
 * Lists hardware kinds as contiguous integer codes from 0 to 19, with None at zero, so a
 * default-initialized field reads as no hardware.
 */
namespace Mivatix.Common
{
  public enum IbsStuHardwareType
  {
    None = 0,
    SBGuidance = 1,
    MTxxxC = 2,
    MTxxxB = 3,
    Agrifac = 4,
    Fendt_VarioGuide = 5,
    MF_AutoGuide_v1 = 6,
    MF_AutoGuide_v2 = 7,
    AmazonePantera = 8,
    AsaLift = 9,
    /// <summary>
    /// The trailing hexadecimal comments restate the decimal value beside them.
    /// </summary>
    DeutzFahr = 10, // 0x0000000A
    MultiToolTrac = 11, // 0x0000000B
    ClaasAtpReady = 12, // 0x0000000C
    JcbFastrac = 13, // 0x0000000D
    XerionAtpReady = 14, // 0x0000000E
    Fendt_VarioGuide_Integrated = 15, // 0x0000000F
    SauerDanfoss_PVED_CLS = 16, // 0x00000010
    MF_SmartTouch = 17, // 0x00000011
    OEM = 18, // 0x00000012
    DeutzFahr_PVED_CLS = 19, // 0x00000013
  }
}
