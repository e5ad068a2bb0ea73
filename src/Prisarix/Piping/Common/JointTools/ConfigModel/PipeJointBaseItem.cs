/*
 * Supplies the shared tree-item logic for joint configuration items, plus a comparer that orders
 * items by pipe diameters. An item holds its branch layout, an optional database joint and the
 * joint objects registered through TryAdd. Each object is kept with the rotation matrix from this
 * layout to its own branches. The two icons are rebuilt when the joint or the auto-orientation
 * flag changes, and a flag change is pushed to the registered objects. Derived classes supply the
 * joint-set check, validation, matching and per-branch gaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Objects;
using Prisarix.Common;
using Prisarix.Extensions;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using Prisarix.Common.Guard;
using Prisarix.PipingDB;
using Prisarix.Piping.Common.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;


namespace Prisarix.Piping.Common.JointTools.ConfigModel;

public abstract class PipeJointBaseItem<T, TDb> :
    ItemComposite,
    IPipeJointBaseItemT<TDb>
    where T : JointBranches
    where TDb : DbTubeBaseJoint
{
    #region ' Properties '

    /// <summary>
    /// A derived item returning false shows СоединениеТубНеВыполнено instead of СоединениеТубЗадано
    /// once its joint object is set.
    /// </summary>
    protected virtual bool IsDuCorrect { get; } = true;
    private TDb _dbJoint;
    
    /// <summary>
    /// Holds one entry per object accepted by TryAdd; NumberOfElements and the child tree items
    /// follow this list.
    /// </summary>
    private readonly List<JointInsertionMatrix> _jointOwners = new();

    #endregion

    #region ' Constructors '

    protected PipeJointBaseItem(
        T jointBranches,
        bool isAutoOriented
    )
    {
        Guard.ThrowIf.Argument.IsNull(jointBranches, nameof(jointBranches));

        JointBranches = jointBranches;
        // The field is set directly, so construction neither updates joint objects nor builds
        // images. Images stays empty until UpdateImages runs, for example when DbJoint or
        // IsAutoOriented is assigned.
        _isAutoOriented = isAutoOriented;
    }

    protected abstract bool IsJointObjectSetted();

    public abstract string DbJointDefaultName { get; }

    #endregion

    #region ' Methods '

    public TDb DbJoint
    {
        get => _dbJoint;
        set
        {
            _dbJoint = value;
            UpdateImages();
        }
    }
    DbTubeBaseJoint IPipeJointBaseItem.DbJoint => DbJoint;

    private IEnumerable<Enum> _images = new List<Enum>();
    
    public override IEnumerable<Enum> Images => _images;

    /// <summary>
    /// The joint status image comes first and the auto-orientation or insertion-points image
    /// second. The list is replaced and then the change is announced.
    /// </summary>
    protected void UpdateImages()
    {
        var images = new List<Enum>
        {
            GetJointObjectSettedImage(),
            IsAutoOriented ? PipingDB.Images.АвтоориентацияОсевойЛинии : PipingDB.Images.ТочкиВставки
        };

        _images = images;
        OnImagesChanged();
    }

    /// <summary>
    /// The unset state takes precedence, so IsDuCorrect is consulted only for a set joint.
    /// </summary>
    private PipingDB.Images GetJointObjectSettedImage()
    {
        if (!IsJointObjectSetted())
            return PipingDB.Images.СоединениеТубНеЗадано;

        if (!IsDuCorrect)
            return PipingDB.Images.СоединениеТубНеВыполнено;

        return PipingDB.Images.СоединениеТубЗадано;
    }

    public T JointBranches { get; }
    public IReadOnlyList<JointInsertionMatrix> JointOwners => _jointOwners;
    #endregion

    #region ' Properties '

    [PropertyOrder(110)]
    [Property(
          Text = PipingCommonLocalizationDictionary.КоличествоЭлементов,
          Category = PlatformLocalizationDictionary.Свойства,
          ReadOnly = true
    )]
    public int NumberOfElements => JointOwners.Count;

    JointBranches IPipeJointBaseItem.Branches => JointBranches;

    #endregion

    #region ' Methods '

    /// <summary>
    /// Any failed check returns false and adds nothing. The branches must match by grouped
    /// branches, a rotation matrix to the new layout must exist, and the derived validation must
    /// accept the object. On success the object is recorded with its matrix and branches, and a
    /// child tree item is added.
    /// </summary>
    public bool TryAdd(
        JointBranches jointBranches,
        IAutoOrientedObject jointObject
    )
    {
        Guard.ThrowIf.Argument.IsNull(jointObject, nameof(jointObject));
        Guard.ThrowIf.Argument.IsNull(jointBranches, nameof(jointBranches));

        if (!JointBranches.IsEqualByGroupedBranches(jointBranches))
            return false;

        if (!JointBranches.TryGetRotationMatrix(jointBranches, out var rotationMatrix))
            return false;

        Guard.ThrowIf.Variable.IsNull(rotationMatrix, nameof(rotationMatrix));

        if (!ValidateJointObjectBeforeAdd(jointObject))
            return false;

        var jointOwner = new JointInsertionMatrix(jointObject, rotationMatrix, jointBranches);
        _jointOwners.Add(jointOwner);
        Children.Add(new JointInsertionMatrixItem(jointOwner));

        return true;
    }

    protected abstract bool ValidateJointObjectBeforeAdd(IAutoOrientedObject jointObject);

    public abstract bool IsMatch(TDb dbTubeJoint);

    public abstract bool IsForcedCreationDbJoint { get; }

    #endregion

    /// <summary>
    /// Joins the joint system's text, the parent's text and, when non-empty, the derived database
    /// category. Derived IsMatch methods compare this value with a database joint's category.
    /// </summary>
    public string GetItemCategory()
    {
        var jointsSystemCategory = JointBranches.PipeJointsSystemItem.Text;
        var parentCategory = Parent?.Text;
        var dbObjectCategory = GetDbObjectCategory();

        return string.IsNullOrEmpty(dbObjectCategory)
            ? StringUtils.CombineCategory(jointsSystemCategory, parentCategory)
            : StringUtils.CombineCategory(jointsSystemCategory, parentCategory, dbObjectCategory);
    }

    protected virtual string GetDbObjectCategory() => string.Empty;

    #region ' Automation '

    private bool _isAutoOriented;

    [PropertyOrder(201)]
    [Property(
          Text = PipingCommonLocalizationDictionary.Автоориентация,
          Category = PlatformLocalizationDictionary.Свойства
    )]
    public bool IsAutoOriented
    {
        get => _isAutoOriented;
        set
        {
            _isAutoOriented = value;
            UpdateAutoOriented();
            UpdateImages();
        }
    }

    /// <summary>
    /// Without gaps every branch gets 0, whatever GetGapByBranchIndex would return.
    /// </summary>
    public void SetGapToBranch(IPipeBranch branch, int index)
    {
        if (HasGaps)
            branch.SetGap(GetGapByBranchIndex(index));
        else
            branch.SetGap(0);
    }

    protected abstract double GetGapByBranchIndex(int index);

    protected abstract bool HasGaps { get; }

    /// <summary>
    /// Only objects whose flag differs are changed and saved, so reassigning the same value saves
    /// nothing.
    /// </summary>
    private void UpdateAutoOriented()
    {
        foreach (var jointOwner in JointOwners)
        {
            if (jointOwner.JointObject.IsAutoOriented == _isAutoOriented)
                continue;

            jointOwner.JointObject.IsAutoOriented = _isAutoOriented;
            jointOwner.JointObject.SaveMe();
        }
    }

    #endregion

    /// <summary>
    /// Returns 0 when there is no DbJoint or the index is past the last pipe branch; for example,
    /// index 1 on a joint with one branch gives 0.
    /// </summary>
    protected double GetGeomShiftByIndex(int index)
    {
        var branches = DbJoint?.Branches.DbPipeBranches;

        return branches?.Count > index ? branches[index].GeomShift : 0;
    }

    protected void SetGeomShiftByIndex(int index, double value)
    {
        var branches = DbJoint?.Branches.DbPipeBranches;

        if (branches?.Count > index)
            branches[index].GeomShift = value;
    }
}

public sealed class PipeJointBaseItemComparer<T> : IComparer<T>
    where T : class, IPipeJointBaseItem
{
    #region IComparer Members

    public int Compare(T x, T y)
    {
        // A null on either side compares equal to anything.
        if (x == null || y == null)
            return 0;

        return Compare(x.Branches.Branches, y.Branches.Branches);
    }

    private int Compare(
        IReadOnlyList<IPipeBranch> branches1,
        IReadOnlyList<IPipeBranch> branches2
    )
    {
        // Сравниваем сначала по максимальному диаметру, потом по всем меньшим в порядке убывания

        var diameters1 = branches1.Select(b => b.Pipe.Diameter).OrderByDescending(d => d).ToList();
        // The lists are compared position by position. The first pair not equal within 0.00001
        // decides by their difference: [100, 50] against [100, 80] gives 50 - 80 = -30, so x sorts
        // first. With an equal prefix the longer list is greater, so [100, 50, 25] against [100,
        // 50] gives 1.
        var diameters2 = branches2.Select(b => b.Pipe.Diameter).OrderByDescending(d => d).ToList();

        for (var i = 0; i < diameters1.Count; i++)
        {
            if (i >= diameters2.Count)
                return 1;

            if (!diameters1[i].EqualsWithEpsilon(diameters2[i], epsilon: 0.00001))
                return (int)(diameters1[i] - diameters2[i]);
        }

        if (diameters2.Count > diameters1.Count)
            return -1;

        return 0;
    }

    #endregion
}
