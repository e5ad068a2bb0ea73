/*
 * Supplies the user data path by reading the injected application information's program data path
 * once, in the constructor, so the property keeps that value even if the information changes
 * later.
 */
namespace Prisarix.Els.DbEditor;

using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

/// <summary>
/// Путь к данным пользователя приложения
/// </summary>
[ComponentAttribute]
public sealed class ElsDbEditorApplicationUserDataPath : IApplicationUserDataPath
{
    /// <param name="applicationInformation">Информация о приложении.</param>
    public ElsDbEditorApplicationUserDataPath(IApplicationInformation applicationInformation)
    {
        // A null argument throws here, before ProgramDataPath is read.
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        UserDataPath = applicationInformation.ProgramDataPath;
    }

    #region IApplicationUserDataPath

    /// <inheritdoc />
    public string UserDataPath { get; }

    #endregion IApplicationUserDataPath

}
