/*
 * Builds the object shown in the floor-mapping dialog: one property row for each non-null floor
 * contour, all offering the same Evos levels. Before each row is created, a stored floor name that
 * matches no available level is cleared on its binding, so the grid does not show a stale path.
 * Validate requires each non-null floor to have a binding with a non-empty name, and the dialog
 * uses it to block OK. The update and save hooks are empty, because the rows write straight to the
 * bindings.
 */
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Evos.Api.Model.Read;
using Prisarix.Acad.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.PropertyGrids
{
    public sealed class FloorContoursItemObject : ItemComposite, IItemObject, ISelfValidatable
    {
        private readonly List<IBuildingModelFloorContour> _floors;
        
        public FloorContoursItemObject(
            List<IBuildingModelFloorContour> floors,
            List<EvosLevelLocation> availableLevels)
        {
            Guard.ThrowIf.Argument.IsNull(floors, nameof(floors));
            Guard.ThrowIf.Argument.IsNull(availableLevels, nameof(availableLevels));

            _floors = floors;
            // order counts only rows actually added, so null floors leave no gap: floors A, null,
            // B get orders 0 and 1.
            var order = 0;
            foreach (var floor in floors)
            {
                if (floor == null) continue;

                var binding = floor.EvosBinding;
                if (binding != null)
                {
                    var currentPath = binding.EvosFloorName;
                    if (!string.IsNullOrEmpty(currentPath))
                    {
                        // Name "L3" with paths "L1" and "L2" is cleared, while "L2" is kept. All
                        // is true for an empty list, so with no levels every stored name is
                        // cleared. A null entry in the list makes All false, so the name is kept.
                        if (availableLevels.All(l => l != null && l.Path != currentPath))
                        {
                            binding.EvosFloorName = null;
                        }
                    }
                }

                // Rows go into this object's own ItemType, whose list starts empty; its
                // initializer has already run when the constructor body executes.
                ItemType.ItemPropertes.Add(new FloorContourItemProperty(floor, availableLevels, order++));
            }
        }

        public bool Validate(out string errorMessage)
        {
            errorMessage = string.Empty;
            // Fails on the first floor with no binding or an empty name. Null floors in the list
            // are skipped here, as no row was built for them.
            var error = _floors.Where(f => f != null).FirstOrDefault(f => string.IsNullOrEmpty(f.EvosBinding?.EvosFloorName));
            if (error != null)
            {
                // The message is the localized prompt followed by the first failing floor's
                // description in single quotes.
                errorMessage = GalmeriaEvosToolsLocalizationDictionary.НеВыбранУровеньСодДля.GetLocalizedString()
                               + $" '{error.FloorDescription}' !";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set by the dialog when it is not confirmed; this class neither reads nor resets it.
        /// </summary>
        public bool IsCancelled { get; set; }

        public object Object => this;
        
        public void SaveObject(object objectToSave)
        {
        }

        public void StopUpdate()
        {
        }

        public void BeginUpdate()
        {
        }
     
        public IItemType ItemType { get; } = new FloorContoursItemType();
    }
    
    /// <summary>
    /// Describes the grid type, with its categories ordered by a string-number comparison.
    /// </summary>
    public sealed class FloorContoursItemType : ItemType
    {
        public FloorContoursItemType()
        {
            this.Name = "FloorContoursItemType";
        }

        public override object Editor
        {
            get => null;
            set { }
        }

        public override System.Type Type => typeof(IBuildingModelFloorContour);

        public override TypeConverter TypeConverter
        {
            // A new ExpandableObjectConverter is created on every read, and assignments are
            // ignored.
            get => new ExpandableObjectConverter();
            set { }
        }

        public override List<IItemProperty> ItemPropertes { get; } = new List<IItemProperty>();

        public override System.Comparison<string> CategoryComparison =>
            Prisarix.Utils.StringNumberCompareHelper.Compare;
    }
}
