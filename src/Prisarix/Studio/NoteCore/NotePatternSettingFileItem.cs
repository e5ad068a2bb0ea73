/*
 * Settings file entry for note patterns whose pattern is read with NotePattern.Load; it is marked
 * serializable so it is stored with its settings tree.
 */
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.NoteCore
{
    [ItemSerializable]
    public class NotePatternSettingFileItem : SettingFileItem
    {
        protected override IPattern LoadPattern(string path)
        {
            return NotePattern.Load(path);
        }
    }
}
