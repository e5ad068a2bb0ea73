/*
 * Models one angle joint between two pipe branches as a property-grid item. The angle and each
 * branch's diameter and pipe name are read from JointBranches. The elbow and the two geometric
 * shifts are read from and written to the database joint in DbJoint. Each shift prefers the value
 * stored on the joint's pipe branch and falls back to the elbow's own value, and
 * GetGapByBranchIndex hands these shifts to the base class as branch gaps.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Extensions;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using static Prisarix.Piping.Common.Base.PropertyVisible.PropertyVisible;
using static Prisarix.Piping.Common.JointTools.ReadOnlyProperty.PropertyVisible;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Base.PropertyVisible;
using Prisarix.Piping.Common.JointTools.ReadOnlyProperty;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

[CategoryOrders
(
      PlatformLocalizationDictionary.Свойства, 1,
      PipingCommonLocalizationDictionary.ПерваяВетка, 2,
      PipingCommonLocalizationDictionary.ВтораяВетка, 3,
      PipingCommonLocalizationDictionary.Соединение, 4
)]
public sealed class PipeJointAngleItem :
      PipeJointFittingBaseItem<AngleJointBranches>,
      IPipeJointAngleItem
{
    #region ' Constructors '

    public PipeJointAngleItem(AngleJointBranches jointBranches, bool isAutoOriented) : base(jointBranches, isAutoOriented)
    {
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so a welded joint with no elbow counts as not set, while a
    /// joint with any other join method needs no elbow.
    /// </summary>
    protected override bool IsJointObjectSetted()
    {
        if (DbJoint == null || DbJoint.JoinMethod == JoinMethodType.WELDING && DbJoint.Elbow == null)
            return false;

        return true;
    }

    #endregion

    #region ' Properties '

    /// <summary>
    /// Unlike AngleDescription this name carries no element count, so it does not change as joint
    /// objects are added.
    /// </summary>
    public override string DbJointDefaultName =>
        $"{PipingDBLocalizationDictionary.Угол.GetLocalizedString()}: {Angle}гр. {JointBranches.PipesDescription}";

    public override string Text => AngleDescription;

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Свойства, ReadOnly = true)]
    public string AngleDescription =>
        $"{PipingDBLocalizationDictionary.Угол.GetLocalizedString()}: {Angle}гр. ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

    [PropertyOrder(100)]
    [Property(
          Text = PipingDBLocalizationDictionary.Угол_гр,
          Category = PlatformLocalizationDictionary.Свойства,
          ReadOnly = true
    )]
    public double Angle => JointBranches.GetAngleInDegrees();

    /// <summary>
    /// The invariant culture keeps a dot as the decimal separator whatever the UI culture is.
    /// Branches are read by index, so JointBranches must hold at least two branches.
    /// </summary>
    [PropertyOrder(110)]
    [Property(
          Text = PipingDBLocalizationDictionary.Диаметр_Dу,
          Category = PipingCommonLocalizationDictionary.ПерваяВетка,
          ReadOnly = true
    )]
    public string Diameter1 => JointBranches.Branches[0].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    [PropertyOrder(120)]
    [Property(
          Text = PlatformLocalizationDictionary.Описание,
          Category = PipingCommonLocalizationDictionary.ПерваяВетка,
          ReadOnly = true
    )]
    public string PipeDbName1 => JointBranches.Branches[0].Pipe.ShortName;

    [PropertyOrder(130)]
    [DynamicPropertyFilter(typeof(IsJointAngleType))]
    [Property(
          Text = PipingDBLocalizationDictionary.Геом_гидроразгона_1,
          Category = PipingCommonLocalizationDictionary.ПерваяВетка,
          HasResetMenuItem = true
    )]
    public double GeomShift1
    {
        // A positive value stored on the first database pipe branch wins. Zero or less falls back
        // to the elbow's GeomShift1. That includes the 0 returned when there is no DbJoint or no
        // such branch. With no elbow, the stored value is returned as is, so setting 0 makes the
        // getter show the elbow's value again.
        get
        {
            var value = GetGeomShiftByIndex(0);
            if (value > 0)
                return value;

            if (Elbow != null)
                value = Elbow.GeomShift1;

            return value;
        }
        // Writes only to the first pipe branch of DbJoint; with no DbJoint or no such branch the
        // value is dropped.
        set => SetGeomShiftByIndex(0, value);
    }

    [PropertyOrder(200)]
    [Property(
        Text = PipingDBLocalizationDictionary.Диаметр_Dу,
        Category = PipingCommonLocalizationDictionary.ВтораяВетка,
        ReadOnly = true
    )]
    public string Diameter2 => JointBranches.Branches[1].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    [PropertyOrder(210)]
    [Property(
          Text = PlatformLocalizationDictionary.Описание,
          Category = PipingCommonLocalizationDictionary.ВтораяВетка,
          ReadOnly = true
    )]
    public string PipeDbName2 => JointBranches.Branches[1].Pipe.ShortName;

    [PropertyOrder(220)]
    [DynamicPropertyFilter(typeof(IsJointAngleType))]
    [Property(
          Text = PipingDBLocalizationDictionary.Геом_гидроразгона_2,
          Category = PipingCommonLocalizationDictionary.ВтораяВетка,
          HasResetMenuItem = true
    )]
    public double GeomShift2
    {
        // Same rule as GeomShift1, applied to the second pipe branch with a fallback to the
        // elbow's GeomShift2.
        get
        {
            var value = GetGeomShiftByIndex(1);
            if (value > 0)
                return value;

            if (Elbow != null)
                value = Elbow.GeomShift2;

            return value;
        }
        set => SetGeomShiftByIndex(1, value);
    }

    [PropertyOrder(600)]
    [DynamicPropertyFilter(typeof(IsJoinMethodTypeEqualJoin<AngleJointBranches>))]
    [Property(
          Text = PipingDBLocalizationDictionary.Угол,
          Category = PipingCommonLocalizationDictionary.Соединение,
          EditorType = typeof(SelectObjectEditor<DbSelector<AngleJointBranches, DbElbow>>),
          HasResetMenuItem = true
    )]
    // ReSharper disable once SuspiciousTypeConversion.Global
    public DbElbow Elbow
    {
        get => DbJoint?.Elbow;
        // Ignored when there is no DbJoint. The change is saved through the joint's data object
        // when it has one. The images are rebuilt because the status icon depends on whether a
        // welded joint has an elbow.
        set
        {
            if (DbJoint == null)
                return;
            
            DbJoint.Elbow = value;
            ((DbKit)DbJoint).DataObject?.SaveObject(DbJoint);
            UpdateImages();
        }
    }
    #endregion

    /// <summary>
    /// Any failing check rejects the joint: it must be a plain pipe joint, its main angle must
    /// equal Angle within 0.00001 degrees, its category must equal GetItemCategory, and it must
    /// list exactly two pipes.
    /// </summary>
    public override bool IsMatch(DbTubeJoint dbTubeJoint)
    {
        if (dbTubeJoint.JointType != PipeJointType.PIPE_JOINT)
            return false;

        if (!Angle.EqualsWithEpsilon(dbTubeJoint.MainAngle, epsilon: 0.00001))
            return false;

        if (GetItemCategory() != dbTubeJoint.JointCategory)
            return false;

        var pipes = dbTubeJoint.Branches.Pipes;
        if (pipes.Count != 2)
            return false;

        // Each group of identical pipes here must occur the same number of times among the
        // database pipes. For example, two branches of one pipe form a single group of count 2, so
        // both database pipes must equal that pipe.
        foreach (var groupedBranch in JointBranches.GroupedBranches)
        {
            if (groupedBranch.Value.Count != pipes.Count(p => p == groupedBranch.Key))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Index 0 and index 1 map to the two shifts; any other index gives a gap of 0.
    /// </summary>
    protected override double GetGapByBranchIndex(int index)
        => index switch
        {
            0 => GeomShift1,
            1 => GeomShift2,
            _ => 0
        };
}
