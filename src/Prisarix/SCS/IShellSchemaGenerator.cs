using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;

namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="IShellSchemaGenerator" />
/// </summary>
public interface IShellSchemaGenerator
{
    /// <summary>
    /// Method GenerateShellSchema
    /// </summary>
    /// <param name="shell">The shell<see cref="IScsShellDistr"/></param>
    /// <param name="isFrontView">The isFrontView<see cref="bool"/></param>
    void GenerateShellSchema(IScsShellDistr shell, bool isFrontView);

    /// <summary>
    /// The shell is chosen by the user at run time rather than passed in as with
    /// GenerateShellSchema.
    /// </summary>
    void GenerateByUserPick();
}
