/*
 * Presents a two-branch reducer joint as an item. Its properties show both branch pipes, an
 * editable geometric shift per branch and the DbMuff held as the joint record's Reducer. The shift
 * getters prefer the value the base class keeps for each branch index and fall back to the
 * reducer's own shifts; GetGapByBranchIndex hands those values to the base by index. Setting
 * Reducer writes through to the joint record, saves it and refreshes the images. IsMatch checks
 * whether a DbTubeJoint record describes the same reducer with the same pair of pipes.
 */
using System;
using System.Globalization;
using System.Linq;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Base.PropertyVisible;
using static Prisarix.Piping.Common.JointTools.ReadOnlyProperty.PropertyVisible;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

[CategoryOrders(PlatformLocalizationDictionary.ОбщиеСвойства, 1, 
    PipingCommonLocalizationDictionary.ПерваяВетка, 2, 
    PipingCommonLocalizationDictionary.ВтораяВетка, 3, 
    PipingCommonLocalizationDictionary.Соединение, 4)]
public sealed class PipeJointReducerItem : PipeJointFittingBaseItem<ReducerJointBranches>, IPipeJointReducerItem
{
    public PipeJointReducerItem(ReducerJointBranches jointBranches, bool isAutoOriented) : base(jointBranches, isAutoOriented)
    {
    }

    /// <summary>
    /// True only when a joint record exists and it already holds a reducer.
    /// </summary>
    protected override bool IsJointObjectSetted() => DbJoint?.Reducer != null;

    public override string DbJointDefaultName => PipingDBLocalizationDictionary.Переходник.GetLocalizedString() + ": " + JointBranches.PipesDescription;
        
    public override string Text => ReducerDescription;

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.Элемент, Category = PlatformLocalizationDictionary.ОбщиеСвойства, ReadOnly = true)]
    public string ReducerDescription => $"{PipingDBLocalizationDictionary.Переходник.GetLocalizedString()}: ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

    [PropertyOrder(110)]
    [Property(Text = PipingDBLocalizationDictionary.Диаметр, Category = PipingCommonLocalizationDictionary.ПерваяВетка, ReadOnly = true)]
    public string Diameter1 => JointBranches.Branches[0].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    [PropertyOrder(120)]
    [Property(Text = PlatformLocalizationDictionary.Элемент, Category = PipingCommonLocalizationDictionary.ПерваяВетка, ReadOnly = true)]
    public string PipeDbName1 => JointBranches.Branches[0].Pipe.ShortName;

    [PropertyOrder(130)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsReducerDbJointNotNull))]
    [Property(Text = PipingDBLocalizationDictionary.Сдвиг, Category = PipingCommonLocalizationDictionary.ПерваяВетка, HasResetMenuItem = true)]
    public double GeomShift1
    {
        get
        {
            // A positive stored shift wins. Otherwise the reducer's GeomShift1 applies, e.g. a
            // stored 0 and a reducer shift of 4 give 4. With no reducer, the stored value is
            // returned unchanged.
            var geomShift = GetGeomShiftByIndex(0);
            if (geomShift > 0)
            {
                return geomShift;
            }

            if (Reducer != null)
            {
                geomShift = Reducer.GeomShift1;
            }

            return geomShift;
        }
        set => SetGeomShiftByIndex(0, value);
    }

    [PropertyOrder(200)]
    [Property(Text = PipingDBLocalizationDictionary.Диаметр, Category = PipingCommonLocalizationDictionary.ВтораяВетка, ReadOnly = true)]
    public string Diameter2 => JointBranches.Branches[1].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    [PropertyOrder(210)]
    [Property(Text = PlatformLocalizationDictionary.Элемент, Category = PipingCommonLocalizationDictionary.ВтораяВетка, ReadOnly = true)]
    public string PipeDbName2 => JointBranches.Branches[1].Pipe.ShortName;

    [PropertyOrder(220)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsReducerDbJointNotNull))]
    [Property(Text = PipingDBLocalizationDictionary.Сдвиг2, Category = PipingCommonLocalizationDictionary.ВтораяВетка, HasResetMenuItem = true)]
    public double GeomShift2
    {
        get
        {
            // Uses the same fallback as GeomShift1, but for branch index 1 and the reducer's
            // GeomShift2.
            var geomShift = GetGeomShiftByIndex(1);
            if (geomShift > 0)
            {
                return geomShift;
            }

            if (Reducer != null)
            {
                geomShift = Reducer.GeomShift2;
            }

            return geomShift;
        }
        set => SetGeomShiftByIndex(1, value);
    }

    [PropertyOrder(600)]
    [DynamicPropertyFilter(typeof(ReadOnlyProperty.PropertyVisible.IsJoinMethodTypeEqualJoin<ReducerJointBranches>))]
    [Property(Text = PipingDBLocalizationDictionary.Переходник, Category = PipingCommonLocalizationDictionary.Соединение, EditorType = typeof(SelectObjectEditor<DbSelector<ReducerJointBranches, DbMuff>> ), HasResetMenuItem = true)]
    public DbMuff? Reducer
    {
        get => DbJoint?.Reducer;
        set 
        {
            if (DbJoint == null)
            {
                return;
            }

            DbJoint.Reducer = value;
            // The record is saved only after the new reducer is assigned, and only when it has a
            // DataObject. A missing joint record leaves everything unchanged.
            DbJoint.DataObject?.SaveObject(DbJoint);
            UpdateImages();
        }
    }

    public override bool IsMatch(PipingDB.Fittings.Joints.DbTubeJoint dbTubeJoint)
    {
        if (dbTubeJoint.JointType != PipingDB.Fittings.Joints.PipeJointType.Reducer)
        {
            return false;
        }

        if (GetItemCategory() != dbTubeJoint.JointCategory)
        {
            return false;
        }

        var braches = dbTubeJoint.Branches.Pipes;
        // A reducer record must list exactly two pipes before the per-group counts are compared.
        if (braches.Count != 2)
        {
            return false;
        }

        // Each group of identical pipes must occur equally often in the record, e.g. groups A:1
        // and B:1 match [A, B] but not [A, A], and a group A:2 matches [A, A].
        foreach (var groupedBranch in JointBranches.GroupedBranches)
        {
            if (groupedBranch.Value.Count != braches.Count(p => p == groupedBranch.Key))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Indexes above 1 have no shift and give 0.
    /// </summary>
    protected override double GetGapByBranchIndex(int index) =>
        index switch
        {
            0 => GeomShift1,
            1 => GeomShift2,
            _ => 0
        };
}
