using System;
using Eldeza.Api.Repository.VCS;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.Repository;

/// <summary>
/// Gives the version control of an open repository.
/// </summary>
public static class ApiRepositoryVCSControllerFactory
{
    /// <summary>
    /// The version control of <paramref name="repository"/>: a repository under version control is
    /// its own controller.
    /// </summary>
    /// <exception cref="NotSupportedException">The repository is not under version control.</exception>
    public static IApiRepositoryVCSController CreateVCSController(IConcurrentRepository repository)
    {
        if (repository == null) throw new ArgumentNullException(nameof(repository));

        return repository as IApiRepositoryVCSController
               ?? throw new NotSupportedException($"The repository '{repository}' is not under version control.");
    }
}
