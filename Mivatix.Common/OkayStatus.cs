/*
 * Byte-backed status with Error and NotAvailable beside plain No and Yes.
 */
namespace Mivatix.Common
{
  public enum OkayStatus : byte
  {
    No = 0,
    Yes = 1,
    Error = 2,
    NotAvailable = 3,
  }
}
