/*
 * Defines the patch panel type, and the EnumAttribute pairs PreAssembled and Assembled with their
 * localized labels.
 */
using Prisarix.Kit;
using Prisarix.Reflection;
using static Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary;

namespace Prisarix.ObjectLib.SCS.Db.Enums
{
    [EnumAttribute(new object[] { PatchPanelType.PreAssembled, Предсобранная, PatchPanelType.Assembled, Наборная })]
    public enum PatchPanelType
    {
        // PreAssemble below aliases 0, so it equals PreAssembled, and Separate takes 3 with no
        // label in the attribute.
        PreAssembled = 0,
        Assembled = 1,

        // Members the callers name beyond the ones above.
        PreAssemble = PreAssembled,
        Separate = 3,
    }
}
