/*
 * Restricts which PUE cable groups a gutter's grooming space accepts, according to the gutter's
 * fire-proof mode. A fire-proof gutter accepts only group G_17, and a non-fire-proof gutter
 * accepts every group except G_17. Any other mode accepts all groups.
 */
using Prisarix.Studio.Tree;
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;


namespace Prisarix.SCS
{
    public sealed class GutterGroomingSpaceItem : GroomingSpaceItem
    {
        #region Поля

        private readonly DbGcSystemGutter _gutter;

        #endregion

        #region Конструкторы

        public GutterGroomingSpaceItem([NotNull] DbGcSystemGutter gutter, GroomingSpaceTypeEnum spaceType, double maxSpace) : base(spaceType, maxSpace)
        {
            // The gutter is required because AllowPueGroup reads its mode on every call.
            Guard.ThrowIf.Argument.IsNull(gutter);
            _gutter = gutter;
        }

        #endregion

        #region Методы

        public override bool AllowPueGroup(PueCableGroupEnum grId)
        {
            // The mode is read at call time, not cached at construction.
            if (_gutter.FireProofMode == FireProofCableMode.FireProofMode && grId != PueCableGroupEnum.G_17)
            {
                return false;
            }
            if (_gutter.FireProofMode == FireProofCableMode.NonFireProofMode && grId == PueCableGroupEnum.G_17)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
