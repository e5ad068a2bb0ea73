using Prisarix.Data;

namespace Prisarix.Graphic.Db
{
    public abstract partial class FullCompatibilityDefaultGraphicStrategy<T>
        where T : class, IDbObject
    {
        /// <summary>
        /// True when the graphic of <paramref name="defObj"/> suits <paramref name="srcObj"/>; the
        /// first such entry of the table is taken. Either side is null when the entry is not a T.
        /// </summary>
        protected abstract bool IsCompatible(T srcObj, T defObj);
    }
}
