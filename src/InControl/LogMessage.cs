/*
 * Pairs a log message's text with its severity: info, warning or error.
 */
namespace InControl
{
	#pragma warning disable 1591

	public enum LogMessageType : int
	{
		Info,
		Warning,
		Error
	}


	public struct LogMessage
	{
		public string         text;
		public LogMessageType type;
	}

	#pragma warning restore 1591
}
