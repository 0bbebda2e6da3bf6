using System;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Utils.Common
{
	/// <summary>
	/// Hands out loggers from the one logger factory of the library, which writes to the console.
	/// </summary>
	public static class AppLogger
	{
		private static readonly ILoggerFactory m_loggerFactory = LoggerFactory.Create(builder => builder.AddConsole());

		/// <summary>
		/// Creates a logger named after the given type.
		/// </summary>
		public static ILogger CreateLogger(Type type)
		{
			return m_loggerFactory.CreateLogger(type);
		}
	}
}
