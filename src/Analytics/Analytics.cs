using UnityEngine;

#region Common
namespace Analytics
{
    /// <summary>
    /// Log level. Log messages depending on log level.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Log nothing.
        /// </summary>
        None      = 0,
        /// <summary>
        /// Log only critical messages (warnings and errors).
        /// </summary>
        CriticalOnly = 1,
        /// <summary>
        /// Debug level intended for app development.
        /// </summary>
        Debug   = 2,
        /// <summary>
        /// The highest level. Values rise with verbosity, starting at None = 0.
        /// </summary>
        All     = 3
    }

	/// <summary>
	/// The default value is None, because it is 0.
	/// </summary>
	public enum UserGender {
		None	= 0,	
		Male	= 1,	
		Female	= 2
	}

    /// <summary>
    /// The default value of this enum is Failed, because Failed is 0.
    /// </summary>
    public enum EventRecordStatus
    {
        Failed = 0,
        Recorded = 1,
        UniqueCountExceeded = 2,
        ParamsCountExceeded = 3,
        LogCountExceeded = 4,
        LoggingDelayed = 5
    }
}
#endregion
