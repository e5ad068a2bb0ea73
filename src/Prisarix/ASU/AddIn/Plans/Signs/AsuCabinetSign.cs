/*
 * Declares the cabinet as a plan sign derived from PlanStretchSignNode, with its UgoType and
 * NoteTable attributes and a Position note field that reads the label through a cast to
 * AcadVerticalTraceObject.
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
/// Шкаф на плане: растягиваемое условное графическое обозначение.
/// </summary>
[UgoType(7160,
         Text = AsuAddinLocalizationDictionary.Шкаф,
         IsShowInPropPage = false,
         Version = 15)]
[NoteTable(Text = AsuAddinLocalizationDictionary.ШкафНаПлане)]
public sealed class AsuCabinetSign : PlanStretchSignNode
{
    /// <summary>
    /// Must match the Version in the UgoType attribute above.
    /// </summary>
    public const int Version = 15;

    /// <summary>
    /// The base constructor runs before this body, so a null net reaches the base before the guard
    /// checks it.
    /// </summary>
    public AsuCabinetSign(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
    }

    /// <summary>
    /// The tooltip and sign-body factories go to the base unevaluated; this constructor never
    /// invokes them.
    /// </summary>
    public AsuCabinetSign(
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

    /// <summary>Позиция — подпись обозначения.</summary>
    [NoteField(Text = AsuAddinLocalizationDictionary.Позиция)]
    public string Position => ((AcadVerticalTraceObject)this).Label;
}
