/*
 * Byte-backed operating modes; zero, the default value, means Manual.
 */
namespace Mivatix.Common
{
  public enum OperationStatus : byte
  {
    Manual = 0,
    Auto = 1,
    Disabled = 2,
  }
}
