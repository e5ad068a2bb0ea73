/*
 * Represents a tree node for one level. Its Text is the localized level pattern filled with the
 * number, or a localized floor label without a number when Level holds int.MinValue, the value
 * OpsSchemaReport.UnknownLevel also uses.
 */
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Reports.SchemaReport
{
    internal sealed class LevelItem : ItemComposite
    {
        public LevelItem(int levelIndex)
        {
            Level = levelIndex;
        }

        public int Level { get; set; }

        public override string Text
        {
            get
            {
                // int.MinValue marks an unknown level; example: Level 3 fills the localized Level_
                // pattern with 3, while int.MinValue falls through to the floor label.
                if (Level != int.MinValue)
                {
                    return string.Format(
                        ObjectLibCoreLocalizationDictionary.Level_.GetLocalizedString(), Level);
                }

                return OPS.AddIn.Localization.OpsAddinLocalizationDictionary.Этаж_.GetLocalizedString();
            }
        }
    }
}
