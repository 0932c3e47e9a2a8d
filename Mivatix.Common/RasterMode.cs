/*
 * Raster layout modes; zero, the default value, selects Rectangle.
 */
namespace Mivatix.Common
{
  public enum RasterMode
  {
    Rectangle = 0,
    Triangle = 1,
    PlotSeeding = 2,
    FromFile = 3,
    DoubleGrid = 4,
  }
}
