/*
 * Visibility filters for calculation-object properties. Each nested class wraps the object it is
 * given, rejects null at construction, and reports through Visible whether a property is shown.
 * The decisions rest on the explosion category, on IsRoomContour of the LumRoomData, and on the
 * calculation mode.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.ESN.CalcObject.PropertyVisible;

public class PropertyVisible
{
    public sealed class EnvExplCategoryNotExplosion : IFilterPropertyProvider
    {
        private readonly IEnvExplCategoryProvider _data;

        public EnvExplCategoryNotExplosion(
            IEnvExplCategoryProvider data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            _data = data;
        }

        /// <summary>
        /// Visible for every category except ENV_EXPL_3.
        /// </summary>
        public bool Visible => _data.EnvExplCategory != EnvExplCategoryEnum.ENV_EXPL_3;
    }

    public sealed class LumRoomDataIsRoomContour : IFilterPropertyProvider
    {
        private readonly IElLumRoomData _data;

        public LumRoomDataIsRoomContour(
            IElLumRoomData data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            _data = data;
        }

        public bool Visible => _data.LumRoomData.IsRoomContour;
    }

    public sealed class LumRoomDataIsRoomContourAndCalcModeIsByLighting : IFilterPropertyProvider
    {
        private readonly IElLumRoomData _data;

        public LumRoomDataIsRoomContourAndCalcModeIsByLighting(
            IElLumRoomData data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            _data = data;
        }

        /// <summary>
        /// Both conditions must hold: a room contour in BY_LIGHTING mode is visible, but the same
        /// contour in BY_TYPE mode is not.
        /// </summary>
        public bool Visible =>
            _data
               .LumRoomData
               .IsRoomContour &&
            _data.CalcMode == ElLumLtCalcMode.BY_LIGHTING;
    }

    public sealed class LumRoomDataIsRoomContourAndCalcModeIsByType : IFilterPropertyProvider
    {
        private readonly IElLumRoomData _data;

        public LumRoomDataIsRoomContourAndCalcModeIsByType(
            IElLumRoomData data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            _data = data;
        }


        /// <summary>
        /// Counterpart of the BY_LIGHTING filter: visible only for a room contour whose calculation
        /// mode is BY_TYPE.
        /// </summary>
        public bool Visible => _data
                                   .LumRoomData
                                   .IsRoomContour &&
                               _data.CalcMode == ElLumLtCalcMode.BY_TYPE;
    }
}
