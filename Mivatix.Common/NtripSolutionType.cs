/*
 * NTRIP solution kinds, with Unknown at zero as the default.
 */
namespace Mivatix.Common
{
  public enum NtripSolutionType
  {
    Unknown = 0,
    VRS = 1,
    PRS = 2,
    NRS = 3,
  }
}
