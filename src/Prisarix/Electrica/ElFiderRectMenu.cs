/*
 * Supplies a single rect property grid toolbar button for an ElFider. The button adds a new
 * filling to the fider, refreshes its single-scale values and saves it.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica
{
    public sealed class ElFiderRectMenu : IRectPropertyGridMenuProvider
    {
        public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
        {
            var result = new List<RectPropertyGridButtonCommandItem>();
            var addFillingItem = new RectPropertyGridButtonCommandItem
            {
                Image = Images.Plus,
                Text = ElsLocalizationDictionary.AddFillingTitle.GetLocalizedString(),
                ToolTip = ElsLocalizationDictionary.AddFillingTitle.GetLocalizedString(),
                SelectedObject = selectedObject
            };

            addFillingItem.Click += AddFillingClick;

            result.Add(addFillingItem);

            return result;
        }

        private static void AddFillingClick(object sender, RectPropertyGridButtonEventArg e)
        {
            // Any selection that is not an ElFider is ignored.
            if (!(e.SelectedObject is ElFider fider))
                return;

            fider.AddFiderFilling();
            // Scale values are reset after the filling is added and before saving, so the saved
            // fider reflects both steps.
            fider.SetSingleScaleValues();
            fider.SaveMe();
        }
    }
}
