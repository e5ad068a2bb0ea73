/*
 * Keeps the last-used work place options as selectable menu items. A single lazily created options
 * list compares stored property values and treats two symbol values as equal by their symbol
 * identity. Each item records a height, an optional database kit and a symbol, and builds its menu
 * text and multi-line tooltip from them. When no kit is chosen, a default localized label is shown
 * instead of a kit name.
 */
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Localization;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;
using System.Linq;
using System.Text;
using System.Reflection;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    public class LastUsedWpOptions : LastUsedOptions<LastUsedWorkPlaceOptionsItem>
    {
        private static LastUsedWpOptions _instance;
        /// <summary>
        /// Created on first access and the same instance returned afterwards.
        /// </summary>
        public static LastUsedWpOptions Instance => _instance ?? (_instance = new LastUsedWpOptions());
        protected override bool IsPropertyValueEquals(object value1, object value2)
        {
            // UGO values are equal when they name the same symbol (type ids, name and file), not by
            // the struct's own equality, which also compares the preview handle.
            if (value1 is WoUgoData ugo1 && value2 is WoUgoData ugo2)
            {
                return ugo1.IsSameUgoData(ugo2);
            }

            return base.IsPropertyValueEquals(value1, value2);
        }
    }

    public class LastUsedWorkPlaceOptionsItem : LastSelectedMenuItem
    {
        public double Height { get; set; }

        public ScsWorkPlaceDbKit SelectedWorkPlace { get; set; }

        public WoUgoData WorkPlaceUgo { get; set; }

        public override string ToString()
        {
            // Falls back to the default label when no kit is selected; the height is formatted
            // inside parentheses.
            return (SelectedWorkPlace != null ? SelectedWorkPlace.DbName : WireCommonLocalizationDictionary.Room_SgtHeight_Default.GetLocalizedString())
                   + " (" + LocalizationManager.Format(CadToolwareLocalizationDictionary.Text_Height.GetLocalizedString(), Height) + ")";
        }

        protected override string GetToolTip()
        {
            var sb = new StringBuilder();
            sb.AppendLine(SelectedWorkPlace != null
                ? SelectedWorkPlace.DbName
                : WireCommonLocalizationDictionary.Room_SgtHeight_Default.GetLocalizedString());
            sb.AppendLine(LocalizationManager.Format(CadToolwareLocalizationDictionary.Text_Height.GetLocalizedString(),
                Height));
            if (!string.IsNullOrEmpty(LayerName))
            {
                // AppendFormat adds no line break, so the following AppendLine ends the layer
                // line. Without a layer, that call leaves an empty line before the symbol.
                sb.AppendFormat(ObjectLibScsLocalizationDictionary.LayerName.GetLocalizedString(), LayerName);
            }

            sb.AppendLine();
            // The symbol description is the last line and has no trailing line break.
            sb.AppendFormat(ObjectLibScsLocalizationDictionary.Ugo.GetLocalizedString(), WorkPlaceUgo.UgoElemDesc);
            return sb.ToString();
        }
    }
}
