/*
 * Holds visibility filters for properties. Each class implements IFilterPropertyProvider through a
 * Visible getter that tests an equipment object, a board or an IGxlSetter captured at
 * construction. Most filters test the equipment's load category together with its socket flag,
 * phase count or work mode, and the setter-based filters read calculation flags. Every constructor
 * rejects a null equipment or board through Guard, and only IsSp also rejects a null setter.
 * Visible is worked out again on each read, so it follows later changes to the captured objects.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Te.PropertyVisible
{
    public class PropertyVisible
    {
        public sealed class LoadingCategoryIsComplex : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public LoadingCategoryIsComplex(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Because the ! applies to the nullable UseSocket, the comparison is true only when
            /// UseSocket is false. The property is shown only for a socketless Complex load.
            /// </summary>
            public bool Visible => !_equip?.UseSocket == true && _equip?.LoadCategory == LoadingCategory.Complex;
        }

        public sealed class LoadingCategoryIsEngine : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public LoadingCategoryIsEngine(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Shown only when UseSocket is false and the category is Engine.
            /// </summary>
            public bool Visible => !_equip?.UseSocket == true && _equip?.LoadCategory == LoadingCategory.Engine;
        }

        public sealed class LoadingCategoryIsEngineOrComplex : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public LoadingCategoryIsEngineOrComplex(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Socket use is not checked here, so an Engine or Complex load is shown even when it
            /// runs from a socket.
            /// </summary>
            public bool Visible => _equip.LoadCategory == LoadingCategory.Engine || _equip.LoadCategory == LoadingCategory.Complex;
        }

        public sealed class LoadingCategoryIsEngineOrComplexOrBoard : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public LoadingCategoryIsEngineOrComplexOrBoard(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Board is added to the Engine and Complex set. Any other category hides the property,
            /// whatever the socket flag is.
            /// </summary>
            public bool Visible => _equip.LoadCategory == LoadingCategory.Engine ||
                                   _equip.LoadCategory == LoadingCategory.Complex ||
                                   _equip.LoadCategory == LoadingCategory.Board;
        }

        public sealed class LoadingCategoryIsHeater : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public LoadingCategoryIsHeater(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Shown only when UseSocket is false and the category is Heating.
            /// </summary>
            public bool Visible => !_equip?.UseSocket == true && _equip?.LoadCategory == LoadingCategory.Heating;
        }

        public sealed class IsKiAndLoadingCategoryIsNotBoard : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public IsKiAndLoadingCategoryIsNotBoard(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// IsKi must be true and the category must be anything but Board. For example, a Ki
            /// board stays hidden.
            /// </summary>
            public bool Visible => _equip.IsKi && _equip.LoadCategory != LoadingCategory.Board;
        }

        public sealed class IsTep : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;
            /// <summary>
            /// The setter may be null, because only the equipment is guarded.
            /// </summary>
            private readonly IGxlSetter _setter;

            public IsTep(ITechnicalEquip equip, IGxlSetter setter)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));
                _equip = equip;
                _setter = setter;
            }

            /// <summary>
            /// When the setter is null, the lifted comparison null == null is true and
            /// short-circuits, so the property is shown. Otherwise IsTepCalculation decides. The
            /// equipment plays no part in the result.
            /// </summary>
            public bool Visible => _setter?.IsTepCalculation == null || _setter.IsTepCalculation;
        }

        public sealed class IsGlxGroupAndIsShowGxProp : IFilterPropertyProvider
        {
            private readonly IGxlSetter _setter;
            private readonly ITechnicalEquip _equip;

            public IsGlxGroupAndIsShowGxProp(ITechnicalEquip equip, IGxlSetter setter)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _setter = setter;
                _equip = equip;
            }
            /// <summary>
            /// A null setter is treated as allowing Gx properties, so IsGxlGroup alone decides in
            /// that case.
            /// </summary>
            public bool Visible => _equip.IsGxlGroup && (_setter == null || _setter.ShowGx);
        }

        public sealed class IsUsingSocket : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public IsUsingSocket(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }
            /// <summary>
            /// Shown exactly when UseSocket is true, which is the case the socketless category
            /// filters exclude.
            /// </summary>
            public bool Visible => _equip.UseSocket;
        }

        public sealed class IsSp : IFilterPropertyProvider
        {
            private readonly TechEquipBoard _board;
            private readonly IGxlSetter _setter;

            public IsSp(TechEquipBoard board, IGxlSetter setter)
            {
                // Both arguments are guarded here, unlike the other setter-based filters.
                Guard.ThrowIf.Argument.IsNull(setter, nameof(setter));
                Guard.ThrowIf.Argument.IsNull(board, nameof(board));

                _board = board;
                _setter = setter;
            }

            /// <summary>
            /// Shown only when the setter reports IsSpCalculation as true. The board plays no part
            /// in the result.
            /// </summary>
            public bool Visible => _setter?.IsSpCalculation == true;
        }

        public sealed class LoadingCategoryIsBoard : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public LoadingCategoryIsBoard(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Comparing the nullable UseSocket with false means a board that uses a socket stays
            /// hidden.
            /// </summary>
            public bool Visible => _equip?.UseSocket == false && _equip.LoadCategory == LoadingCategory.Board; 
        }

        public sealed class LoadingCategoryIsNotBoard : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public LoadingCategoryIsNotBoard(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Only the category is tested, so socket use does not affect the result.
            /// </summary>
            public bool Visible => _equip.LoadCategory != LoadingCategory.Board;
        }

        public sealed class PhaseCountIsThreeAndLoadingCategoryIsNotBoard : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public PhaseCountIsThreeAndLoadingCategoryIsNotBoard(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Requires three-phase equipment. A three-phase Board is still hidden, and any other
            /// phase count hides the property.
            /// </summary>
            public bool Visible => _equip.PhaseCount == DbFider.PhaseCountEnum.THREE && _equip.LoadCategory != LoadingCategory.Board;
        }

        public sealed class PurposeWorkModeIsReserve : IFilterPropertyProvider
        {
            private readonly ITechnicalEquip _equip;

            public PurposeWorkModeIsReserve(ITechnicalEquip equip)
            {
                Guard.ThrowIf.Argument.IsNull(equip, nameof(equip));

                _equip = equip;
            }

            /// <summary>
            /// Shown only for the RESERVE work mode.
            /// </summary>
            public bool Visible => _equip.PurposeWorkMode == PurposeWorkEnum.RESERVE;
        }
    }
}
