/*
 * Memoises profile creation. Create looks the request up in a per-instance dictionary, calls the
 * inner factory only on a miss, and stores what that factory returns. Entries are never removed,
 * so cached profiles live as long as the factory object. The sealed subclasses only fix the
 * section and profile types, and they carry the attribute that routes section items to them.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.ValueObjects.Common;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.Guard;

namespace Prisarix.EBimTools.ProfileFactories.CachedFactories
{
    /// <inheritdoc />
    public abstract class EBimProfileCachedFactory<TSource, TResult> : IEBimProfileCachedFactory
        where TSource : SectionItem
        where TResult : IEBimProfile
    {
        protected EBimProfileCachedFactory([NotNull] IEBimProfileFactory<TSource, TResult> innerFactory)
        {
            ThrowIf.Argument.IsNull(innerFactory, nameof(innerFactory));
            _innerFactory = innerFactory;
        }

        #region IEBimProfileFactory Members

        /// <summary>
        /// The cache key is the section item together with the angle and colour,
        /// so a later call with the same item but a different rotation builds its own profile.
        /// </summary>
        public TResult Create(TSource sectionItem, Angle angle, Color color)
        {
            ThrowIf.Argument.IsNull(sectionItem, nameof(sectionItem));
            ThrowIf.Argument.IsNull(angle, nameof(angle));
            ThrowIf.Argument.IsNull(color, nameof(color));

            // Lookup relies on the equality that SectionItem, Angle and Color define, so requests
            // that compare equal share one stored result without calling the inner factory again.
            if (_cache.TryGetValue((sectionItem, angle, color), out var eBimProfile))
            {
                return eBimProfile;
            }

            eBimProfile = _innerFactory.Create(sectionItem, angle, color);
            // If the inner factory returns null, that null is stored as well and returned by later
            // calls with the same key.
            _cache.Add((sectionItem, angle, color), eBimProfile);

            return eBimProfile;
        }

        #endregion

        #region Instance fields

        private readonly IEBimProfileFactory<TSource, TResult> _innerFactory;

        /// <summary>
        /// The key is a value tuple, so an entry matches only when all three parts are equal.
        /// </summary>
        private readonly Dictionary<(TSource, Angle, Color), TResult> _cache = new Dictionary<(TSource, Angle, Color), TResult>();

        #endregion
    }
}
