namespace Mivatix.Common {
	
	/// <summary>
	/// Possible types of units.
	/// </summary>
	public enum UnitType {
		/// <summary>
		/// Hectare.
		/// </summary>
		HA,

		/// <summary>
		/// Are.
		/// </summary>
		ARE,

		/// <summary>
		/// Square metre.
		/// </summary>
		MSQR,

		/// <summary>
		/// Square rod.
		/// </summary>
		RSQR
	}
}
