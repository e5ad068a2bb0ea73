/*
 * Service contract for a repository on a server, addressed by server URL, project and branch:
 * listing levels, importing a data stream and pushing it, and preparing a local repository with
 * optional checkout.
 */
using System.Collections.Generic;
using System.IO;
using Eldeza.Api.Model.Models;
using Evos.Api.Model.Output;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface ICollabRepositoryService
    {
        ResultWithData<List<EldezaLevelLocation>> GetLevels(string serverUrl, string projectName, string branchName);

        ResultOutput ImportAndPush(string serverUrl, string projectName, string branchName, Stream dataStream);

        IConcurrentRepository PrepareRepository(
            string serverUrl,
            string projectName,
            string branchName,
            ResultOutput result,
            bool doCheckout = true);

        string GetRepoFilePath(string projectName);
    }
}
