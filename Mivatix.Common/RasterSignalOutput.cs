/*
 * Bit flags for two signal outputs; Signal1 | Signal2 gives 3, meaning both.
 */
namespace Mivatix.Common
{
  using System;

  [Flags]
  public enum RasterSignalOutput
  {
    None = 0,
    Signal1 = 1,
    Signal2 = 2,
  }
}
