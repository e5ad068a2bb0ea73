/*
 * Contract for asynchronously listing the project names on a collaboration server.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evos.Api.Model.Read;
using Evos.Api.CollaborationRepository;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Serialization.Interfaces;
using System.Threading;

namespace Prisarix.CAE.Http.Interfaces;

public interface ICollaborationClient
{
    /// <summary>
    /// The server address is passed on each call, and the token lets the caller abort the request.
    /// </summary>
    Task<List<string>> GetProjects(Uri collaborationServerUrl, CancellationToken cancellationToken);
}
