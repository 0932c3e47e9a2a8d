/*
 * Actuator drive kinds. Values 0 to 5 are implicit; SmarTraxMD jumps to 24 and PwmCentered is 25,
 * the six after count on to PwmDeadband at 31, and Unknown is fixed at 255.
 */
namespace Mivatix.Common
{
    public enum IbsActuatorType : int
    {
        Pwm = 0,
        Dac,
        OnOff,
        RcuSlave,
        EvcSlave,
        StuSlave,
        SmarTraxMD = 24,
        PwmCentered = 25,
        PwmNoLock,
        DacTrack,
        OnOffDeadBand,
        MaxPwmOffDeadBand,
        PwmTrack,
        PwmDeadband,
        Unknown = 255
    }
}
