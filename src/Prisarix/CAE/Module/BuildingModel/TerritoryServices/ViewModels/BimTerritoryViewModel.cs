/*
 * Wraps a territory contour as a tree item. The territory's name is the item text, and a fixed
 * territory image is its icon. A private wrapper exposes the name and identifier as read-only
 * properties for a property view. Every value is read from the contour on each access, so the item
 * shows the contour's current state without caching.
 */
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Contours;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels
{
    /// <summary>
    /// Представляет территорию.
    /// </summary>
    public sealed class BimTerritoryViewModel : 
        ItemComposite,
        IExpandByDefault, IBuildingPropertyViewItem
    {
        /// <summary>
        /// The contour this item shows; every displayed value comes from it.
        /// </summary>
        private readonly IBimTerritoryAreaContour _territory;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="territory">Территория.</param>
        public BimTerritoryViewModel(IBimTerritoryAreaContour  territory)
        {
            Guard.ThrowIf.Argument.IsNull(territory, nameof(territory));
            _territory = territory;
        }

        /// <inheritdoc/>.
        public override string Text => _territory.Name;

        /// <inheritdoc/>.
        public override IEnumerable<Enum> Images
        {
            get 
            { 
                // A single fixed image that does not depend on the territory's data.
                yield return global::Prisarix.CAE.Images.Territory;
            }
        }

        /// <inheritdoc/>.
        public IEnumerable<object> PropertyItems
        {
            get
            {
                // As an iterator, this creates a new wrapper over the same contour on each
                // enumeration.
                yield return new TerritoryPropertyWrapper(_territory);
            }
        }

        /// <summary>
        /// Exposes only the read-only, attributed Name and Id of the territory, keeping the rest of
        /// the contour out of the property view.
        /// </summary>
        sealed class TerritoryPropertyWrapper
        {
            private readonly IBimTerritoryAreaContour _territory;

            public TerritoryPropertyWrapper(IBimTerritoryAreaContour territory)
            {
                Guard.ThrowIf.Argument.IsNull(territory, nameof(territory));
                _territory = territory;
            }

            [Property
                (
                    Text = CadToolwareLocalizationDictionary.Имя,
                    Category = CadToolwareLocalizationDictionary.Основные,
                    ReadOnly = true
                )
            ]
            public string Name => _territory.Name;

            /// <summary>
            /// Id carries an order value of 100, while Name carries none.
            /// </summary>
            [Property
                (
                    Text = CadToolwareLocalizationDictionary.УникальныйИдентификатор,
                    Category = CadToolwareLocalizationDictionary.Основные,
                    ReadOnly = true
                )
            ]
            [PropertyOrder(100)]
            public string Id => _territory.Id;
        }
    }
}
