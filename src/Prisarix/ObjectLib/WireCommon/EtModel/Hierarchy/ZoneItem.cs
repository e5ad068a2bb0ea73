/*
 * Tree node for a zone contour. It is labelled through a localized template with the zone's name
 * and always shows the zone image. It holds children of the general Item type.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy
{
    /// <summary>
    /// Узел Зоны.
    /// </summary>
    internal sealed class ZoneItem : ItemComposite
    {
        #region Methods

        /// <inheritdoc/>
        [NotNull]
        protected override IItemCollection<IItem> CreateItemCollection() => new ItemCollection<Item>(this);

        #endregion

        #region Methods //public

        /// <inheritdoc/>
        public ZoneItem([NotNull] IBimZoneAreaContour zone)
        {
            Guard.ThrowIf.Argument.IsNull(zone, nameof(zone));
            this.Zone = zone;
            this.IsCategorized = true;
            // The text is set once at construction from the zone's name, and later renames are not
            // reflected.
            this.Text = string.Format(CaeProjectLocalizationDictionary.CaeZone.GetLocalizedString(), this.Zone.Name);
        }

        #endregion

        #region Properties //public

        /// <inheritdoc/>
        [NotNull]
        public IBimZoneAreaContour Zone { get; }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.CAE.Images.Zone };

        #endregion
    }
}
