/*
 * Property visibility filters for room contours, both based on the explosion category. One reads
 * the category from an IEnvExplCategory, the other from an IElRoomExtension.
 */
using Prisarix.Kit.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.ESN.ElContours.PropertyVisible;

public class PropertyVisible
{
    public sealed class EnvExplCategoryIsExplosion : IFilterPropertyProvider
    {
        private readonly IEnvExplCategory _category;

        public EnvExplCategoryIsExplosion(
            IEnvExplCategory category)
        {
            Guard.ThrowIf.Argument.IsNull(category);

            _category = category;
        }

        /// <summary>
        /// Visible for every category except ENV_EXPL_3.
        /// </summary>
        public bool Visible => _category.EnvExplCategory != EnvExplCategoryEnum.ENV_EXPL_3;
    }

    public sealed class EnvExplCategoryNotExplosion : IFilterPropertyProvider
    {
        private readonly IElRoomExtension _ext;

        public EnvExplCategoryNotExplosion(
            IElRoomExtension ext)
        {
            Guard.ThrowIf.Argument.IsNull(ext);

            _ext = ext;
        }

        /// <summary>
        /// Visible for every category except ENV_EXPL_3, read from the room extension.
        /// </summary>
        public bool Visible => _ext.EnvExplCategory != EnvExplCategoryEnum.ENV_EXPL_3;
    }
}
