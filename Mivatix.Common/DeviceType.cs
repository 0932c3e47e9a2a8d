/*
 * Byte-backed device kind with explicit, gapped values, e.g. Tractor 1, Seeder 32, Plough 96;
 * numbers outside this set name no member.
 */
namespace Mivatix.Common
{
    public enum DeviceType : byte
    {
        Unknown = 0,
        Tractor = 1,
        Track = 2,
        FrontFrees = 16,
        Seeder = 32,
        Fertilizer = 33,
        Sprayer = 34,
        SeederTwin = 64,
        Plough = 96,
        OnlandPlough = 97
    }
}
