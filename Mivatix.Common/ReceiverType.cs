namespace Mivatix.Common
{
  /// <summary>
  /// No member is zero and numbers skip 13, 14, 16 and 17, so a default value matches no receiver.
  /// </summary>
  public enum ReceiverType : byte
  {
    LegacyE = 1,
    PolaRx2 = 2,
    AsteRx2e = 3,
    SmartAG = 4,
    SmartMR10 = 5,
    AgGPS262 = 6,
    FmX = 7,
    HiPerM = 8,
    CsvSimulator = 9,
    NmeaSimulator = 10, // 0x0A
    JohnDeere_RTK = 11, // 0x0B
    JohnDeere_StarFire = 12, // 0x0C
    RTKUnit_Radio = 15, // 0x0F
    AsteRx2eL = 18, // 0x12
    AgStar = 19, // 0x13
    RTKUnit_RealPort = 20, // 0x14
    OEM628 = 21, // 0x15
    AsteRx4 = 22, // 0x16
    Smart6L = 23, // 0x17
    Smart6L_GS = 24, // 0x18
    Smart7 = 25, // 0x19
    Smart7_GS = 26, // 0x1A
  }
}
