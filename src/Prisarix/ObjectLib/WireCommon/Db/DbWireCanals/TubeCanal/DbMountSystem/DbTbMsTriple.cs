/*
 * Defines a mounting-set entry for tees that holds a list of tube fittings and displays their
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
    /// Класс тройников крепления.
    /// </summary>
    [ItemSerializable]
    public sealed class DbTbMsTriple : DbTbMsPart
    {
        /// <summary>
        /// Создает элемент крепления.
        /// </summary>
        public DbTbMsTriple()
        {
            // The localized label is read once when the entry is created.
            Text = WireCommonLocalizationDictionary.Т_переход_Комплектация_.GetLocalizedString();
        }

        /// <summary>
        /// Тройник.
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.Triples)]
        public List<DbScsTubeFitting> DbTriples { get; } = new List<DbScsTubeFitting>();

        /// <summary>
        /// Преобразует это значение в строку.
        /// </summary>
        /// <returns>Строковое представление.</returns>
        public override string ToString()
        {
            // An empty DbTriples list leaves this empty, so the entry shows blank text.
            string text = string.Empty;
            // Names appear in the order the fittings were added to DbTriples.
            foreach (DbScsTubeFitting tee in DbTriples)
            {
                // A slash goes in only once some text exists, so an empty first name adds no
                // leading slash: "" then "T1" gives "T1", while "T1" then "T2" gives "T1/T2".
                if (!string.IsNullOrEmpty(text))
                    text += "/";

                // Appends the fitting's DbName exactly as stored.
                text += tee.DbName;
            }

            // Returns the joined names with no trailing slash unless the last fitting's name is
            // empty.
            return text;
        }
    }
}
