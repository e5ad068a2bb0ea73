/*
 * Reports the signals still waiting in the cabinet layout's black box, for the whole project or
 * only for the nodes under one element. The result holds at most MaxSignals signal views, the port
 * needs by kind and the devices without connections.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Tools;

public static class GetWaitingTool
{
   public const int MaxSignals = 50;

   public static GetWaitingResult Run ( AssistantContext context, GetWaitingArgs args )
   {
      Guard.ThrowIf.Argument.IsNull ( context, "context" );
      Guard.ThrowIf.Argument.IsNull ( args, "args" );

      var model    = context.Model;
      var left     = model.Cabinets.Layout ().BlackBox;
      var element  = string.IsNullOrWhiteSpace ( args.Element ) ? null : ElementNumbers.Find ( model, args.Element );
      // Within narrows the project black box to the given nodes, so the waiting signals, needs and
      // devices below come from that element's part only.
      var box      = element is null ? left : left.Within ( model.Nodes.NodesUnder ( element ) );
      var waiting  = box.Waiting;
      var views    = waiting.Take ( MaxSignals ).Select ( signal => View ( model, signal ) ).ToImmutableArray ();
      var needs    = box.Needs.Select ( need => new PortNeedView ( need.Kind.Title, need.Connections.Length ) ).ToImmutableArray ();
      // Example: 63 waiting signals give 50 views and a note for the 13 left; the needs list above
      // still counts all waiting connections, not only the 50 listed.
      var more     = waiting.Length <= MaxSignals ? null : More ( waiting.Length - MaxSignals, model, element );
      return new GetWaitingResult ( views, needs, box.DevicesWithoutConnections, more );
   }

   private static string More ( int left, AsuProjectModel model, DbAsuSystemElement element )
   {
      var hint  = ElementNumbers.SmallerPartHint ( model, element );
      return hint is null ? $"{left} more signals wait, not listed: the element holds no smaller part" : $"{left} more signals wait: {hint}";
   }

   private static WaitingSignalView View ( AsuProjectModel model, DeviceConnection signal )
   {
      var text  = model.SignalTexts.TextOf ( signal );
      // Labels are computed for all of the device's connections and indexed by this signal's
      // ConnectionIndex, so the label list must follow the device's connection order.
      var label = PortLabels.Of ( signal.Device.Connections () )[signal.ConnectionIndex];
      var kind  = PortKind.NeededBy ( signal.Connection.ConnectionType () ).Title;
      return new WaitingSignalView ( signal.Node.InstanceName, signal.PositionTagBy ( model.Marking.Masks ), label, kind, Filled ( text.Name ), Filled ( text.Range.Text ) );
   }

   private static string Filled ( string text ) => text.Length == 0 ? null : text;
}
