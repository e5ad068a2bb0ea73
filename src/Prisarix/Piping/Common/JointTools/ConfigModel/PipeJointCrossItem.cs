/*
 * Models a four-branch cross joint group for a property grid. For each branch it shows the
 * diameter and pipe name read-only and lets the user edit a touch-point shift. Each shift getter
 * prefers a positive value held by the base index helpers and otherwise falls back to the matching
 * shift of the chosen cross. GetGapByBranchIndex passes those shifts to the base class as branch
 * gaps. The Cross property writes the chosen cross into the current DbJoint and saves it. IsMatch
 * decides whether a stored DbTubeJoint can serve this group.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Windows.Forms;
using Prisarix.Acad.Objects;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base.PropertyVisible;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

/// <summary>
/// Grid sections appear in the listed rank order: description first, then the four branch sections
/// ranked 2 to 5, and the joint section last at 10.
/// </summary>
[CategoryOrders(
        PlatformLocalizationDictionary.Описание, 1,
        PipingDBLocalizationDictionary.ДанныеПервойВетки, 2,
        PipingDBLocalizationDictionary.ДанныеВторойВетки, 3,
        PipingDBLocalizationDictionary.ДанныеТретьейВетки, 4,
        PipingDBLocalizationDictionary.ДанныеЧетвертойВетки, 5,
        PipingCommonLocalizationDictionary.Соединение, 10)]
public sealed class PipeJointCrossItem : PipeJointFittingBaseItem<CrossJointBranches>, IPipeJointCrossItem
{
    public PipeJointCrossItem(CrossJointBranches jointBranches, bool isAutoOriented)
            : base(jointBranches, isAutoOriented)
    {
    }

    public override string Text => CrossDescription;

    /// <summary>
    /// The &amp;&amp; binds tighter than ||, so this returns false when there is no joint at all,
    /// or when the method is JoinByTube but no cross is chosen; any other join method counts as set
    /// even without a cross.
    /// </summary>
    protected override bool IsJointObjectSetted()
    {
        if (DbJoint == null || DbJoint.JoinMethod == JoinMethodType.JoinByTube && DbJoint.Cross == null)
            return false;

        return true;
    }

    /// <summary>
    /// Same text as CrossDescription but without the element count, so the stored joint name does
    /// not change as elements are added.
    /// </summary>
    public override string DbJointDefaultName =>
            $"{PipingDBLocalizationDictionary.Кросс.GetLocalizedString()}: {AngleDescription}гр. {JointBranches.PipesDescription}";

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PlatformLocalizationDictionary.Описание,
            ReadOnly = true)]
    public string CrossDescription =>
            $"{PipingDBLocalizationDictionary.Кросс.GetLocalizedString()}: {AngleDescription}гр. ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

    /// <summary>
    /// Equal angles within epsilon give one invariant-culture number, e.g. 90 and 90 give "90".
    /// Unequal angles give "90-45", and because interpolation uses the current culture, 22.5 may
    /// show as "22,5" there.
    /// </summary>
    private string AngleDescription => FirstAngle.EqualsWithEpsilon(SecondAngle)
            ? FirstAngle.ToString(CultureInfo.InvariantCulture)
            : $"{FirstAngle}-{SecondAngle}";

    // Угол
    [PropertyOrder(100)]
    [Property(Text = PipingDBLocalizationDictionary.УгловойРазмер,
            Category = PlatformLocalizationDictionary.Описание,
            ReadOnly = true)]
    public double FirstAngle => JointBranches.GetFirstAngleInDegrees();

    // Угол
    [PropertyOrder(101)]
    [Property(Text = PipingDBLocalizationDictionary.УгловойРазмер_2,
            Category = PlatformLocalizationDictionary.Описание,
            ReadOnly = true)]
    public double SecondAngle => JointBranches.GetSecondAngleInDegrees();

    // Ду
    [PropertyOrder(200)]
    [Property(Text = PipingDBLocalizationDictionary.Дн,
            Category = PipingDBLocalizationDictionary.ДанныеПервойВетки,
            ReadOnly = true)]
    public string Diameter1 => JointBranches.Branches[0].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    // Трубопровод
    [PropertyOrder(210)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PipingDBLocalizationDictionary.ДанныеПервойВетки,
            ReadOnly = true)]
    public string PipeDbName1 => JointBranches.Branches[0].Pipe.ShortName;

    // Точка Касания
    [PropertyOrder(220)]
    [DynamicPropertyFilter(
            typeof(PropertyVisible.IsJointCrossType))]
    [Property(Text = PipingDBLocalizationDictionary.ТочкаКасания_3,
            Category = PipingDBLocalizationDictionary.ДанныеПервойВетки,
            HasResetMenuItem = true)]
    public double GeomShift1
    {
        get
        {
            // A positive stored shift wins. Zero or a negative value falls back to the cross's
            // GeomShift1 when a cross is chosen, e.g. stored 0 with a cross shift of 15 shows 15.
            // With no cross, the raw value is returned.
            var res = GetGeomShiftByIndex(0);
            return res > 0
                    ? res
                    : Cross != null
                            ? Cross.GeomShift1
                            : res;
        }
        // Stores the value for branch 0. If zero or less is read back later, the getter shows the
        // cross's shift instead.
        set => SetGeomShiftByIndex(0, value);
    }

    // Ду
    [PropertyOrder(300)]
    [Property(Text = PipingDBLocalizationDictionary.Дн,
            Category = PipingDBLocalizationDictionary.ДанныеВторойВетки,
            ReadOnly = true)]
    public string Diameter2 => JointBranches.Branches[1].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    // Трубопровод
    [PropertyOrder(310)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PipingDBLocalizationDictionary.ДанныеВторойВетки,
            ReadOnly = true)]
    public string PipeDbName2 => JointBranches.Branches[1].Pipe.ShortName;

    // Точка Касания
    [PropertyOrder(320)]
    [DynamicPropertyFilter(
            typeof(PropertyVisible.IsJointCrossType))]
    [Property(Text = PipingDBLocalizationDictionary.ТочкаКасания_4,
            Category = PipingDBLocalizationDictionary.ДанныеВторойВетки,
            HasResetMenuItem = true)]
    public double GeomShift2
    {
        get
        {
            // Same fallback rule as GeomShift1, using branch index 1 and the cross's second shift.
            var res = GetGeomShiftByIndex(1);
            return res > 0
                    ? res
                    : Cross != null
                            ? Cross.GeomShift2
                            : res;
        }
        set => SetGeomShiftByIndex(1, value);
    }

    // Ду
    [PropertyOrder(400)]
    [Property(Text = PipingDBLocalizationDictionary.Дн,
            Category = PipingDBLocalizationDictionary.ДанныеТретьейВетки,
            ReadOnly = true)]
    public string Diameter3 => JointBranches.Branches[2].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    // Трубопровод
    [PropertyOrder(410)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PipingDBLocalizationDictionary.ДанныеТретьейВетки,
            ReadOnly = true)]
    public string PipeDbName3 => JointBranches.Branches[2].Pipe.ShortName;

    // Точка Касания
    [PropertyOrder(420)]
    [DynamicPropertyFilter(
            typeof(PropertyVisible.IsJointCrossType))]
    [Property(Text = PipingDBLocalizationDictionary.ТочкаКасания_6,
            Category = PipingDBLocalizationDictionary.ДанныеТретьейВетки,
            HasResetMenuItem = true)]
    public double GeomShift3
    {
        get
        {
            // Same fallback rule, using branch index 2 and the cross's third shift.
            var res = GetGeomShiftByIndex(2);
            return res > 0
                    ? res
                    : Cross != null
                            ? Cross.GeomShift3
                            : res;
        }
        set => SetGeomShiftByIndex(2, value);
    }

    // Ду
    [PropertyOrder(500)]
    [Property(Text = PipingDBLocalizationDictionary.Дн,
            Category = PipingDBLocalizationDictionary.ДанныеЧетвертойВетки,
            ReadOnly = true)]
    public string Diameter4 => JointBranches.Branches[3].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    // Трубопровод
    [PropertyOrder(510)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PipingDBLocalizationDictionary.ДанныеЧетвертойВетки,
            ReadOnly = true)]
    public string PipeDbName4 => JointBranches.Branches[3].Pipe.ShortName;

    // Точка Касания
    [PropertyOrder(520)]
    [DynamicPropertyFilter(
            typeof(PropertyVisible.IsJointCrossType))]
    [Property(Text = PipingDBLocalizationDictionary.ТочкаКасания_7,
            Category = PipingDBLocalizationDictionary.ДанныеЧетвертойВетки,
            HasResetMenuItem = true)]
    public double GeomShift4
    {
        get
        {
            // Same fallback rule, using branch index 3 and the cross's fourth shift.
            var res = GetGeomShiftByIndex(3);
            return res > 0
                    ? res
                    : Cross != null
                            ? Cross.GeomShift4
                            : res;
        }
        set => SetGeomShiftByIndex(3, value);
    }

    // Кросс
    [PropertyOrder(600)]
    [DynamicPropertyFilter(
            typeof(JointTools.ReadOnlyProperty.PropertyVisible.IsJoinMethodTypeEqualJoin<CrossJointBranches>))]
    [Property(Text = PipingDBLocalizationDictionary.Кросс,
            Category = PipingCommonLocalizationDictionary.Соединение,
            EditorType = typeof(SelectObjectEditor<DbSelector<CrossJointBranches, DbCross>>),
            HasResetMenuItem = true)]
    public DbCross? Cross
    {
        // Yields null whenever no DbJoint exists, so the shift getters then skip their cross
        // fallback.
        get => DbJoint?.Cross;
        set
        {
            // Without a joint there is nowhere to store the cross, so the edit is silently
            // ignored.
            if (DbJoint == null)
                return;

            DbJoint.Cross = value;
            // The cross is assigned before saving so the saved joint carries it. Saving is skipped
            // when the joint has no DataObject, but the images are still refreshed.
            DbJoint.DataObject?.SaveObject(DbJoint);
            UpdateImages();
        }
    }

    /// <summary>
    /// A stored joint matches only if all four checks pass in order: cross-fitting type, same item
    /// category, exactly four pipes, and compatibility as judged by PlaneCross.
    /// </summary>
    public override bool IsMatch(DbTubeJoint dbTubeJoint)
    {
        if (dbTubeJoint.JointType != PipeJointType.CrossFitting)
            return false;

        if (GetItemCategory() != dbTubeJoint.JointCategory)
            return false;

        if (dbTubeJoint.Branches.Pipes.Count != 4)
            return false;

        // The final check defers to PlaneCross.IsCompatible with this item's branches and the
        // candidate joint.
        if (!PlaneCross.IsCompatible(JointBranches, dbTubeJoint))
            return false;

        return true;
    }

    protected override double GetGapByBranchIndex(int index)
    {
        switch (index)
        {
            case 0:
                return GeomShift1;
            case 1:
                return GeomShift2;
            case 2:
                return GeomShift3;
            case 3:
                return GeomShift4;
            // Any index outside 0 to 3 gets a gap of 0.
            default:
                return 0;
        }
    }
}
