/*
 * Reasons that engaging can fail. None is 0 and MaxSpeedExceeded is explicitly 1; the rest count
 * on implicitly, so FixUnavailable is 2 and HeightNotInitialized, the last, is 21.
 */
namespace Mivatix.Common
{
    public enum EngageErrorType : int
    {
        None = 0,
        MaxSpeedExceeded = 1,
        FixUnavailable,
        InvalidActiveOperation,
        SensorboxDisabled,
        MainSteeringDisengaged,
        InvalidTrackSpacing,
        IbsSteeringNotReady,
        IbsSteeringDisengage,
        InvalidLicense,
        InvalidSteeringMode,
        DynamIQNotAvailable,
        InvalidStuType,
        DeviceNotReady,
        SoftwareUpgradeRequired,
        OperatorNotPresent,
        InvalidAccuracyUnlock,
        UseExternalSignal,
        InvalidActuatorPower,
        OfftrackHeadingThresholdExceeded,
        DrivingInReverse,
        HeightNotInitialized
    }
}
