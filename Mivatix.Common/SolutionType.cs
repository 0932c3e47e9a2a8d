namespace Mivatix.Common
{
  /// <summary>
  /// Byte-backed positioning solution codes; values 7 to 9 are skipped, and Unknown takes 255.
  /// </summary>
  public enum SolutionType : byte
  {
    NoPVT = 0,
    GPS = 1,
    DGPS = 2,
    RTK_Float = 3,
    RTK_Fixed = 4,
    PPP = 5,
    SBAS = 6,
    SF1 = 10, // 0x0A
    SF2 = 11, // 0x0B
    RTK_X = 12, // 0x0C
    Unknown = 255, // 0x000000FF
  }
}
