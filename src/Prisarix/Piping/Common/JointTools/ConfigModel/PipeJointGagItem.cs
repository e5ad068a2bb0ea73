/*
 * Presents a gag joint on a single branch as an item. Its properties show the branch pipe, an
 * editable geometric shift and the DbGag held by the joint record. The display text and the
 * default name each join a localized label with the branches' pipe description. The shift getter
 * prefers the value the base class stores for a branch index and falls back to the gag's own
 * shift; GetGapByBranchIndex hands that result back to the base. IsMatch decides whether a
 * DbTubeJoint record describes the same gag joint.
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
public sealed class PipeJointGagItem : PipeJointFittingBaseItem<GagJointBranches>, IPipeJointGagItem
{
    public PipeJointGagItem(GagJointBranches jointBranches, bool isAutoOriented) : base(jointBranches, isAutoOriented)
    {
    }

    /// <summary>
    /// The joint counts as set only when a joint record exists and it holds a gag; a record without
    /// a gag is not enough.
    /// </summary>
    protected override bool IsJointObjectSetted() => DbJoint?.Gag != null;

    public override string DbJointDefaultName => PipingDBLocalizationDictionary.Заглушка.GetLocalizedString() + ": " + JointBranches.PipesDescription;

    public override string Text => ReducerDescription;

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.Элемент, Category = PlatformLocalizationDictionary.ОбщиеСвойства, ReadOnly = true)]
    public string ReducerDescription => $"{PipingDBLocalizationDictionary.Заглушка.GetLocalizedString()}: ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

    [PropertyOrder(110)]
    [Property(Text = PipingDBLocalizationDictionary.Диаметр, Category = PipingCommonLocalizationDictionary.ПерваяВетка, ReadOnly = true)]
    public string Diameter1 => JointBranches.Branches[0].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    [PropertyOrder(120)]
    [Property(Text = PlatformLocalizationDictionary.Элемент, Category = PipingCommonLocalizationDictionary.ПерваяВетка, ReadOnly = true)]
    public string PipeDbName1 => JointBranches.Branches[0].Pipe.ShortName;

    [PropertyOrder(130)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsGagDbJointNotNull))]
    [Property(Text = PipingDBLocalizationDictionary.Сдвиг, Category = PipingCommonLocalizationDictionary.ПерваяВетка, HasResetMenuItem = true)]
    public double GeomShift1
    {
        get
        {
            // A positive stored shift wins. Otherwise the gag's GeomShift1 applies, e.g. a stored
            // 0 and a gag shift of 5 give 5. With no gag, the stored value is returned as it is,
            // even when it is zero or negative.
            var geomShift = GetGeomShiftByIndex(0);
            if (geomShift > 0)
            {
                return geomShift;
            }

            if (Gag != null)
            {
                geomShift = Gag.GeomShift1;
            }

            return geomShift;
        }
        set => SetGeomShiftByIndex(0, value);
    }

    [PropertyOrder(600)]
    [DynamicPropertyFilter(typeof(ReadOnlyProperty.PropertyVisible.IsJoinMethodTypeEqualJoin<GagJointBranches>))]
    [Property(Text = PipingDBLocalizationDictionary.Заглушка, Category = PipingCommonLocalizationDictionary.Соединение, EditorType = typeof(SelectObjectEditor<DbSelector<GagJointBranches, DbGag>> ), HasResetMenuItem = true)]
    public DbGag? Gag 
    { 
        get => DbJoint?.Gag; 
        set 
        {
            // Without a joint record there is nowhere to keep the choice, so the new value is
            // dropped without notice.
            if (DbJoint == null)
            {
                return;
            }

            DbJoint.Gag = value;
            // The record is saved after the assignment, so the saved state carries the new gag,
            // and the images are then refreshed. Nothing is saved when the joint has no
            // DataObject.
            DbJoint.DataObject?.SaveObject(DbJoint);
            UpdateImages();
        } 
    }

    public override bool IsMatch(PipingDB.Fittings.Joints.DbTubeJoint dbTubeJoint)
    {
        if (dbTubeJoint.JointType != PipingDB.Fittings.Joints.PipeJointType.Gag)
        {
            return false;
        }

        if (GetItemCategory() != dbTubeJoint.JointCategory)
        {
            return false;
        }

        var braches = dbTubeJoint.Branches.Pipes;
        if (braches.Count != 1)
        {
            return false;
        }

        // Each group of identical pipes must appear in the record exactly as often as in the
        // group, e.g. a group A holding one branch matches pipes [A] but not [B].
        foreach (var groupedBranch in JointBranches.GroupedBranches)
        {
            if (groupedBranch.Value.Count != braches.Count(p => p == groupedBranch.Key))
            {
                return false;
            }
        }

        return true;
    }

    protected override double GetGapByBranchIndex(int index) =>
        index switch
        {
            0 => GeomShift1,
            _ => 0
        };
}
