/*
 * Wraps a zone contour as a tree item. The zone's name becomes the item text, and a fixed zone
 * image is its icon. A private wrapper exposes the name and identifier as read-only properties for
 * a property view. Nothing is cached: each access reads the contour again, so renaming the zone
 * shows up on the next read.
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
    /// Представляет зону.
    /// </summary>
    public sealed class BimZoneViewModel : 
        ItemComposite,
        IExpandByDefault, IBuildingPropertyViewItem
    {
        /// <summary>
        /// The contour this item shows; every displayed value comes from it.
        /// </summary>
        private readonly IBimZoneAreaContour _zone;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="zone">Зона.</param>
        public BimZoneViewModel(IBimZoneAreaContour zone)
        {
            Guard.ThrowIf.Argument.IsNull(zone, nameof(zone));
            _zone = zone;
        }

        /// <inheritdoc/>.
        public override string Text => _zone.Name;

        /// <inheritdoc/>.
        public override IEnumerable<Enum> Images
        {
            get
            {
                // The image is constant and does not depend on the zone's data.
                yield return global::Prisarix.CAE.Images.BimZone;
            }
        }

        /// <inheritdoc/>.
        public IEnumerable<object> PropertyItems
        {
            get
            {
                // As an iterator, this creates a new wrapper over the same zone on each
                // enumeration.
                yield return new ZonePropertyWrapper(_zone);
            }
        }

        /// <summary>
        /// Limits the property view to the zone's Name and Id, both read-only.
        /// </summary>
        sealed class ZonePropertyWrapper
        {
            private readonly IBimZoneAreaContour _zone;

            public ZonePropertyWrapper(IBimZoneAreaContour zone)
            {
                Guard.ThrowIf.Argument.IsNull(zone, nameof(zone));
                _zone = zone;
            }

            [Property
                (
                    Text = CadToolwareLocalizationDictionary.Имя,
                    Category = CadToolwareLocalizationDictionary.Основные,
                    ReadOnly = true
                )
            ]
            public string Name => _zone.Name;

            /// <summary>
            /// Id is given an order value of 100, while Name has no order attribute.
            /// </summary>
            [Property
                (
                    Text = CadToolwareLocalizationDictionary.УникальныйИдентификатор,
                    Category = CadToolwareLocalizationDictionary.Основные,
                    ReadOnly = true
                )
            ]
            [PropertyOrder(100)]
            public string Id => _zone.Id;
        }
    }
}
