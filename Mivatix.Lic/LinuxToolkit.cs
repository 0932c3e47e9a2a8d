/*
 * Linux side of the license calls: native functions fill fixed-size StringBuilder buffers that are
 * then reshaped or parsed, and the clock is set through shell commands. Every member is static, so
 * LicenseManager calls them directly without an instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.Globalization;

namespace Mivatix.Lic {
	public sealed class LinuxToolkit {
		#region Imports
		[DllImport("WOW", EntryPoint = "GetDllVersion", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern void GetDllVersion(StringBuilder str, int strlen);
		[DllImport("WOW", EntryPoint = "GetHardwareID", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern void GetHardwareID(StringBuilder str, int strlen);
		[DllImport("WOW", EntryPoint = "GetIssuedDate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern void GetIssuedDate(StringBuilder str, int strlen);
		[DllImport("WOW", EntryPoint = "GetExpirationDate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern void GetExpirationDate(StringBuilder str, int strlen);
		[DllImport("WOW", EntryPoint = "LoadLicense", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int LoadLicense(string path);
		[DllImport("WOW", EntryPoint = "ValidateTrialKey", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ValidateTrialKey(string path);
		[DllImport("WOW", EntryPoint = "CheckLicense", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CheckLicense(int CategoryId, int ModuleId);
		#endregion

		#region API
		public static string GetHardwareId() {
			// The native call writes into a 16-character buffer; the first 12 characters become
			// three groups of four, so "ABCD1234EFGH" becomes "ABCD-1234-EFGH", and fewer than 12
			// makes Substring throw.
			StringBuilder builder = new StringBuilder(16);
			GetHardwareID(builder, 16);
			string hardwareId = builder.ToString();
			return string.Format("{0}-{1}-{2}", hardwareId.Substring(0, 4), hardwareId.Substring(4, 4), hardwareId.Substring(8, 4));
		}

		public static void SyncSystemTime(System.DateTime gpsUtcTime) {
			// Avoid updating if already close within one hour
			if (Math.Abs((DateTime.UtcNow - gpsUtcTime).TotalHours) < 1) {
				return;
			}

			Process proc = new Process();
			proc.StartInfo = new ProcessStartInfo {
				FileName = "/bin/bash",
				// -u: the time given is UTC, whatever the system time zone.
				Arguments = string.Format("-c \"date -u -s '{0:yyyy-MM-dd HH:mm:ss}'\"", gpsUtcTime),
				UseShellExecute = false,
			};
			// hwclock starts only after date has finished.
			proc.Start();
			proc.WaitForExit();
			// Running hwclock to synchronize Hardware clock
			proc.StartInfo.Arguments = "-c \"hwclock -w\"";
			proc.Start();
			proc.WaitForExit();
			proc.Dispose();
		}

		public static string Version() {
			// Version text is limited to the 10-character buffer passed to the native call.
			StringBuilder builder = new StringBuilder(10);
			GetDllVersion(builder, 10);
			return builder.ToString();
		}

		public static System.DateTime IssueDate() {
			StringBuilder builder = new StringBuilder(10);
			GetIssuedDate(builder, 10);
			// ParseExact with the invariant culture accepts only year-month-day with dashes, which
			// exactly fills the 10-character buffer; any other text throws FormatException.
			return System.DateTime.ParseExact(builder.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		public static System.DateTime ExpireDate() {
			StringBuilder builder = new StringBuilder(10);
			GetExpirationDate(builder, 10);
			return System.DateTime.ParseExact(builder.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
