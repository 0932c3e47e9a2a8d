/*
 * Raster reference points; zero, the default value, selects MainGPS.
 */
namespace Mivatix.Common
{
  public enum RasterReference
  {
    MainGPS = 0,
    AuxGPS = 1,
    RearDRP = 2,
    FrontDRP = 3,
  }
}
