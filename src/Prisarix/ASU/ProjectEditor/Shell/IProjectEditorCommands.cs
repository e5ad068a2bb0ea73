using System;
using System.Collections.Immutable;

using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
///     Commands the modeless tools run, to edit the project and to redraw it.
/// </summary>
public interface IProjectEditorCommands
{
    /// <summary>
    ///     Creates a system from the selected node templates.
    /// </summary>
    void CreateSystem();

    /// <summary>
    ///     Splits the node-scoped signals between the territorial blocks of the selected nodes.
    /// </summary>
    void SplitTerritorially();

    /// <summary>
    ///     Splits the territorial blocks between the functional subsystems.
    /// </summary>
    void SplitFunctionally();

    /// <summary>
    ///     Creates a node subtree from each of the selected node templates.
    /// </summary>
    void AddNodes();

    /// <summary>
    ///     Adds devices to the selection.
    /// </summary>
    void AddDevice();

    /// <summary>
    ///     Creates a cabinet with the chosen enclosure.
    /// </summary>
    void AddCabinet();

    /// <summary>
    ///     Adds a controller of the chosen series.
    /// </summary>
    void AddController();

    /// <summary>
    ///     Adds a module of the chosen series.
    /// </summary>
    void AddModule();

    /// <summary>
    ///     Current signal choices for the connect dialog; empty when no signals can be connected.
    /// </summary>
    ImmutableArray<ConnectTarget> ConnectTargetsOf(ImmutableArray<IItem> rows);

    /// <summary>
    ///     Connects the selected signals to the target.
    /// </summary>
    void ConnectTo(ImmutableArray<IItem> rows, ConnectTarget target);

    /// <summary>
    ///     Disconnects all the selected signals.
    /// </summary>
    void Disconnect();

    /// <summary>
    ///     Whether a cabinet arrangement can be planned for the selection.
    /// </summary>
    bool ArrangementShown { get; }

    /// <summary>
    ///     Opens the window of the cabinet arrangement planner.
    /// </summary>
    void ShowArrangement();

    /// <summary>
    ///     Deletes the selected rows.
    /// </summary>
    void DeleteSelected();

    /// <summary>
    ///     Runs a menu command, showing its errors to the operator.
    /// </summary>
    void RunFromMenu(Action command);
}
