/*
 * Decides which features the program may use by delegating to WindowsToolkit or LinuxToolkit,
 * chosen once at construction. LoadLicenseFile must run first. It resets and fills the shared
 * state that HasActivation and the properties read: the validity flags, RemainingDays, the error
 * texts and AccuracyLevelUnlock. While Active is false, loading is skipped and every activation
 * check succeeds.
 */
using System;
using Mivatix.Common;

namespace Mivatix.Lic {
	public sealed class LicenseManager {
	
		public LicenseManager() {
			isWindows = MivatixEnvironment.RunningPlatform == MivatixEnvironment.Platform.Windows;
		}

		public string GetHardwareId() {
			return isWindows ? WindowsToolkit.GetHardwareId() : LinuxToolkit.GetHardwareId();
		}

		/// <exception cref="Exception">if license is completely invalid</exception>
		public void LoadLicenseFile(string licenseFile, string trialKey) {
			if (!Active) {
				return;
			}
			// Everything is reset so an earlier call cannot leak into this one; because
			// ValidTrialKey is false here, HasActivation inside checkAccuracyLevel answers from
			// the file's entitlements alone.
			RemainingDays = 0;
			HasLicenseFile = true;
			ValidTrialKey = false;
			ValidLicenseFile = false;
			int licenseResult = isWindows ? WindowsToolkit.LoadLicense(licenseFile) : LinuxToolkit.LoadLicense(licenseFile);
			switch (licenseResult) {
				case 0:
					LicenseFileError = "-";
					// Must precede checkAccuracyLevel, since HasActivation refuses everything
					// while RemainingDays is 0.
					checkExpirationDate();
					checkAccuracyLevel();
					ValidLicenseFile = true;
					break;
				case 2:
					HasLicenseFile = false;
					LicenseFileError = "File does not exist";
					break;
				case 30:
					LicenseFileError = "Error while reading file";
					break;
				case 300:
					LicenseFileError = "Hardware ID mismatch";
					break;
				default:
					LicenseFileError = string.Format("Unknown error: {0}", licenseResult);
					break;
			}
			// The trial key is checked even after a valid file; a positive day count replaces
			// RemainingDays and unlocks RTK regardless of the file's level.
			int trialResult = isWindows ? WindowsToolkit.ValidateTrialKey(trialKey) : LinuxToolkit.ValidateTrialKey(trialKey);
			if (trialResult == -2) {
				TrialKeyError = "Trial key is invalid";
			} else if (trialResult <= 0) {
				TrialKeyError = "Trial key has expired";
			} else {
				ValidTrialKey = true;
				RemainingDays = trialResult;
				TrialKeyError = "-";
				AccuracyLevelUnlock = AccuracyLevel.RTK;
			}
			if (!ValidLicenseFile && !ValidTrialKey) {
				throw new Exception("Failed to load software license!");
			}
		}

		public bool SyncSystemTime(DateTime gpsUtcTime) {
			// GPS sends a valid date just before 1st of Jan 2000, so we check against that date
			// invalid dates will be returned as 31st December 1979
			if (gpsUtcTime.Year < 2000) {
				return false;
			}
			if (isWindows) {
				WindowsToolkit.SyncSystemTime(gpsUtcTime);
			} else {
				LinuxToolkit.SyncSystemTime(gpsUtcTime);
			}
			return true;
		}

		public bool HasActivation(CategoryId Category, object Module) {
			int state;
			if (!Active) {
				return true;
			}
			if (ValidTrialKey) {
				return true;
			}
			// With no valid trial, RemainingDays of 0 denies everything without asking the native
			// library; this covers a file that was never loaded, failed to load or has expired and
			// been clamped to 0.
			if (RemainingDays == 0) {
				return false;
			}
			try {
				// Unboxing Module to int fails for null or non-int-based values; that exception,
				// like any from the native call, is logged and yields false, while any nonzero
				// native result counts as granted.
				state = isWindows ? WindowsToolkit.CheckLicense((int)Category, (int)Module) : LinuxToolkit.CheckLicense((int)Category, (int)Module);
				return Convert.ToBoolean(state);
			} catch (Exception e) {
				Console.WriteLine("Exception: " + e.Message);
			}
			return false;
		}

		private void checkExpirationDate() {
			System.DateTime issueDate = isWindows ? WindowsToolkit.IssueDate() : LinuxToolkit.IssueDate();
			System.DateTime expireDate = isWindows ? WindowsToolkit.ExpireDate() : LinuxToolkit.ExpireDate();
			if (!expireDate.Equals(issueDate)) {
				// Whole days left, truncated: a license expiring at midnight ten days after
				// today's date, checked at noon, gives 9 days 12 hours, so 9; past dates clamp to
				// 0.
				RemainingDays = Math.Max((int)(expireDate.Subtract(System.DateTime.Now).Days), 0);
			} else {
				RemainingDays = 999;
			}
		}

		private void checkAccuracyLevel() {
			if (HasActivation(CategoryId.AccuracyLevel, AccuracyLevel.SBAS)) {
				AccuracyLevelUnlock = AccuracyLevel.SBAS;
			} else if (HasActivation(CategoryId.AccuracyLevel, AccuracyLevel.PPP)) {
				AccuracyLevelUnlock = AccuracyLevel.PPP;
			} else {
				AccuracyLevelUnlock = AccuracyLevel.RTK;
			}
		}

		#region Properties / Fields
		private readonly bool isWindows;

		public bool Active { get; set; }

		public bool HasLicenseFile { get; private set; }

		public bool Valid {
			get {
				return ValidLicenseFile || ValidTrialKey;
			}
		}

		public bool ValidLicenseFile { get; private set; }

		public bool ValidTrialKey { get; private set; }

		public int RemainingDays { get; private set; }

		public string LicenseFileError { get; private set; }

		public string TrialKeyError { get; private set; }

		public string Version {
			get {
				return isWindows ? WindowsToolkit.Version() : LinuxToolkit.Version();
			}
		}

		public AccuracyLevel AccuracyLevelUnlock { get; private set; }
		#endregion
	}
}
