/*
 * Defines a mounting-set entry for a bend that references one tube fitting and shows that
 * fitting's name as its text.
 */
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Model;
using Prisarix.Data;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem
{
    /// <summary>
    /// Класс углов крепления.
    /// </summary>
    [ItemSerializable]
    public sealed class DbTbMsBend : DbTbMsPart
    {
        /// <summary>
        /// Создает элемент крепления.
        /// </summary>
        public DbTbMsBend()
        {
            // The localized label is read once at construction, so the node text keeps the
            // language active when the object was created.
            Text = WireCommonLocalizationDictionary.Угол_Комплектация_.GetLocalizedString();
        }

        /// <summary>
        /// Уголок.
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.Углы)]
        public DbScsTubeFitting DbBend { get; set; }

        /// <summary>
        /// Преобразует это значение в строку.
        /// </summary>
        /// <returns>Строковое представление.</returns>
        public override string ToString()
        {
            // A dash marks that no bend fitting has been chosen yet.
            if (DbBend == null)
                return "-";
            // With a fitting set, the entry shows exactly that fitting's DbName.
            return DbBend.DbName;
        }
    }
}
