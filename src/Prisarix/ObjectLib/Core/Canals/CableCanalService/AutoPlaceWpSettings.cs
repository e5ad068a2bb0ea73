/*
 * A settings object edited in a property page before work places are placed automatically in
 * rooms. It holds the shared work place settings, a read-only calculated count, an editable actual
 * count and the distance from the wall. The two count properties also carry a dynamic filter type
 * tied to the multiple-rooms flag. The count and offset setters drop negative input, so the
 * previous value stays. The page title is a localized string.
 */
using ControlsUi = Prisarix.Controls.UI;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.WorkPlaces.PropertyVisible;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.Core.Canals.CableCanalService
{
    public class AutoPlaceWpSettings : ControlsUi.PropertyPage.ITitled, IAutoPlaceWpSettings
    {
        private int _actualCount;
        private double _offset;

        /// <summary>
        /// Exposed as a sub-property so the work place settings' own fields appear nested in the
        /// same page.
        /// </summary>
        [SubProperty]
        public SCS.WorkPlaces.ScsWorkPlaceSettings WorkPlaceSettings => SCS.WorkPlaces.ScsWorkPlaceSettings.Instance;

        [PropertyOrder(1)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(ProperttyVisible.MultipleRoomsModeIsFalse))]
        [Property(Text = ObjectLibScsLocalizationDictionary.CalculatedSRDCount_PropName, Category = ObjectLibScsLocalizationDictionary.CalculatedSrdCount_Category, ReadOnly = true)]
        public int CalculatedCount { get; set; }

        /// <summary>
        /// Hidden from the page; the placing service sets it to true when more than one room is
        /// processed.
        /// </summary>
        [Property(Visible = false)]
        public bool MultipleRoomsMode { get; set; }

        [PropertyOrder(2)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(ProperttyVisible.MultipleRoomsModeIsFalse))]
        [Property(Text = ObjectLibScsLocalizationDictionary.ActualSrdCount_PropName, Category = ObjectLibScsLocalizationDictionary.CalculatedSrdCount_Category)]
        public int ActualCount
        {
            get => _actualCount;
            set
            {
                // A negative count is ignored without an error, so the field keeps its last value;
                // zero is accepted and leads to no work places being placed.
                if (value < 0)
                {
                    return;
                }

                _actualCount = value;
            }
        }

        [PropertyOrder(4)]
        [Property(Text = ObjectLibScsLocalizationDictionary.WpDistanceFromWall_PropName, Category = ObjectLibScsLocalizationDictionary.CalculatedSrdCount_Category)]
        public double Offset
        {
            get => _offset;
            set
            {
                // A negative distance is ignored in the same way; zero places work places directly
                // on the wall line.
                if (value < 0.0)
                {
                    return;
                }

                _offset = value;
            }
        }

        public string Title => ObjectLibScsLocalizationDictionary.PlaceworkPlaceInRoom_Title.GetLocalizedString();
    }
}
