/*
 * External event kinds, numbered implicitly from None at 0 in declaration order, so
 * FwdButtonPressed is 1 and Reset_OffsetD_TractorAndImplement, the last, is 24. Inserting or
 * moving a member renumbers everything after it, which changes the meaning of any value already
 * held as an int.
 */
namespace Mivatix.Common
{
    public enum ExtEventType : int
    {
        None = 0,
        FwdButtonPressed,
        AutoSteerSwitch_Tractor,
        StopButtonPressed,
        OperationModeChanged,
        ReverseDriving,
        AutoSteerSwitch_Implement,
        SteeringModeStatus,
        MainValveSwitch,
        ManualSteering_Left,
        ManualSteering_Right,
        ManualSteering_Center,
        Incr_OffsetD_Tractor,
        Decr_OffsetD_Tractor,
        Incr_OffsetD_Implement,
        Decr_OffsetD_Implement,
        Reset_OffsetD_Tractor,
        Reset_OffsetD_Implement,
        OffsetD_Tractor,
        OffsetD_Implement,
        GuidanceLine_Nudge,
        OperatorSeatSwitch,
        GuidanceLine_Center,
        OffsetD_TractorAndImplement,
        Reset_OffsetD_TractorAndImplement
    }
}
