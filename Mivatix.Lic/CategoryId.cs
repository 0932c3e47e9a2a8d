/*
 * Numeric identifiers passed to the native license check: CategoryId selects a category, and the
 * other enums give item numbers within it, each starting at 1.
 */
namespace Mivatix.Lic {
	public enum CategoryId {
		Hardware = 1,
		Modules,
		Guidance,
		Gadgets,
		AccuracyLevel
	}
	public enum AccuracyLevel {
		SBAS = 1,
		PPP,
		RTK
	}
	public enum ModuleId {
		Registration = 1,
		Raster,
		PlotSeeding,
		SmartControl,
		SmartRemote,
		VariableRateApplication,
		SectionControl,
		SectionRegistration,
		SerialCommunications,
		WeatherSensor
	}
	public enum GuidanceId {
		Tractor = 1,
		Track,
		SideShift,
		Plough,
		Disk,
		Grader,
		OnlandPlough,
		Isobus,
		Drainage,
		PassiveImplement
	}
	public enum GadgetId {
		WeatherReport = 1
	}
}
