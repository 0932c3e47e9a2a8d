/*
 * Application kind with explicit int values 0 to 3, from Spraying to Slurry.
 */
namespace Mivatix.Common
{
    public enum ApplicationType : int
    {
        Spraying = 0,
        Fertilizing = 1,
        Seeding = 2,
        Slurry = 3
    }
}
