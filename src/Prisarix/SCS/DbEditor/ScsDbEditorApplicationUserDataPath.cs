/*
 * Supplies the user data folder by reusing the program data path from the injected application
 * information.
 */
using Prisarix.Platform.Platform;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.SCS.DbEditor
{
    [Component]
    public sealed class ScsDbEditorApplicationUserDataPath : IApplicationUserDataPath
    {
        public ScsDbEditorApplicationUserDataPath(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

            // Copied once at construction, so later changes to ProgramDataPath are not picked up.
            UserDataPath = applicationInformation.ProgramDataPath;
        }
        public string UserDataPath { get; }
    }
}
