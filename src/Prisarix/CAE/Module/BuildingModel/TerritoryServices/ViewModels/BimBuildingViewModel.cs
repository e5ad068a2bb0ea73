/*
 * Presents one building contour as a tree node. The node's caption is a localized template filled
 * with the building's Id. Its property items expose a private wrapper whose read-only Name and Id
 * are shown in the building category. The wrapper reads from the same contour, so it reflects the
 * contour's current values each time it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Contours;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Platform.Localization;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels
{
    public sealed class BimBuildingViewModel : ItemComposite, IBuildingPropertyViewItem
    {
        private readonly IBimBuildingAreaContour _building;

        public BimBuildingViewModel(IBimBuildingAreaContour building)
        {
            Guard.ThrowIf.Argument.IsNull(building);
            _building = building;
        }

        /// <summary>
        /// The contour's Id serves as the building index for both the caption and the Id property.
        /// </summary>
        public int BuildingIndex => _building.Id;

        /// <summary>
        /// For example, Id 7 fills placeholder {0} of the localized building template with 7.
        /// </summary>
        public override string Text => string.Format(
            CadToolwareLocalizationDictionary.Здание_0.GetLocalizedString(),
            BuildingIndex);

        public override IEnumerable<Enum> Images => new List<Enum>
        {
            Prisarix.CAE.Images.Building,
        };

        /// <summary>
        /// A new single-item array with a new wrapper is returned on every read.
        /// </summary>
        public IEnumerable<object> PropertyItems => new[]
        {
            new BuildingPropertyWrapper(_building),
        };

        private sealed class BuildingPropertyWrapper
        {
            private readonly IBimBuildingAreaContour _building;

            public BuildingPropertyWrapper(IBimBuildingAreaContour building)
            {
                Guard.ThrowIf.Argument.IsNull(building);
                _building = building;
            }

            /// <summary>
            /// Name and Id share one category; their order values, 110 here and 100 on Id, set
            /// their relative position.
            /// </summary>
            [Reflection.PropertyOrder(110)]
            [Reflection.Property(
                Text = CadToolwareLocalizationDictionary.НазваниеИЗданию,
                Category = CadToolwareLocalizationDictionary.Зд_Экспл,
                ReadOnly = true)]
            public string Name =>
                _building.Name;

            /// <summary>
            /// Id is the contour's integer Id as a string, marked as a UGO property.
            /// </summary>
            [UgoProperty]
            [PropertyOrder(100)]
            [Reflection.Property(
                Text = Localization.CaeProjectLocalizationDictionary.НомерЗдания,
                Category = CadToolwareLocalizationDictionary.Зд_Экспл,
                ReadOnly = true)]
            public string Id =>
                _building.Id.ToString();
        }
    }
}
