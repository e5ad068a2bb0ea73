/*
 * Supplies the local coordinate system contours a floor marker can choose from, and the names to
 * show for them. GetValues either returns the marker's own contour or loads every contour object
 * on the marker's paper through the object bank, opening each in the marker's net. In the
 * paper-wide case it then rebuilds the shared name cache. GetDisplayName reads that cache, so it
 * gives unique names only for contours from the most recent paper-wide GetValues call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Провайдер контуров относительных координат
    /// </summary>
    public sealed class LocalCoordinateSystemContourValuesProvider : ValueListConverter<TbFloorMarker, ILocalCoordinateSystemContour>
    {
        /// <summary>
        /// Resolved once per instance from the platform container; used only on the paper-wide
        /// path.
        /// </summary>
        private readonly IObjectBankCollection _objectBankCollection = CwPlatform.ResolveNotNull<IObjectBankCollection>();
        private readonly Dictionary<ILocalCoordinateSystemContour, string> _displayNames = new Dictionary<ILocalCoordinateSystemContour, string>();

        [NotNull]
        protected override List<ILocalCoordinateSystemContour> GetValues([Prisarix.Common.Guard.Guard.NotNull] TbFloorMarker marker)
        {
            Guard.ThrowIf.Argument.IsNull(marker, nameof(marker));

            
            // A paperId of -1 skips the object bank: at most the marker's own contour is returned,
            // and the name cache is left as it was.
            if (marker.AcId.paperId == -1)
            {
                var contour = marker.LocalCoordinateSystemContour;
                if (contour != null)
                {
                    return [contour];
                }

                return [];
            }
            
            var localCoordinateSystemContour = (from objectId in _objectBankCollection.GetObjects(
                        typeof(ILocalCoordinateSystemContour), marker.AcId.paperId, true)
                    select marker.Net.OpenObject(objectId))
                .OfType<ILocalCoordinateSystemContour>()
                .ToList();

            _displayNames.Clear();
            // Shared across all groups, so the numeric suffix below also keeps names unique when a
            // bounds-qualified name equals another group's name.
            var names = new HashSet<string>();

            foreach (var group in localCoordinateSystemContour.GroupBy(LocalCoordinateSystemContourDisplayHelper.GetDisplayName))
            {
                var appendBounds = group.Count() > 1;
                foreach (var item in group)
                {
                    var baseName = appendBounds
                        ? $"{group.Key} {item.GetBoundsText()}"
                        : group.Key;

                    var name = baseName;
                    var index = 1;
                    // Example: contours all named Zone with bounds texts B, B and C become Zone B,
                    // Zone B_1 and Zone C.
                    while (!names.Add(name))
                    {
                        name = $"{baseName}_{index++}";
                    }

                    _displayNames[item] = name;
                }
            }

            return localCoordinateSystemContour;
        }

        internal string GetDisplayName(ILocalCoordinateSystemContour contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
            return _displayNames.GetOrNull(contour) ?? LocalCoordinateSystemContourDisplayHelper.GetDisplayName(contour);
        }
    }
}
