/*
 * Presents a biplanar cross joint with four branches as a tree item whose properties appear in a
 * property grid. Read-only properties show the three branch angles and each branch's pipe diameter
 * and short name. Four editable gaps and the chosen cross fitting are kept through the base item
 * and the DbJoint record. Each gap getter prefers the item's own positive value and otherwise
 * falls back to the selected fitting, and GetGapByBranchIndex hands those resolved gaps to the
 * base class by branch index. IsMatch tests whether a database tube joint fits these branches, and
 * the CrossBiplanar setter saves the record and refreshes images.
 */
using System.ComponentModel.DataAnnotations;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base.PropertyVisible;
using PropertyVisible = Prisarix.Piping.Common.Base.PropertyVisible.PropertyVisible;
using static Prisarix.Piping.Common.JointTools.ReadOnlyProperty.PropertyVisible;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using static Prisarix.Studio.Images;
using Prisarix.Studio.Tree;
using Prisarix.WS.DbObjects;
using static Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary;
using static Prisarix.PlatformLocalizationDictionary;
using Prisarix.Piping.Common.JointTools.ReadOnlyProperty;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Each category is paired with its order number: purpose first, the four branch groups 2 to 5,
    /// and the connection group last at 10.
    /// </summary>
    [CategoryOrders(
        PlatformLocalizationDictionary.Назначение,
        1,
        PipingDBLocalizationDictionary.ПерваяВетка,
        2,
        PipingDBLocalizationDictionary.ВтораяВетка,
        3,
        PipingDBLocalizationDictionary.ТретьяВетка,
        4,
        PipingDBLocalizationDictionary.ЧетвертаяВетка,
        5,
        Соединение,
        10
        )]
    public sealed class PipeJointBiplanarCrossItem : PipeJointFittingBaseItem<BiplanarCrossJointBranches>,
        IPipeJointBiplanarCrossItem
    {
        /// <summary>
        /// The branches and the auto-orientation flag go straight to the base item; this class adds
        /// no state of its own.
        /// </summary>
        public PipeJointBiplanarCrossItem(BiplanarCrossJointBranches jointBranches, bool isAutoOriented) :
            base(jointBranches, isAutoOriented)
        {
        }

        /// <summary>
        /// The tree shows the full description, including the element count, rather than
        /// DbJointDefaultName.
        /// </summary>
        public override string Text => CrossDescription;

        protected override bool IsJointObjectSetted()
        {
            // Because && binds tighter than ||, the record counts as unset when DbJoint is null,
            // or when its join method is Join and no cross fitting is chosen. Any other join
            // method counts as set without a fitting.
            if (DbJoint == null ||
                DbJoint.JoinMethod == JoinMethodType.Join &&
                DbJoint.CrossBiplanar == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike CrossDescription, the default record name leaves out the element count.
        /// </summary>
        public override string DbJointDefaultName =>
                $"{LocalizationManagerExtension.GetLocalizedString(PipingDBLocalizationDictionary.ДвойнойКрестВПлоскости)}: {AngleDescription}гр. {JointBranches.PipesDescription}";

        [PropertyOrder(99)]
        [Property(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Назначение, ReadOnly = true)]
        public string CrossDescription =>
            $"{LocalizationManagerExtension.GetLocalizedString(PipingDBLocalizationDictionary.ДвойнойКрестВПлоскости)}: {AngleDescription}гр. ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

        /// <summary>
        /// Gives one angle when all three match and the full triple otherwise, so the names stay
        /// short for symmetric crosses.
        /// </summary>
        private string AngleDescription
        {
            get
            {
                // EqualsWithEpsilon lets angles that differ only by rounding collapse to one
                // value. For example, 90, 90, 90 gives "90", while 90, 90, 45 falls through to
                // give "90-90-45".
                if (FirstAngle.EqualsWithEpsilon(SecondAngle) && FirstAngle.EqualsWithEpsilon(ThirdAngle))
                {
                    return FirstAngle.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                return $"{FirstAngle}-{SecondAngle}-{ThirdAngle}";
            }
        }

        /// <summary>
        /// The three angles are read from JointBranches in degrees on every access, so they are
        /// never cached here.
        /// </summary>
        [PropertyOrder(100)]
        [Property(
            Text = PipingDBLocalizationDictionary.УголПервойВетки,
            Category = PlatformLocalizationDictionary.Назначение,
            ReadOnly = true)]
        public double FirstAngle => JointBranches.GetFirstAngleInDegrees();

        [PropertyOrder(101)]
        [Property(
            Text = PipingDBLocalizationDictionary.УголВторойВетки,
            Category = PlatformLocalizationDictionary.Назначение,
            ReadOnly = true)]
        public double SecondAngle => JointBranches.GetSecondAngleInDegrees();

        [PropertyOrder(102)]
        [Property(
            Text = PipingDBLocalizationDictionary.УголТретьейВетки,
            Category = PlatformLocalizationDictionary.Назначение,
            ReadOnly = true)]
        public double ThirdAngle => JointBranches.GetThirdAngleInDegrees();

        /// <summary>
        /// Indexing Branches[0] through Branches[3] assumes JointBranches always holds at least
        /// four branches for this item.
        /// </summary>
        [PropertyOrder(200)]
        [Property(Text = PipingDBLocalizationDictionary.Диаметр, Category = PipingDBLocalizationDictionary.ПерваяВетка, ReadOnly = true)]
        public string Diameter1 => JointBranches.Branches[0].Pipe.Diameter.ToString(System.Globalization.CultureInfo.InvariantCulture);

        [PropertyOrder(210)]
        [Property(Text = PlatformLocalizationDictionary.Имя, Category = PipingDBLocalizationDictionary.ПерваяВетка, ReadOnly = true)]
        public string PipeDbName1 => JointBranches.Branches[0].Pipe.ShortName;

        [PropertyOrder(220)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsJointBiplanarCrossType))]
        [Property(
            Text = PipingDBLocalizationDictionary.ЗазорИзготовленияПервойВетки,
            Category = PipingDBLocalizationDictionary.ПерваяВетка,
            HasResetMenuItem = true)]
        public double GeomShift1
        {
            get
            {
                // A positive item gap wins. Otherwise the selected fitting's GeomShift1 is used.
                // With no fitting, the item's own zero or negative value is returned. For example,
                // an item gap of 0 with a fitting gap of 3 yields 3.
                var result = GetGeomShiftByIndex(0);
                if (result > 0)
                    return result;
                if (CrossBiplanar != null)
                    result = CrossBiplanar.GeomShift1;

                return result;
            }
            // The setter writes only the item's own gap and leaves the fitting's value unchanged.
            // Setting 0 therefore brings the fitting's gap back on the next read.
            set { SetGeomShiftByIndex(0, value); }
        }

        [PropertyOrder(300)]
        [Property(
            Text = PipingDBLocalizationDictionary.Диаметр,
            Category = PipingDBLocalizationDictionary.ВтораяВетка,
            ReadOnly = true)]
        public string Diameter2 => JointBranches.Branches[1].Pipe.Diameter.ToString(System.Globalization.CultureInfo.InvariantCulture);

        [PropertyOrder(310)]
        [Property(Text = PlatformLocalizationDictionary.Имя, Category = PipingDBLocalizationDictionary.ВтораяВетка, ReadOnly = true)]
        public string PipeDbName2 => JointBranches.Branches[1].Pipe.ShortName;

        [PropertyOrder(320)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsJointBiplanarCrossType))]
        [Property(
            Text = PipingDBLocalizationDictionary.ЗазорИзготовленияВторойВетки,
            Category = PipingDBLocalizationDictionary.ВтораяВетка,
            HasResetMenuItem = true)]
        public double GeomShift2
        {
            get
            {
                // Same fallback as GeomShift1, using branch index 1 and the fitting's GeomShift2.
                var result = GetGeomShiftByIndex(1);
                if (result > 0)
                    return result;
                if (CrossBiplanar != null)
                    result = CrossBiplanar.GeomShift2;

                return result;
            }
            set { SetGeomShiftByIndex(1, value); }
        }

        [PropertyOrder(400)]
        [Property(
            Text = PipingDBLocalizationDictionary.Диаметр,
            Category = PipingDBLocalizationDictionary.ТретьяВетка,
            ReadOnly = true)]
        public string Diameter3 => JointBranches.Branches[2].Pipe.Diameter.ToString(System.Globalization.CultureInfo.InvariantCulture);

        [PropertyOrder(410)]
        [Property(
            Text = PlatformLocalizationDictionary.Имя,
            Category = PipingDBLocalizationDictionary.ТретьяВетка,
            ReadOnly = true)]
        public string PipeDbName3 => JointBranches.Branches[2].Pipe.ShortName;

        [PropertyOrder(420)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsJointBiplanarCrossType))]
        [Property(
            Text = PipingDBLocalizationDictionary.ЗазорИзготовленияТретьейВетки,
            Category = PipingDBLocalizationDictionary.ТретьяВетка,
            HasResetMenuItem = true)]
        public double GeomShift3
        {
            get
            {
                // Same fallback, using branch index 2 and the fitting's GeomShift3.
                var result = GetGeomShiftByIndex(2);
                if (result > 0)
                    return result;
                if (CrossBiplanar != null)
                    result = CrossBiplanar.GeomShift3;

                return result;
            }
            set { SetGeomShiftByIndex(2, value); }
        }

        [PropertyOrder(500)]
        [Property(
            Text = PipingDBLocalizationDictionary.Диаметр,
            Category = PipingDBLocalizationDictionary.ЧетвертаяВетка,
            ReadOnly = true)]
        public string Diameter4 => JointBranches.Branches[3].Pipe.Diameter.ToString(System.Globalization.CultureInfo.InvariantCulture);

        [PropertyOrder(510)]
        [Property(
            Text = PlatformLocalizationDictionary.Имя,
            Category = PipingDBLocalizationDictionary.ЧетвертаяВетка,
            ReadOnly = true)]
        public string PipeDbName4 => JointBranches.Branches[3].Pipe.ShortName;

        [PropertyOrder(520)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsJointBiplanarCrossType))]
        [Property(
            Text = PipingDBLocalizationDictionary.ЗазорИзготовленияЧетвертойВетки,
            Category = PipingDBLocalizationDictionary.ЧетвертаяВетка,
            HasResetMenuItem = true)]
        public double GeomShift4
        {
            get
            {
                // Same fallback, using branch index 3 and the fitting's GeomShift4.
                var result = GetGeomShiftByIndex(3);
                if (result > 0)
                    return result;
                if (CrossBiplanar != null)
                    result = CrossBiplanar.GeomShift4;

                return result;
            }
            set { SetGeomShiftByIndex(3, value); }
        }


        /// <summary>
        /// The editor offers DbCrossBiplanar objects through a DbSelector bound to these branch
        /// types, and HasResetMenuItem adds a reset entry for the choice.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(IsJoinMethodTypeEqualJoin<BiplanarCrossJointBranches>))]
        [Property(
            Text = PipingDBLocalizationDictionary.ДвойнойКрестВПлоскости,
            Category = Соединение,
            EditorType = typeof(SelectObjectEditor<DbSelector<BiplanarCrossJointBranches, DbCrossBiplanar>>),
            HasResetMenuItem = true)]
        public DbCrossBiplanar CrossBiplanar
        {
            // Returns null when there is no joint record as well as when no fitting is chosen.
            get { return DbJoint?.CrossBiplanar; }
            set
            {
                // Without a joint record there is nowhere to store the fitting, so the assignment
                // is dropped.
                if (DbJoint == null)
                    return;

                DbJoint.CrossBiplanar = value;
                // The record is saved only when it has a DataObject. UpdateImages runs after the
                // assignment so the icons reflect the new fitting.
                DbJoint.DataObject?.SaveObject(DbJoint);
                UpdateImages();
            }
        }

        /// <inheritdoc />
        public override bool IsMatch(DbTubeJoint dbTubeJoint)
        {
            // The cheap checks run first (type, category, pipe count), and only then the geometric
            // compatibility test.
            if (dbTubeJoint.JointType != Prisarix.PipingDB.Fittings.Joints.PipeJointType.Cross)
            {
                return false;
            }

            if (GetItemCategory() != dbTubeJoint.JointCategory)
            {
                return false;
            }

            // A biplanar cross needs exactly four pipe entries in the record's branches.
            if (dbTubeJoint.Branches.Pipes.Count != 4)
            {
                return false;
            }

            return BiplanarCross.IsCompatible(JointBranches, dbTubeJoint);
        }

        /// <summary>
        /// Maps branch indices 0 to 3 onto the resolved gaps, so the base class gets the same
        /// fallback values the grid shows.
        /// </summary>
        protected override double GetGapByBranchIndex(int index)
        {
            switch (index)
            {
                case 0: return GeomShift1;
                case 1: return GeomShift2;
                case 2: return GeomShift3;
                case 3: return GeomShift4;
            }

            // Any index outside 0 to 3 is treated as having no gap.
            return 0;
        }
    }
}
