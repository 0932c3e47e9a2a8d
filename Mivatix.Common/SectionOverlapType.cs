/*
 * Two overlap area kinds; zero, the default value, selects TreatedArea.
 */
namespace Mivatix.Common
{
  public enum SectionOverlapType
  {
    TreatedArea = 0,
    ExclusionArea = 1,
  }
}
