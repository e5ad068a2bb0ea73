/*
 * Exposes the application's program data path as the user data path. The value is copied once from
 * the injected IApplicationInformation in the constructor, so later changes to ProgramDataPath are
 * not reflected here.
 */
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using static Prisarix.Common.Guard.ThrowIf;
using Prisarix.Platform.Platform;

namespace Prisarix.ASU.DbEditor
{
    [Component]
    public sealed class AsuDbEditorApplicationUserDataPath : IApplicationUserDataPath
    {
        public AsuDbEditorApplicationUserDataPath(IApplicationInformation applicationInformation)
        {
            Argument.IsNull(applicationInformation, nameof(applicationInformation));

            UserDataPath = applicationInformation.ProgramDataPath;
        }

        public string UserDataPath { get; }
    }
}
