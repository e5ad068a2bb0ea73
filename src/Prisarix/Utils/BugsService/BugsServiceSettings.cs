using System;

namespace Prisarix.Utils.BugsService;

/// <summary>
/// Where the bug report and feedback services are reached. The environment variable
/// <see cref="UrlVariable"/> (a full http(s) address of the service endpoint, e.g.
/// http://localhost:8080/bugz/BugzService.asmx) takes the place of the built-in address, so the
/// reports can be sent to a server on this machine.
/// </summary>
public static class BugsServiceSettings
{
	/// <summary>
	/// The environment variable that holds the service address.
	/// </summary>
	public const string UrlVariable = "PRISARIX_BUGS_SERVICE_URL";

	/// <summary>
	/// The address set in <see cref="UrlVariable"/> when it is an absolute http(s) address; else
	/// <paramref name="defaultUrl"/>.
	/// </summary>
	public static Uri GetServiceUri(string defaultUrl)
	{
		Guard.ThrowIf.Argument.IsNull(defaultUrl, nameof(defaultUrl));

		var configured = Environment.GetEnvironmentVariable(UrlVariable);
		if (!string.IsNullOrWhiteSpace(configured)
		    && Uri.TryCreate(configured!.Trim(), UriKind.Absolute, out var uri)
		    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
		{
			return uri;
		}

		return new Uri(defaultUrl, UriKind.Absolute);
	}
}
