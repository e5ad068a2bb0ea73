/*
 * Wraps a failure in the Open XML Word session, keeping the inner exception's message.
 */
using System;

namespace Prisarix.ReportGenerator.Data
{
	public sealed class OpenXmlSessionException : System.Exception
	{
		public OpenXmlSessionException()
		{
			
		}


		public OpenXmlSessionException(Exception e) : base(e.Message, e)
		{
			
		}
	}
}
