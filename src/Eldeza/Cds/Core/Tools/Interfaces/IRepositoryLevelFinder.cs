/*
 * Contract returning the level locations found in the repository at a path.
 */
using System.Collections.Generic;
using Eldeza.Api.Model.Models;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface IRepositoryLevelFinder
    {
        List<EldezaLevelLocation> GetLevels(string repositoryPath);
    }
}
