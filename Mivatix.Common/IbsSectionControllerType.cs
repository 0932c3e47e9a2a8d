/*
 * Section controller kind, with None as 0 and three controllers as 1 to 3.
 */
namespace Mivatix.Common
{
    public enum IbsSectionControllerType : int
    {
        None = 0,
        SmartSwitch,
        Agrifac,
        AgrifacMilan
    }
}
