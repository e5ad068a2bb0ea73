/*
 * Models a joint group built around one fixture for a property grid. The first object added fixes
 * the group's fixture and its PipeFixtureType; later objects are accepted only if they carry that
 * same fixture. Per-branch shifts prefer a positive value held by the base helpers and otherwise
 * fall back to the group fixture's own shifts. FixtureDb writes the chosen fixture into the
 * DbJoint, renames and recategorizes the joint, and saves it. IsMatch compares a stored fixture
 * joint with this group by type, category, per-pipe branch counts and fixture category.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db;
using Prisarix.Controls.UI;
using Prisarix.Graphic;
using Prisarix.Platform;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Base.PropertyVisible;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using Prisarix.Data.UI;
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

[CategoryOrders(
        PlatformLocalizationDictionary.Описание, 1,
        PipingCommonLocalizationDictionary.ПерваяВетка, 2,
        PipingCommonLocalizationDictionary.ВтораяВетка, 3,
        PipingCommonLocalizationDictionary.Соединение, 4)]
public sealed class PipeJointFixtureItem : PipeJointBaseItem<FixtureJointBranches, DbFixtureJoint>,
        IPipeJointFixtureBaseItem
{
    public PipeJointFixtureItem(FixtureJointBranches jointBranches, bool isAutoOriented)
            : base(jointBranches, isAutoOriented)
    {
    }

    /// <summary>
    /// Throws if the object is not an IFixturePipeObject or has no Db fixture, so only fixture
    /// objects reach the ownership check.
    /// </summary>
    protected override bool ValidateJointObjectBeforeAdd(IAutoOrientedObject jointObject)
    {
        Guard.ThrowIf.Variable.IsNull(jointObject as IFixturePipeObject, "fixtureObject");
        var dbFixture = (jointObject as IFixturePipeObject)!.Db;
        Guard.ThrowIf.Variable.IsNull(dbFixture, nameof(dbFixture));

        // The first owner defines the group: its fixture type, converted through Convert, and its
        // fixture become JointType and DbFixtureOfGroup.
        if (JointOwners.Count == 0)
        {
            JointType = dbFixture!.GetType().Convert();
            DbFixtureOfGroup = dbFixture;
            return true;
        }

        // Every later object must carry a fixture equal under == to the group's fixture; otherwise
        // it is rejected.
        return DbFixtureOfGroup == dbFixture;
    }

    protected override bool HasGaps => DbJoint?.Fixture != null;

    public PipeFixtureType JointType { get; private set; }
    public DbFixture? DbFixtureOfGroup { get; private set; }

    /// <summary>
    /// Throws NullReferenceException until the first object or ChangeGroupFixture has set the group
    /// fixture.
    /// </summary>
    public DbFixture ItemDbFixture => DbFixtureOfGroup
                                      ?? throw new NullReferenceException();

    /// <summary>
    /// An empty string when there is no fixture, which IsMatch compares against the stored
    /// fixture's category.
    /// </summary>
    protected override string GetDbObjectCategory() => DbFixtureOfGroup?.Category ?? string.Empty;

    /// <summary>
    /// Монтажный элемент, выбранный соединением
    /// </summary>
    [PropertyOrder(110)]
    [TypeConverter(typeof(DbIdConverterWithSelector<TubeJointDbIdSelector<DbFixtureJoint>>))]
    public DbFixtureJoint? DbJointPrp
    {
        get => DbJoint;
        set => DbJoint = value;
    }

    /// <summary>
    /// The group counts as set once it has a fixture, whether or not a DbJoint exists.
    /// </summary>
    protected override bool IsJointObjectSetted()
    {
        if (DbFixtureOfGroup != null)
            return true;

        return false;
    }

    /// <summary>
    /// True when at least one branch diameter equals the fixture diameter within epsilon, e.g.
    /// branches of 50 and 80 with a fixture of 80.
    /// </summary>
    protected override bool IsDuCorrect => DbFixtureOfGroup != null && JointBranches
            .Branches.Any(b => b.Pipe.Diameter.EqualsWithEpsilon(DbFixtureOfGroup.Diameter));

    /// <summary>
    /// A null fixture or sort concatenates as empty, giving " : " followed by the pipes
    /// description.
    /// </summary>
    public override string DbJointDefaultName => DbFixtureOfGroup?.Sort + " : " + JointBranches.PipesDescription;

    public override string Text => FixtureDescription;

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PlatformLocalizationDictionary.Описание,
            ReadOnly = true)]
    public string FixtureDescription =>
            $"{DbFixtureOfGroup?.Sort}: ({NumberOfElements} шт.) {JointBranches.PipesDescription}";

    [PropertyOrder(110)]
    [Property(Text = PipingDBLocalizationDictionary.Дн,
            Category = PipingCommonLocalizationDictionary.ПерваяВетка,
            ReadOnly = true)]
    public string? Diameter1 => JointBranches.Branches[0].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    [PropertyOrder(120)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PipingCommonLocalizationDictionary.ПерваяВетка,
            ReadOnly = true)]
    public string PipeDbName1 => JointBranches.Branches[0].Pipe.ShortName;

    [PropertyOrder(130)]
    [DynamicPropertyFilter(
            typeof(PropertyVisible.IsDbFixtureOfGroupTypeNotNull))]
    [Property(Text = PipingDBLocalizationDictionary.ТочкаКасания,
            Category = PipingCommonLocalizationDictionary.ПерваяВетка,
            HasResetMenuItem = true)]
    public double GeomShift1
    {
        get
        {
            // A positive stored shift wins. Otherwise the group fixture's GeomShift1 is used when
            // a fixture exists, else the raw value.
            double res = GetGeomShiftByIndex(0);
            return res > 0
                    ? res
                    : DbFixtureOfGroup != null
                            ? DbFixtureOfGroup.GeomShift1
                            : res;
        }
        set => SetGeomShiftByIndex(0, value);
    }

    [PropertyOrder(200)]
    [Property(Text = PipingDBLocalizationDictionary.Дн,
            Category = PipingCommonLocalizationDictionary.ВтораяВетка,
            ReadOnly = true)]
    public string? Diameter2 => JointBranches.Branches[1].Pipe.Diameter.ToString(CultureInfo.InvariantCulture);

    [PropertyOrder(210)]
    [Property(Text = PlatformLocalizationDictionary.Имя,
            Category = PipingCommonLocalizationDictionary.ВтораяВетка,
            ReadOnly = true)]
    public string? PipeDbName2 => JointBranches.Branches[1].Pipe.ShortName;

    [PropertyOrder(220)]
    [DynamicPropertyFilter(
            typeof(PropertyVisible.IsDbFixtureOfGroupTypeNotNull))]
    [Property(Text = PipingDBLocalizationDictionary.ТочкаКасания_2,
            Category = PipingCommonLocalizationDictionary.ВтораяВетка,
            HasResetMenuItem = true)]
    public double GeomShift2
    {
        get
        {
            // Same fallback rule as GeomShift1, using branch index 1 and the fixture's second
            // shift.
            double res = GetGeomShiftByIndex(1);
            return res > 0
                    ? res
                    : DbFixtureOfGroup != null
                            ? DbFixtureOfGroup.GeomShift2
                            : res;
        }
        set => SetGeomShiftByIndex(1, value);
    }

    [PropertyOrder(600)]
    [Property(Text = PipingDBLocalizationDictionary.Арматура,
            Category = PipingCommonLocalizationDictionary.Соединение,
            EditorType = typeof(SelectObjectEditor<DbFixtureSelector>))]
    [TypeConverter(typeof(FixtureToShortNameConverter))]
    public DbFixture? FixtureDb
    {
        get => DbJoint?.Fixture;
        set
        {
            // Acts only when a joint exists and the fixture really changes. The joint is renamed
            // from DbJointDefaultName and recategorized before saving, so the stored name and
            // category stay in step.
            if (DbJoint != null && DbJoint.Fixture != value)
            {
                DbJoint.Fixture = value;
                DbJoint.DbName = DbJointDefaultName;
                DbJoint.JointCategory = GetItemCategory();
                DbJoint?.DataObject.SaveObject(DbJoint);
                UpdateImages();
            }
        }
    }

    /// <summary>
    /// Matching requires the same fixture type, the same item category, the same number of pipes
    /// and branches, equal counts per pipe, and the same fixture category.
    /// </summary>
    public override bool IsMatch(DbFixtureJoint dbTubeJoint)
    {
        if (dbTubeJoint.JointType != JointType)
            return false;

        if (GetItemCategory() != dbTubeJoint.JointCategory)
            return false;

        var pipes = dbTubeJoint.Branches.Pipes;
        if (pipes.Count != JointBranches.Branches.Count)
            return false;

        // Each group holds the branches on one pipe, and the stored joint must list that pipe the
        // same number of times. For example, branches on A and A form group A:2, which matches
        // stored pipes [A, A] but not [A, B].
        foreach (var groupedBranch in JointBranches.GroupedBranches)
        {
            if (groupedBranch.Value.Count != pipes.Count(p => p == groupedBranch.Key))
                return false;
        }

        // A stored joint without a fixture gives null, which never equals this item's category
        // string, even when that string is empty.
        if (GetDbObjectCategory() != dbTubeJoint.Fixture?.Category)
            return false;

        return true;
    }

    /// <summary>
    /// Always reports true, so callers that read this flag treat a DbJoint for fixture groups as
    /// mandatory.
    /// </summary>
    public override bool IsForcedCreationDbJoint => true;

    protected override double GetGapByBranchIndex(int index)
    {
        switch (index)
        {
            case 0:
                return GeomShift1;
            case 1:
                return GeomShift2;
            // Only branches 0 and 1 have gaps; any other index gets 0.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Replaces the group fixture without changing JointType or the current DbJoint, and throws on
    /// null.
    /// </summary>
    public void ChangeGroupFixture(DbFixture dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
        DbFixtureOfGroup = dbObject;
    }
}
