namespace Eldeza.Api.Repository.VCS;

/// <summary>
/// The version control (checkout, commit, push) of an open repository.
/// </summary>
public interface IApiRepositoryVCSController
{
}
