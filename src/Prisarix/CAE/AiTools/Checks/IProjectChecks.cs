using Prisarix.CAE.AiTools.Contract;

namespace Prisarix.CAE.AiTools.Checks;

/// <summary>
/// The checks run over a project's model.
/// </summary>
public interface IProjectChecks
{
    #region Methods

    /// <summary>
    /// Runs the checks over the project's model.
    /// </summary>
    RunChecksView Run ();

    #endregion
}
