/*
 * Defines a mounting-set entry for fasteners, with a distance between mounting points that is kept
 * strictly positive.
 */
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem
{
    /// <summary>
    /// Класс крепления.
    /// </summary>
    [ItemSerializable]
    public sealed class DbTbMsMount : DbTbMsPart
    {
        /// <summary>
        /// Defaults to 1 so a new mount already has a usable positive spacing.
        /// </summary>
        private double _postDistance = 1;

        /// <summary>
        /// Создает элемент крепления.
        /// </summary>
        public DbTbMsMount()
        {
            // Sets the node text to the localized mount label when the object is created.
            Text = WireCommonLocalizationDictionary.Крепление.GetLocalizedString();
        }

        /// <summary>
        /// Частота установки крепления.
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.ЧастотаУстановкиУзловКрепления_М)]
        [DatabaseSerializable]
        public double PostDistance
        {
            // Always returns a positive value because the setter rejects anything else.
            get => _postDistance;
            // Any value that is not greater than zero resets to 1: 0.75 is kept, while 0, -2.5 and
            // NaN (NaN > 0 is false) all become 1.
            set => _postDistance = value > 0 ? value : 1;
        }
    }
}
