/*
 * Collects the signals (device connections) of project nodes for an assistant tool call,
 * optionally narrowed to one cabinet, and returns at most MaxSignals views plus a note on how many
 * were cut. Run picks the nodes through NodesOf and expands them to their connections. It then
 * filters them by the stand each signal maps to in the cabinet layout. View turns each kept signal
 * into its tag, texts, stand and actions.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Tools;

public static class GetSignalsTool
{
   public const int MaxSignals = 40;

   public static GetSignalsResult Run ( AssistantContext context, GetSignalsArgs args )
   {
      Guard.ThrowIf.Argument.IsNull ( context, "context" );
      Guard.ThrowIf.Argument.IsNull ( args, "args" );

      var model      = context.Model;
      // Nodes and element choose the node set in two exclusive ways, so giving both fails with
      // invalid_argument before anything is looked up; a cabinet can be combined with either.
      var byNodes    = args.Nodes is { } list && ! list.IsDefaultOrEmpty;
      if ( byNodes && !string.IsNullOrWhiteSpace ( args.Element ) )
         throw new ToolFailure ( "invalid_argument", "Give at most one of element, nodes" );
      var element    = string.IsNullOrWhiteSpace ( args.Element ) ? null : ElementNumbers.Find ( model, args.Element );
      var cabinet    = string.IsNullOrWhiteSpace ( args.Cabinet ) ? null : CabinetPositions.Find ( model, args.Cabinet );
      var layout     = model.Cabinets.Layout ();
      var stands     = SignalStands.Of ( layout );

      var found = NodesOf ( model, args.Nodes, element ).SelectMany ( node => NodeConnections.Connections ( node ) ).Where ( signal =>
         {
            if ( cabinet is null )
               return true;
            // With a cabinet given, a signal is kept only when it has a stand whose cabinet has
            // the same DbId; signals without a stand, or whose stand has no cabinet, are dropped.
            return stands.TryGetValue ( signal.Key, out var stand ) && stand.Cabinet?.DbId == cabinet.DbId;
         } ).ToImmutableArray ();
      var views = found.Take ( MaxSignals ).Select ( signal => View ( model, layout.Masks, stands, signal ) ).ToImmutableArray ();
      // Example: 55 found signals give 40 views and a note starting "15 more signals".
      var more  = found.Length <= MaxSignals ? null : More ( found.Length - MaxSignals, model, element, byNodes );
      return new GetSignalsResult ( views, more );
   }

   private static ImmutableArray<DbAsuNodeInstance> NodesOf ( AsuProjectModel model, ImmutableArray<string>? names, DbAsuSystemElement element )
   {
      if ( names is { } list && !list.IsDefaultOrEmpty )
         return list.Select ( name => NodeNames.Find ( model, name ) ).DistinctBy ( node => node.DbId ).ToImmutableArray ();
      if ( element is not null )
         return model.Nodes.NodesUnder ( element );
      return model.Systems.Roots.SelectMany ( root => model.Nodes.NodesUnder ( root ) ).ToImmutableArray ();
   }

   private static string More ( int left, AsuProjectModel model, DbAsuSystemElement element, bool byNodes )
   {
      // When the caller picked nodes, no element hint applies, so the note asks for the nodes a
      // few at a time instead.
      var hint = byNodes ? null : ElementNumbers.SmallerPartHint ( model, element );
      return hint is null ? $"{left} more signals, not listed: give the nodes a few at a time" : $"{left} more signals: {hint}";
   }

   private static SignalView View ( AsuProjectModel model, MarkingMasks masks, ConstantDictionary<SignalKey, SignalStand> stands, DeviceConnection signal )
   {
      var text  = model.SignalTexts.TextOf ( signal );
      var stand = stands.TryGetValue ( signal.Key, out var found ) ? found : null;
      var kind  = PortKind.NeededBy ( signal.Connection.ConnectionType () ).Title;
      return new SignalView ( signal.TagBy ( masks ), signal.Node.InstanceName, kind, Filled ( text.Name ), Filled ( text.Range.Text ), stand?.Device, stand?.Port, stand?.Marking, Filled ( SignalActionsText.Of ( model.SignalActions.ActionsOf ( signal ) ) ) );
   }

   private static string Filled ( string text ) => text.Length == 0 ? null : text;
}
