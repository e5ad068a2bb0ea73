using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;

namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="IShellGroupCreator" />
/// </summary>
public interface IShellGroupCreator
{
    /// <summary>
    /// Method AddConnectionGroup
    /// </summary>
    /// <param name="shell">The shell<see cref="ScsShellDistr"/></param>
    void AddConnectionGroup(ScsShellDistr shell);
}
