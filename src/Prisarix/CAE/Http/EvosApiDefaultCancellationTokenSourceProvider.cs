/*
 * Each call creates a new cancellation source whose token cancels itself 600 seconds (ten minutes)
 * after creation.
 */
using Prisarix.CAE.Http.Interfaces;
using Prisarix.Utils;
using System;
using System.Threading;

namespace Prisarix.CAE.Http
{
	[Component]
	public sealed class EvosApiDefaultCancellationTokenSourceProvider : IEvosApiDefaultCancellationTokenSourceProvider
	{
		private const int DefaultTimeoutSeconds = 600;

		public CancellationTokenSource CreateDefaultTokenSource()
		{
			return new CancellationTokenSource(TimeSpan.FromSeconds(DefaultTimeoutSeconds));
		}
	}
}
