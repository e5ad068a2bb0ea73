/*
 * Tree node for a territory contour. Its text comes from a localized template filled with the
 * territory's name, and it shows the territory image. Its children use a general Item collection.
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
    /// Узел Территории.
    /// </summary>
    internal sealed class TerritoryItem : ItemComposite
    {
        #region Methods
        /// <inheritdoc/>
        [NotNull]
        protected override IItemCollection<IItem> CreateItemCollection() => new ItemCollection<Item>(this);

        #endregion

        #region Methods //public

        /// <inheritdoc/>
        public TerritoryItem([NotNull] IBimTerritoryAreaContour territory)
        {
            Guard.ThrowIf.Argument.IsNull(territory, nameof(territory));
            this.Territory = territory;
            this.IsCategorized = true;
            // The territory's name fills the localized template. The text is set once here and
            // does not follow later name changes.
            this.Text = string.Format(CaeProjectLocalizationDictionary.CaeTerritory.GetLocalizedString(), territory.Name);
        }
        #endregion

        #region Properties //public

        /// <inheritdoc/>
        [NotNull]
        public IBimTerritoryAreaContour Territory { get; }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => new List<Enum>() { Prisarix.CAE.Images.Territory };

        #endregion
    }
}
