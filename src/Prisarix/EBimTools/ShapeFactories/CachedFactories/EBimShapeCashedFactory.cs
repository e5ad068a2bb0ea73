/*
 * Memoises shape creation per view part. Create returns the shape already built for a view part,
 * or asks the inner factory and stores its result. The sealed subclasses only fix the view part
 * and shape types and carry the attribute naming their view part type. Entries stay for the
 * factory's lifetime.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Guard;

namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <inheritdoc />
    public abstract class EBimShapeCashedFactory<TSource, TResult> : IEBimShapeCachedFactory
        where TSource : class, IViewPart
        where TResult : IEBimGraphic
    {
        #region Constructors

        protected EBimShapeCashedFactory(IEBimGraphicFactory<TSource, TResult> innerFactory)
        {
            ThrowIf.Argument.IsNull(innerFactory, nameof(innerFactory));

            _innerFactory = innerFactory;
        }

        #endregion

        #region IEBimGraphicFactory Members

        public TResult Create(TSource viewPart, Color layerColor)
        {
            ThrowIf.Argument.IsNull(viewPart, nameof(viewPart));

            // The key is the view part alone, compared with TSource's equality, so a repeat call
            // returns the shape built the first time even if layerColor differs now.
            if (_cache.TryGetValue(viewPart, out var eBimShape))
            {
                return eBimShape;
            }

            eBimShape = _innerFactory.Create(viewPart, layerColor);
            _cache.Add(viewPart, eBimShape);

            return eBimShape;
        }

        #endregion

        #region Instance fields

        private readonly IEBimGraphicFactory<TSource, TResult> _innerFactory;

        private readonly Dictionary<TSource, TResult> _cache = new Dictionary<TSource, TResult>();

        #endregion
    }
}
