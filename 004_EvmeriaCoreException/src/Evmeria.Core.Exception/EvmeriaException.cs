/*
 * A general application exception built straight on System.Exception, passing an optional message
 * and inner exception to the base.
 */
using System;

namespace Evmeria.Core.Exception
{
	public class EvmeriaException:System.Exception
	{
		public EvmeriaException()
		{
		}

		public EvmeriaException(string message)
			: base(message)
		{
		}

		public EvmeriaException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
