/*
 * Builds the property grid toolbar for a fider wrapper with a single "add filling" button. The
 * button keeps the selected object, and its click handler checks that object before it changes and
 * saves the underlying fider.
 */
using System.Collections.Generic;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Реализация <see cref="IRectPropertyGridMenuProvider"/> для <see cref="ElConnGroupFiderWrapper"/>.
    /// </summary>
    public sealed class ElFiderWrRectMenu : IRectPropertyGridMenuProvider
    {
        public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
        {
            // A new list is built on every call, so each call creates its own button and
            // subscribes a fresh Click handler to it.
            var tmp = new List<RectPropertyGridButtonCommandItem>();
            var addFilling = new RectPropertyGridButtonCommandItem
            {
                Image = Images.plus,
                Text = ElsLocalizationDictionary.AddFilling.GetLocalizedString(),
                ToolTip = ElsLocalizationDictionary.AddFilling.GetLocalizedString(),
                SelectedObject = selectedObject
            };
            addFilling.Click += AddFillingClick;
            tmp.Add(addFilling);
            return tmp;
        }

        /// <summary>
        /// Обработчик события нажатия на кнопку добавления вставки.
        /// </summary>
        /// <param name="sender">Объект - источник события сообщения.</param>
        /// <param name="e">Аргумент - сообщение в системе.</param>
        private static void AddFillingClick(object sender, RectPropertyGridButtonEventArg e)
        {
            // Returns without doing anything when the button's object is not an
            // ElConnGroupFiderWrapper or its EsnFider is null.
            if (!(e.SelectedObject is ElConnGroupFiderWrapper fider) || fider.EsnFider is null)
            {
                return;
            }

            // The order is: add the filling, set the single scale values, then SaveMe, so the save
            // runs after both changes.
            fider.EsnFider.AddFiderFilling();
            fider.EsnFider.SetSingleScaleValues();
            fider.EsnFider.SaveMe();
        }
    }
}
