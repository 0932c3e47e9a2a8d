/*
 * Declares the enumerations used across the program for Dropbox sync state, export and import
 * formats, copy or delete actions, terminal widths, sort orders and data sources.
 */
namespace WifiManager.Classes
{
	public enum DropboxStatus
	{
		Synchronizing,
		UpToDate,
		NotRunning,
		NotInDropbox,
		SyncProblem
	}

	public enum ExportMode
	{
		SBGuidanceKml,
		ShapefilePolylines,
		ShapefilePolygon
	}

	public enum ImportMode
	{
		SBGuidanceKml,
		TrimbleBoundary,
		TrimbleSwaths,
		AmazoneBoundary,
		JohnDeereBoundary,
		IsoXmlBoundary,
		LanddataBoundary,
		GuidanceLines,
		RavenIniFile,
        JohnDeereGS2GS3,
        RavenABFile
	}

	public enum ProcessAction
	{
		Copy,
		Delete
	}
	
	public enum TerminalWidth
	{
		/// <summary>
		/// Each member's underlying value is the pixel width itself, so casting RES1024 to int
		/// gives 1024.
		/// </summary>
		RES800 = 800,
		RES1024 = 1024
	}
	
	public enum SortMode
	{
		Name,
		Path,
		Date,
	}
	
	public enum Source
	{
		PC,
		USB
	}
}
