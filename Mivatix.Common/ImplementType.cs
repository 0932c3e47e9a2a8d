/*
 * Byte-backed mounting kinds; the zero default is FrontMounted, not a none value.
 */
namespace Mivatix.Common
{
  public enum ImplementType : byte
  {
    FrontMounted = 0,
    RearMounted = 1,
    Trailed = 2,
  }
}
