/*
 * Base for joint items whose stored joint is a DbTubeJoint. It resolves an IJointModelMatchService
 * from the platform at construction and throws if none is registered. JoinMethod ties the item's
 * DbJoint to the chosen method: Detachable clears the joint, and any other method first matches or
 * creates a joint through the service, then records and saves the method. Gaps apply only for
 * JoinByTube joints that have a joint element.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db;
using Prisarix.Common.Guard;
using Prisarix.Controls.UI;
using Prisarix.Graphic;
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Base.PropertyVisible;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.JointTools.ReadOnlyProperty;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using System;
using System.Windows.Forms;
using Exception = System.Exception;
using Prisarix.Data;
using Prisarix.Data.UI;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

public abstract class PipeJointFittingBaseItem<T>
        : PipeJointBaseItem<T, DbTubeJoint>, IPipeJointFittingBaseItem
        where T : JointFittingBranches
{
    /// <summary>
    /// Used by the JoinMethod setter to find or create a DbJoint for this item when none is
    /// attached.
    /// </summary>
    private readonly IJointModelMatchService _jointModelMatchService;

    protected PipeJointFittingBaseItem(T jointBranches, bool isAutoOriented)
            : base(jointBranches, isAutoOriented)
    {
        var jointModelMatchService = CwPlatform.Resolve<IJointModelMatchService>();
        // Fails construction instead of letting a later JoinMethod edit hit a null service.
        Guard.ThrowIf.Variable.IsNull(jointModelMatchService, nameof(_jointModelMatchService));

        _jointModelMatchService = jointModelMatchService!;
    }

    // Тип соединения
    [PropertyOrder(90)]
    [Property(Text = "Тип соединения", Category = "Соединение")]
    public JoinMethodType JoinMethod
    {
        // A missing joint is reported as Detachable, so "no joint" and "detachable" are the same
        // state.
        get => DbJoint == null
                ? JoinMethodType.Detachable
                : DbJoint.JoinMethod;

        set
        {
            // Choosing Detachable drops the joint reference instead of saving the method, and
            // returns before UpdateImages runs.
            if (value == JoinMethodType.Detachable)
            {
                DbJoint = null;
                return;
            }

            // The service receives this item and may still leave DbJoint null, hence the second
            // null check below.
            if (DbJoint == null)
                _jointModelMatchService.MatchOrCreateJoint(this);

            if (DbJoint != null)
            {
                DbJoint.JoinMethod = value;
                DbJoint.DataObject?.SaveObject(DbJoint);
            }

            // Images refresh even when no joint could be matched or created.
            UpdateImages();
        }
    }

    protected override bool HasGaps =>
            JoinMethod == JoinMethodType.JoinByTube
            && DbJoint?.GetJointElementDb() != null;

    /// <summary>
    /// Монтажный элемент, выбранный соединением
    /// </summary>
    [PropertyOrder(110)]
    [TypeConverter(typeof(DbIdConverterWithSelector<TubeJointDbIdSelector<DbTubeJoint>>))]
    public DbTubeJoint? DbJointPrp
    {
        get => DbJoint;
        set => DbJoint = value;
    }

    protected override bool ValidateJointObjectBeforeAdd(IAutoOrientedObject jointObject) => true;

    public override bool IsForcedCreationDbJoint => false;

    /// <summary>
    /// Exposes the branches as the non-generic base type for IPipeJointFittingBaseItem callers.
    /// </summary>
    public JointFittingBranches FittingBranches => JointBranches;
}
