/*
 * Abstract base for device signs on a plan, extending the plan sign node and listed in the note
 * table. Complex exposes the sign's group and Position exposes the label read through
 * AcadVerticalTraceObject, both as note fields.
 */
using System;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Studio.DocCore;

namespace Prisarix.ASU.AddIn.Plans.Signs;

/// <summary>
/// Прибор на плане: общая основа условных графических обозначений приборов.
/// </summary>
[NoteTable(Text = AsuAddinLocalizationDictionary.ПриборНаПлане)]
public abstract class DeviceSign : PlanSignNode
{
    public const int Version = 15;

    protected DeviceSign(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
    }

    /// <summary>
    /// Full constructor passing the container, tooltip and sign-body factories on to PlanSignNode;
    /// all four arguments must be non-null.
    /// </summary>
    protected DeviceSign(
        IAcadNet net,
        IContainer container,
        Func<IPlanTooltips> tooltips,
        Func<IPlanSignBodies> bodies)
        : base(net, container, tooltips, bodies)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(container);
        Guard.ThrowIf.Argument.IsNull(tooltips);
        Guard.ThrowIf.Argument.IsNull(bodies);
    }

    /// <summary>Комплекс — группа обозначения.</summary>
    [NoteField(Text = AsuAddinLocalizationDictionary.Комплекс)]
    public string Complex => Group;

    /// <summary>Позиция — подпись обозначения.</summary>
    [NoteField(Text = AsuAddinLocalizationDictionary.Позиция)]
    public string Position => ((AcadVerticalTraceObject)this).Label;
}
