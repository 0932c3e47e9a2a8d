/*
 * Machine controller kind, with None as 0 and ten controllers numbered 1 to 10 implicitly in
 * declaration order.
 */
namespace Mivatix.Common
{
    public enum IbsMachineControllerType : int
    {
        None = 0,
        Agrifac,
        AmazonePantera,
        DelvanoCommander2,
        AsaLift,
        DeutzFahr,
        MultiToolTrac,
        Claas,
        JCB,
        Xerion,
        CNH
    }
}
