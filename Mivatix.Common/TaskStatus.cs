/*
 * Task recording states, with Unknown at zero as the default.
 */
namespace Mivatix.Common
{
  public enum TaskStatus
  {
    Unknown = 0,
    Stopped = 1,
    Recording = 2,
    Pauzed = 3,
  }
}
