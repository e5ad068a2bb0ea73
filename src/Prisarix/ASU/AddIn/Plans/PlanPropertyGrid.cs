/*
 * Shows the properties of a plan node in the properties window. SupportObject accepts an object
 * only if it is an IPlanNode and the Known visitor, run on its key inside a read of the product
 * model, returns true. Show takes the UGO type text for the node's class as the window name.
 * Inside RunWindow it builds PlanObjectProperties for the node key from the model, the current
 * plans and a sign-choice adapter, and opens the window only when that result is not null.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Панель свойств для узлов плана: показывает свойства привязанного объекта
/// в окне свойств.
/// </summary>
[Component]
public sealed class PlanPropertyGrid : ICustomPropertyGrid
{
    /// <summary>
    /// The product, plans and commands are held as factories and invoked on each call, so every
    /// call uses whatever instance they return at that moment rather than one captured at
    /// construction.
    /// </summary>
    private readonly Func<IAsuSpatialProduct> _product;
    private readonly Func<IProjectPlans> _plans;
    private readonly Func<IPlanCommands> _commands;
    private readonly IPlanPropertyWindow _window;

    public PlanPropertyGrid(
        Func<IAsuSpatialProduct> product,
        Func<IProjectPlans> plans,
        Func<IPlanCommands> commands,
        IPlanPropertyWindow window)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(plans);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(window);
        _product = product;
        _plans = plans;
        _commands = commands;
        _window = window;
    }

    /// <summary>Поддерживает узлы плана, ключ которых распознаётся
    /// посетителем <see cref="Known"/>.</summary>
    public bool SupportObject(object obj)
    {
        // The pattern check comes first, so a non-node is rejected without reading the model; for
        // a node, the answer comes from the visitor running inside Read.
        return obj is IPlanNode node
               && _product().Read(
                   model => PlanContent.Visit(
                       model,
                       node.Key,
                       Known.Instance,
                       false),
                   false);
    }

    public void Show(object obj)
    {
        if (obj is not IPlanNode node)
            return;

        // The name is computed from the node's runtime type before the model is touched, falling
        // back to the localized generic UGO type name.
        string name = UgoTextByType.GetUgoTypeText(
            node.GetType(),
            CadToolwareLocalizationDictionary.UgoTypeName
                .GetLocalizedString());

        _product().RunWindow(model =>
        {
            // A fresh adapter wraps the commands returned now, so a sign choice made from the
            // property grid is routed to the plan commands.
            object properties = new PlanObjectProperties(model, _plans(), new SignChoiceInCommand(_commands()))
                                .Of(node.Key);
            // A null result means the key yields no properties, and then no window is opened.
            if (properties != null)
                _window.Show(properties, name);
        });
    }

    /// <summary>
    /// Посетитель ключей плана: признаёт поддерживаемыми план, комнату и размещение.
    /// </summary>
    private sealed class Known : IPlanKeyVisitor<bool>
    {
        /// <summary>
        /// The visitor keeps no state, so one shared instance serves every call.
        /// </summary>
        public static Known Instance { get; } = new();

        /// <summary>
        /// Each visit method returns true for its key kind after rejecting null arguments, so any
        /// plan, room or placement key counts as supported.
        /// </summary>
        public bool Base(Prisarix.ObjectLib.Spatial.Db.DbSpatialPlan plan)
        {
            Guard.ThrowIf.Argument.IsNull(plan);
            return true;
        }

        public bool Room(Prisarix.ObjectLib.Spatial.Db.DbSpatialRoom room)
        {
            Guard.ThrowIf.Argument.IsNull(room);
            return true;
        }

        public bool Place(
            Prisarix.ObjectLib.Spatial.Model.IPlaceable placeable,
            Prisarix.ObjectLib.Spatial.Db.DbSpatialPlace place)
        {
            Guard.ThrowIf.Argument.IsNull(placeable);
            Guard.ThrowIf.Argument.IsNull(place);
            return true;
        }
    }

    /// <summary>
    /// Adapter that exposes IPlanCommands.ChooseSign through the ISignChoice interface that
    /// PlanObjectProperties expects.
    /// </summary>
    private sealed class SignChoiceInCommand : ISignChoice
    {
        private readonly IPlanCommands _commands;

        public SignChoiceInCommand(IPlanCommands commands)
        {
            Guard.ThrowIf.Argument.IsNull(commands);
            _commands = commands;
        }

        public void ChooseSign(ImmutableArray<Prisarix.ObjectLib.Spatial.SpatialKey> keys)
        {
            _commands.ChooseSign(keys);
        }
    }
}
