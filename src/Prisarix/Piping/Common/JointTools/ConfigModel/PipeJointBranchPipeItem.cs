/*
 * Presents a two-branch branch-pipe joint as a tree item whose properties appear in a property
 * grid. It shows each branch's pipe diameter and short name. It keeps two editable gaps through
 * the base item and the branch-pipe fitting through the DbJoint record. Gap getters prefer the
 * item's positive value and otherwise fall back to the fitting, and GetGapByBranchIndex hands
 * those resolved gaps to the base class. IsMatch accepts a database tube joint only when its type,
 * category and per-pipe branch counts agree with these branches.
 */
using System;
using System.Linq;
using Prisarix.Acad.Objects;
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
using Prisarix.Piping.Common.JointTools.ReadOnlyProperty;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// The purpose group comes first, then the two branch groups, with the connection group last at
    /// 4.
    /// </summary>
    [CategoryOrders(
        PlatformLocalizationDictionary.Назначение,
        1,
        ПерваяВетка,
        2,
        ВтораяВетка,
        3,
        Соединение,
        4
    )]
    public sealed class PipeJointBranchPipeItem : PipeJointFittingBaseItem<BranchPipeJointBranches>,
        IPipeJointReducerItem
    {
        public PipeJointBranchPipeItem(BranchPipeJointBranches jointBranches, bool isAutoOriented) : base(
            jointBranches, isAutoOriented)
        {
        }

        /// <summary>
        /// Only the fitting is checked, so a record without a branch-pipe fitting counts as unset
        /// whatever its join method.
        /// </summary>
        protected override bool IsJointObjectSetted()
        {
            if (DbJoint?.BranchPipe == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The default record name omits the element count that BranchPipeDescription includes.
        /// </summary>
        public override string DbJointDefaultName =>
                $"{LocalizationManagerExtension.GetLocalizedString(PipingDBLocalizationDictionary.Тройник)}: {JointBranches.PipesDescription}";



        public override string Text => BranchPipeDescription;

        [PropertyOrder(100)]
        [Property(
            Text = PlatformLocalizationDictionary.Имя,
            Category = PlatformLocalizationDictionary.Назначение,
            ReadOnly = true)]
        public string BranchPipeDescription =>
            $"{LocalizationManagerExtension.GetLocalizedString(PipingDBLocalizationDictionary.Тройник)}: ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

        /// <summary>
        /// Indexing Branches[0] and Branches[1] assumes JointBranches always holds at least two
        /// branches.
        /// </summary>
        [PropertyOrder(110)]
        [Property(
            Text = PipingDBLocalizationDictionary.Диаметр,
            Category = ПерваяВетка,
            ReadOnly = true)]
        public string Diameter => JointBranches.Branches[0].Pipe.Diameter.ToString(System.Globalization.CultureInfo.InvariantCulture);

        [PropertyOrder(120)]
        [Property(Text = PlatformLocalizationDictionary.Имя, Category = ПерваяВетка, ReadOnly = true)]
        public string PipeDbName => JointBranches.Branches[0].Pipe.ShortName;

        [PropertyOrder(130)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsBranchPipeDbJointNotNull))]
        [Property(
            Text = PipingDBLocalizationDictionary.ЗазорИзготовленияОсновногоПодгибРамки,
            Category = ПерваяВетка,
            HasResetMenuItem = true)]
        public double GeomShift1
        {
            get
            {
                // A positive item gap wins. Zero or a negative value falls back to the fitting's
                // GeomShift1 when a fitting is chosen. GeomShift2 falls back on zero as well.
                var result = GetGeomShiftByIndex(0);
                if (result > 0)
                    return result;
                if (BranchPipe != null)
                    result = BranchPipe.GeomShift1;
                return result;
            }
            // Only the item's own gap is stored, and the fitting's GeomShift1 stays untouched.
            set { SetGeomShiftByIndex(0, value); }
        }

        [PropertyOrder(200)]
        [Property(
            Text = PipingDBLocalizationDictionary.Диаметр,
            Category = ВтораяВетка,
            ReadOnly = true)]
        public string Diameter2 => JointBranches.Branches[1].Pipe.Diameter.ToString(System.Globalization.CultureInfo.InvariantCulture);

        [PropertyOrder(210)]
        [Property(Text = PlatformLocalizationDictionary.Имя, Category = ВтораяВетка, ReadOnly = true)]
        public string PipeDbName2 => JointBranches.Branches[1].Pipe.ShortName;

        [PropertyOrder(220)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsBranchPipeDbJointNotNull))]
        [Property(
            Text = PipingDBLocalizationDictionary.ЗазорИзготовленияАбоненскиго,
            Category = ВтораяВетка,
            HasResetMenuItem = true)]
        public double GeomShift2
        {
            get
            {
                // Same fallback as GeomShift1, using branch index 1 and the fitting's GeomShift2.
                var result = GetGeomShiftByIndex(1);
                if (result > 0)
                    return result;
                if (BranchPipe != null)
                    result = BranchPipe.GeomShift2;
                return result;
            }
            // The setter stores only the item's gap, so setting 0 shows the fitting's gap again.
            set { SetGeomShiftByIndex(1, value); }
        }


        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(IsJoinMethodTypeEqualJoin<BranchPipeJointBranches>))]
        [Property(
            Text = PipingDBLocalizationDictionary.Тройник,
            Category = Соединение,
            EditorType = typeof(SelectObjectEditor<DbSelector<BranchPipeJointBranches, DbBranchPipe>>),
            HasResetMenuItem = true)]
        public DbBranchPipe BranchPipe
        {
            // Returns null both with no joint record and with no fitting chosen.
            get => DbJoint?.BranchPipe;
            set
            {
                // With no joint record, the chosen fitting is discarded.
                if (DbJoint == null)
                    return;

                DbJoint.BranchPipe = value;
                // The record is saved only if it has a DataObject, and the icons are refreshed
                // afterwards so they reflect the new fitting.
                DbJoint.DataObject?.SaveObject(DbJoint);
                UpdateImages();
            }
        }

        /// <inheritdoc />
        public override bool IsMatch(DbTubeJoint dbTubeJoint)
        {
            // Type and category are checked before the pipe list is examined.
            if (dbTubeJoint.JointType != Prisarix.PipingDB.Fittings.Joints.PipeJointType.BranchPipe)
            {
                return false;
            }

            if (GetItemCategory() != dbTubeJoint.JointCategory)
            {
                return false;
            }

            var pipes = dbTubeJoint.Branches.Pipes;
            // A branch-pipe record must list exactly two pipe entries.
            if (pipes.Count != 2)
            {
                return false;
            }

            // Количество ответвлений от каждой трубы
            foreach (var groupedBranch in JointBranches.GroupedBranches)
            {
                // For each pipe, its branch count here must equal the number of times it appears
                // in the record. For example, two branches on the same pipe need that pipe listed
                // twice.
                if (groupedBranch.Value.Count != pipes.Count(p => p == groupedBranch.Key))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps indices 0 and 1 onto the resolved gaps so the base class sees the same values the
        /// grid shows.
        /// </summary>
        protected override double GetGapByBranchIndex(int index)
        {
            switch (index)
            {
                case 0: return GeomShift1;
                case 1: return GeomShift2;
            }

            // Indices other than 0 and 1 are treated as having no gap.
            return 0;
        }
    }
}
