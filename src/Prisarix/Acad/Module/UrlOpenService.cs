/*
 * Opens a URL through the system shell; the Uri constructor rejects relative or malformed strings
 * before any process starts.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Utils;

using System.Diagnostics;

namespace Prisarix.Acad.Module;

[Component(typeof(IUrlOpenService))]
public sealed class UrlOpenService : IUrlOpenService
{
	public void Open([NotNull] string url)
	{
		Guard.ThrowIf.Argument.IsNull(url, nameof(url));
		
		ProcessStartInfo psi = new ProcessStartInfo(new Uri(url, UriKind.Absolute).ToString())
		{
			UseShellExecute = true
		};
		Process.Start(psi);
	}
}
