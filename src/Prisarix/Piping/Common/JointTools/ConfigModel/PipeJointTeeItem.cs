/*
 * Presents a three-branch tee joint as an editable item in a property grid, built on
 * PipeJointFittingBaseItem over TeeJointBranches. Read-only properties show the branch angle and
 * each pipe's diameter and short name. GeomShift1–3 show an end offset per branch, and fall back
 * to the selected DbTee's offsets when no value above zero is stored. Setting Tee writes the
 * chosen tee into DbJoint, saves it and refreshes images. IsMatch decides whether a database joint
 * fits these three pipes and their angle. GetGapByBranchIndex hands the GeomShift values to the
 * base class by branch index.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Prisarix.Data;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.WS.DbObjects;
using Prisarix.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Тройник
    /// </summary>
    [CategoryOrders(
        PlatformLocalizationDictionary.Параметры, 1,
        PipingDBLocalizationDictionary.Труба1, 2,
        PipingDBLocalizationDictionary.Труба2, 3,
        PipingDBLocalizationDictionary.Труба3, 4,
        PipingCommonLocalizationDictionary.Соединение, 10)]
    public sealed class PipeJointTeeItem : PipeJointFittingBaseItem<TeeJointBranches>, IPipeJointTeeItem
    {
        /// <summary>
        /// Создаёт экземпляр класса PipeJointTeeItem
        /// </summary>
        /// <param name="jointBranches">Объединения труб</param>
        /// <param name="isAutoOriented">Значение, указывающее, что нужно проводить автоподбор параметров</param>
        public PipeJointTeeItem(TeeJointBranches jointBranches, bool isAutoOriented)
            : base(jointBranches, isAutoOriented)
        {
        }

        /// <inheritdoc/>
        public override string Text => TeeDescription;

        /// <inheritdoc/>
        protected override bool IsJointObjectSetted()
        {
            // The joint counts as set once DbJoint exists and either its join method is not Join,
            // or, for Join, a tee has been chosen. A Join joint with no tee is still unset.
            return DbJoint != null &&
                (DbJoint.JoinMethod != JoinMethodType.Join ||
                DbJoint.Tee != null);
        }

        /// <inheritdoc/>
        public override string DbJointDefaultName =>
            $"{PipingDBLocalizationDictionary.Тройник.GetLocalizedString()}: {Angle}гр. {JointBranches.PipesDescription}";

        /// <summary>
        /// Описание тройника (Угол, количество элементов, маршрут)
        /// </summary>
        [PropertyOrder(99)]
        [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public string TeeDescription => $"{PipingDBLocalizationDictionary.Тройник.GetLocalizedString()}: {Angle}гр. ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

        /// <summary>
        /// Угол ответвления
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = PipingDBLocalizationDictionary.УголОтветвления, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public double Angle => JointBranches.GetAngleInDegrees();

        #region Труба 1

        /// <summary>
        /// Диаметр ДУ первой трубы
        /// </summary>
        [PropertyOrder(200)]
        [Property(Text = PipingDBLocalizationDictionary.Диаметр, Category = PipingDBLocalizationDictionary.Труба1, ReadOnly = true)]
        public string Diameter1 => JointBranches.Branches[0].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Наименование первой трубы
        /// </summary>
        [PropertyOrder(210)]
        [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PipingDBLocalizationDictionary.Труба1, ReadOnly = true)]
        public string PipeDbName1 => JointBranches.Branches[0].Pipe.ShortName;

        /// <summary>
        /// Отступ первой трубы
        /// </summary>
        [PropertyOrder(220)]
        [Property(Text = PipingDBLocalizationDictionary.Отступ1, Category = PipingDBLocalizationDictionary.Труба1, HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Base.PropertyVisible.PropertyVisible.IsJointTeeType))]
        public double GeomShift1
        {
            get
            {
                // The offset stored for branch 0 wins whenever it is above zero. Zero or a
                // negative value is treated as unset here and falls through to the tee's value.
                var shift = GetGeomShiftByIndex(0);
                if (shift > 0)
                {
                    return shift;
                }
                // With no tee selected, the stored value is returned as is, so the result may be
                // zero or negative. For example, stored 0 with no tee gives 0, and stored 0 with a
                // tee whose GeomShift1 is 25 gives 25.
                if (Tee != null)
                {
                    shift = Tee.GeomShift1;
                }
                return shift;
            }
            // Writing goes only to the per-branch store and never changes the tee's own offset.
            // After writing a value above zero, the getter returns exactly that value.
            set => SetGeomShiftByIndex(0, value);
        }

        #endregion Труба 1

        #region Труба 2

        /// <summary>
        /// Диаметр ДУ второй трубы
        /// </summary>
        [PropertyOrder(300)]
        [Property(Text = PipingDBLocalizationDictionary.Диаметр, Category = PipingDBLocalizationDictionary.Труба2, ReadOnly = true)]
        public string Diameter2 => JointBranches.Branches[1].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Наименование второй трубы
        /// </summary>
        [PropertyOrder(310)]
        [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PipingDBLocalizationDictionary.Труба2, ReadOnly = true)]
        public string PipeDbName2 => JointBranches.Branches[1].Pipe.ShortName;

        /// <summary>
        /// Отступ второй трубы
        /// </summary>
        [PropertyOrder(320)]
        [Property(Text = PipingDBLocalizationDictionary.Отступ2, Category = PipingDBLocalizationDictionary.Труба2, HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Base.PropertyVisible.PropertyVisible.IsJointTeeType))]
        public double GeomShift2
        {
            get
            {
                // Same rule as GeomShift1, applied to branch 1 and falling back to the tee's
                // GeomShift2.
                var shift = GetGeomShiftByIndex(1);
                if (shift > 0)
                {
                    return shift;
                }
                if (Tee != null)
                {
                    shift = Tee.GeomShift2;
                }
                return shift;
            }
            set => SetGeomShiftByIndex(1, value);
        }
        #endregion Труба 2

        #region Труба 3

        /// <summary>
        /// Диаметр ДУ третьей трубы
        /// </summary>
        [PropertyOrder(400)]
        [Property(Text = PipingDBLocalizationDictionary.Диаметр, Category = PipingDBLocalizationDictionary.Труба3, ReadOnly = true)]
        public string Diameter3 => JointBranches.Branches[2].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Наименование третьей трубы
        /// </summary>
        [PropertyOrder(410)]
        [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PipingDBLocalizationDictionary.Труба3, ReadOnly = true)]
        public string PipeDbName3 => JointBranches.Branches[2].Pipe.ShortName;

        /// <summary>
        /// Отступ третьей трубы
        /// </summary>
        [PropertyOrder(420)]
        [Property(Text = PipingDBLocalizationDictionary.Отступ3, Category = PipingDBLocalizationDictionary.Труба3, HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Base.PropertyVisible.PropertyVisible.IsJointTeeType))]
        public double GeomShift3
        {
            get
            {
                // Same rule, applied to branch 2 and falling back to the tee's GeomShift3.
                var shift = GetGeomShiftByIndex(2);
                if (shift > 0)
                {
                    return shift;
                }
                if (Tee != null)
                {
                    shift = Tee.GeomShift3;
                }
                return shift;
            }
            set => SetGeomShiftByIndex(2, value);
        }

        #endregion Труба 3
        /// <summary>
        /// Тройник
        /// </summary>
        [PropertyOrder(600)]
        [Property(Text = PipingDBLocalizationDictionary.Тройник, Category = PipingCommonLocalizationDictionary.Соединение, EditorType = typeof(SelectObjectEditor<DbSelector<TeeJointBranches, DbTee>>), HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(ReadOnlyProperty.PropertyVisible.IsJoinMethodTypeEqualJoin<TeeJointBranches>))]
        public DbTee Tee
        {
            // Reads through DbJoint, so with no joint the property shows null.
            get => DbJoint?.Tee;
            set
            {
                // With no DbJoint there is nowhere to keep the choice, so the assignment is
                // silently dropped.
                if (DbJoint == null)
                {
                    return;
                }
                DbJoint.Tee = value;
                // The change is persisted only when the joint has a DataObject; otherwise the tee
                // is set in memory alone. Images are refreshed after the save so they reflect the
                // new tee.
                DbJoint.DataObject?.SaveObject(DbJoint);
                UpdateImages();
            }
        }

        /// <summary>
        /// Сравнение тройника
        /// </summary>
        /// <param name="dbTubeJoint">Элемент базы для сравнения</param>
        public override bool IsMatch(DbTubeJoint dbTubeJoint)
        {
            // Checks run from cheapest to most expensive: joint type, then category, then branch
            // count, and only then the pipe and angle comparison.
            if (dbTubeJoint.JointType != PipeJointType.Tee)
            {
                return false;
            }
            // Category must match exactly, so a tee with the same pipes but a different category
            // is not a match.
            if (GetItemCategory() != dbTubeJoint.JointCategory)
            {
                return false;
            }

            var dbTubeJointPipes = dbTubeJoint.Branches.Pipes;
            var angle = dbTubeJoint.MainAngle;
            // A tee needs exactly three database pipes; any other count is rejected before
            // StraightTee.IsCompatible sees it.
            if (dbTubeJointPipes.Count != 3)
            {
                return false;
            }
            // This item's pipes are taken in branch order, the same order that Diameter1–3 and
            // PipeDbName1–3 read from.
            var pipes = JointBranches.Branches.Select(b => b.Pipe).ToList();
            var tempAngle = JointBranches.GetAngleInDegrees();
            // Compares the database pipes and main angle with this item's pipes and the angle from
            // GetAngleInDegrees. The out value is not needed here.
            return StraightTee.IsCompatible(dbTubeJointPipes, pipes, angle, tempAngle, out _);
        }

        /// <summary>
        /// Значение смещения торца для определённого индекса ответвления
        /// </summary>
        /// <param name="index">Индекс ответвления трубы</param>
        protected override double GetGapByBranchIndex(int index)
        {
            // Branch indices 0 to 2 map to GeomShift1 to GeomShift3, so the gap includes the tee
            // fallback. Any other index gives a gap of 0.
            switch (index)
            {
                case 0:
                    return GeomShift1;
                case 1:
                    return GeomShift2;
                case 2:
                    return GeomShift3;
                default:
                    return 0;
            }
        }
    }
}
