/*
 * Mount child of a mount set. It stores the spacing of mount points, keeps that spacing positive,
 * and shows the utility-set icon in the tree. DbCcMountSystem reads and writes this spacing
 * through its own PostDistance.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Элемент крепления кабельной системы.
    /// </summary>
    [ItemSerializable]
    public sealed class DbCcMsMount : DbCcMsPart
    {
        /// <summary>
        /// Создает элемент.
        /// </summary>
        public DbCcMsMount()
        {
            // The caption is set once, at construction, to the localized mount text.
            Text = LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Крепление);
        }

        /// <summary>
        /// Частота установки узлов крепления.
        /// </summary>
        private double _postDistance = 1;
        /// <summary>
        /// Marked DatabaseSerializable, so the spacing is stored, unlike the derived series
        /// properties of the mount set.
        /// </summary>
        [Property(
            Text = WireCommonLocalizationDictionary.ЧастотаУстановкиУзловКрепления_М)]
        [DatabaseSerializable]
        public double PostDistance
        {
            get { return _postDistance; }
            // Any value that is not greater than zero, such as 0, -2 or NaN, becomes 1. A stored
            // spacing is therefore always positive.
            set { _postDistance = value > 0 ? value : 1; }
        }

        #region Отображение по две картинки на элементе дерева

        /// <inheritdoc />
        public override IEnumerable<Enum> Images
        {
            get
            {
                List<Enum> images = new List<Enum>();
                // Parses the member by name from the Images enum and throws ArgumentException if
                // the name is missing.
                images.Add((Enum)Enum.Parse(typeof(Images), "UtilitySet"));
                return images;
            }
        }

        #endregion
    }
}
