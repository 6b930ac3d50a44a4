namespace ZalnoZo.Helpers
{
	/// <summary>
	/// The regex masks basis class.
	/// Defines some common pathern of regex to be used in Value Converters.
	/// </summary>
	public class RegexMasks
	{
		/// <summary>
		/// Get the regex pattern to check minute values.
		/// </summary>
		public static string MinuteMask
		{
            // Accepts "0" to "59", with one or two digits. The setter ignores its value, so the
            // pattern cannot be changed.
            get {return "^[1-5]{0,1}[0-9]{1}$";}// more than 59 is not allowed: an optional first digit 1 to 5, then one digit 0 to 9
            set {}
		}

        /// <summary>
        /// Get the regex pattern to check device password.
        /// </summary>
        public static string DevicePasswordMask
        {
            // Accepts zero to eight digits. An empty text matches too.
            get { return @"^[0-9]{0,8}?$"; }
            set { }
        }

	}

}
