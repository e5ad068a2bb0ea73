/*
 * Fetches the project list, as strings, from a collaboration server through the base class's JSON
 * GET.
 */
using Prisarix.CAE.Http.Interfaces;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.Http
{
	[Component]
	public sealed class CollaborationClient : ApiClientBase, ICollaborationClient
	{
		public CollaborationClient(IHttpFactory httpFactory)
			: base(httpFactory)
		{
		}

		public async Task<List<string>> GetProjects(
			Uri collaborationServerUrl,
			CancellationToken cancellationToken)
		{
			Guard.ThrowIf.Argument.IsNull(collaborationServerUrl, nameof(collaborationServerUrl));

			// Resolved relative to the base: with a trailing slash the path is appended after the
			// base path, and without one the base's last path segment is replaced.
			var uri = new Uri(collaborationServerUrl, "api/Projects");
			var projects = await GetAsync<List<string>>(uri, cancellationToken);

			return projects;
		}
	}
}
