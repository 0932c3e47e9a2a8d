/*
 * Windows side of the license calls: native functions return pointers to ANSI strings, which are
 * copied into managed strings and then reshaped or parsed, while the clock is set through
 * kernel32. LicenseManager picks this class or LinuxToolkit on each call, and both expose the same
 * static method names.
 */
using System;
using System.Runtime.InteropServices;


namespace Mivatix.Lic {
	public sealed class WindowsToolkit {
		#region Imports
		/// <summary>Loads a software license file and validates the hardware ID.</summary>
		/// <param name="path">Path to an existing license file.</param>
		/// <returns>
		/// 0: License valid, 1: Invalid license, 
		/// 2: Missing file, 30: Failed to read file,
		/// 300: Hardware ID mismatch.
		/// </returns>
		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int LoadLicense(string path);

		/// <summary>Validates and loads the existing trial key.</summary>
		/// <param name="path">The trial key in the form XXXXXXXX.</param>
		/// <returns>
		/// >0: Remaining trial days, 0: Trial has expired, -2: Trial key is invalid
		/// </returns>
		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ValidateTrialKey(string path);

		/// <summary>
		/// Returns an int that LicenseManager treats as a boolean, where nonzero means the category
		/// and item are licensed.
		/// </summary>
		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CheckLicense(int CategoryId, int ModuleId);

		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int CheckExpiration(int CategoryId, int ModuleId);

		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr GetHardwareID();

		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr GetIssuedDateTime();

		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr GetExpirationDateTime();

		[DllImport("WOW.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr GetDllVersion();

		[DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
		private static extern void Win32GetSystemTime(ref SystemTime sysTime);

		[DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
		private static extern bool Win32SetSystemTime(ref SystemTime sysTime);

		#endregion

		#region API
		public static string GetHardwareId() {
			try {
				IntPtr strPtr = GetHardwareID();
				string hardwareId = Marshal.PtrToStringAnsi(strPtr);
				return string.Format("{0}-{1}-{2}", hardwareId.Substring(0, 4), hardwareId.Substring(4, 4), hardwareId.Substring(8, 4));
			} catch (Exception) {
				// Unlike the Linux version, any failure above, such as a null pointer or fewer
				// than 12 characters, is caught, and this fixed string is returned instead of an
				// exception.
				return "0000-0000-0000";
			}
		}

		public static void SyncSystemTime(System.DateTime gpsUtcTime) {
			// SetSystemTime takes UTC, so the GPS time is passed unchanged; the constructor drops
			// milliseconds.
			SystemTime syncTime = new SystemTime(gpsUtcTime);
			SystemTime noSyncTime = new SystemTime();
			Win32GetSystemTime(ref noSyncTime);

			// requires Windows SE_SYSTEMTIME_NAME privilege
			Win32SetSystemTime(ref syncTime);
		}

		public static string Version() {
			IntPtr strPtr = GetDllVersion();
			return Marshal.PtrToStringAnsi(strPtr);
		}

		public static System.DateTime IssueDate() {
			IntPtr strPtr = GetIssuedDateTime();
			// DateTime.Parse uses the current culture, unlike the fixed format on Linux, so the
			// native text must be readable under the machine's date settings.
			return System.DateTime.Parse(Marshal.PtrToStringAnsi(strPtr));
		}

		public static System.DateTime ExpireDate() {
			IntPtr strPtr = GetExpirationDateTime();
			return System.DateTime.Parse(Marshal.PtrToStringAnsi(strPtr));
		}
		#endregion

		#region Internals
		/// <summary>
		/// The field order matches the Win32 SYSTEMTIME layout of eight 16-bit values, sequential
		/// by default for a struct, which the kernel32 calls read and write by reference.
		/// </summary>
		struct SystemTime {
			private UInt16 Year;
			private UInt16 Month;
			private UInt16 DayOfWeek;
			private UInt16 Day;
			private UInt16 Hour;
			private UInt16 Minute;
			private UInt16 Second;
			private UInt16 Millisecond;

			public SystemTime(DateTime dt) {
				Hour = (UInt16)dt.Hour;
				Minute = (UInt16)dt.Minute;
				Second = (UInt16)dt.Second;
				Millisecond = 0;
				Day = (UInt16)dt.Day;
				// The DayOfWeek cast gives Sunday 0 through Saturday 6, the same numbering
				// SYSTEMTIME uses.
				DayOfWeek = (UInt16)dt.DayOfWeek;
				Month = (UInt16)dt.Month;
				Year = (UInt16)dt.Year;
			}
		}
		#endregion
	}
}
