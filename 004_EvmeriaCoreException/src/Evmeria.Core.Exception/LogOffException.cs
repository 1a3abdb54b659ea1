/*
 * A logoff failure exception, built with or without a message.
 */
using System;

namespace Evmeria.Core.Exception
{
	public class LogOffException:System.Exception
	{
		public LogOffException()
		{
		}

		public LogOffException(string message)
			: base( message )
		{
		}

	}
}
