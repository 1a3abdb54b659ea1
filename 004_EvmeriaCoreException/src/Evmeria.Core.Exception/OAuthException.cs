/*
 * An OAuth failure exception built on System.Exception, passing an optional message and inner
 * exception to the base.
 */
using System;

namespace Evmeria.Core.Exception
{
	public class OAuthException:System.Exception
	{
		public OAuthException()
		{
		}

		public OAuthException(string message)
			: base(message)
		{
		}

		public OAuthException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
