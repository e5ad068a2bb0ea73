/*
 * Defines a mounting-set entry for crosses that holds a list of tube fittings and displays their
 * names joined with slashes.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Common.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem
{
    /// <summary>
    /// Класс крестовин крепления.
    /// </summary>
    [ItemSerializable]
    public sealed class DbTbMsCross : DbTbMsPart
    {
        /// <summary>
        /// Создает элемент крепления.
        /// </summary>
        public DbTbMsCross()
        {
            // The label comes from the localization dictionary at construction time and is not
            // refreshed afterwards.
            Text = WireCommonLocalizationDictionary.Х_переход_Комплектация_.GetLocalizedString();
        }

        /// <summary>
        /// Крестовина.
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.Крестовины)]
        public List<DbScsTubeFitting> DbCrosses { get; } = new List<DbScsTubeFitting>();

        /// <summary>
        /// Преобразует это значение в строку.
        /// </summary>
        /// <returns>Строковое представление.</returns>
        public override string ToString()
        {
            // Starting from an empty string means an empty DbCrosses list yields "" and not a
            // dash, unlike the bend entry.
            string text = string.Empty;
            // Fittings are listed in the order they were added to DbCrosses.
            foreach (DbScsTubeFitting cross in DbCrosses)
            {
                // The separator depends on the text built so far, not on position: names "A", "B"
                // give "A/B", but "" then "B" give "B", and "A" then "" give "A/".
                if (!string.IsNullOrEmpty(text))
                    text += "/";

                text += cross.DbName;
            }

            // For a single cross the result is just that cross's name with no slash.
            return text;
        }
    }
}
