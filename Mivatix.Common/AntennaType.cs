/*
 * Byte-backed antenna selector: Main is 0 and Aux1 is 1.
 */
namespace Mivatix.Common
{
    public enum AntennaType : byte
    {
        Main = 0,
        Aux1
    }
}
