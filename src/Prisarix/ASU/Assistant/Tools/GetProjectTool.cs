/*
 * Builds a tree view of the project for an assistant tool call, starting from every system root or
 * from one element found by its number. Child elements are walked recursively, and each element
 * gets its node instances, the cabinets tied to it and those cabinets' devices. A summary of the
 * cabinet layout's black box is added at the end. Run decides once whether nodes are listed and
 * passes that flag down every level, so the whole tree either lists nodes or gives only counts.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.Assistant.Tools;

public static class GetProjectTool
{
   /// <summary>
   /// Upper bound on the nodes listed in one answer; above it, elements report nodeCount instead
   /// and the caller must ask for one element at a time.
   /// </summary>
   public const int MaxNodes = 100;

   public static ProjectView Run ( AssistantContext context, GetProjectArgs args )
   {
      Guard.ThrowIf.Argument.IsNull ( context, "context" );
      Guard.ThrowIf.Argument.IsNull ( args, "args" );

      var            model    = context.Model;
      var            cabinets = model.Cabinets.All();
      var            roots    = string.IsNullOrWhiteSpace ( args.Element ) ? model.Systems.Roots : ImmutableArray.Create ( ElementNumbers.Find ( model, args.Element ) );
      // Counted over each root's whole subtree before any view is built: roots holding 60 and 50
      // nodes give 110, which exceeds MaxNodes, so listed is false and the note reads "110 nodes
      // are more than ...".
      var            nodes    = roots.Sum ( root => model.Nodes.NodesUnder ( root ).Length );
      var            listed   = nodes <= MaxNodes;
      var            elements = roots.Select ( root => Element ( model, root, cabinets, listed ) ).ToImmutableArray ();
      var            back     = BlackBoxOf ( model.Cabinets.Layout ().BlackBox );
      return new ProjectView ( context.ProjectName, elements, back, listed ? null : $"{nodes} nodes are more than a read lists: nodeCount tells how many each element has; give element to read the nodes of one" );
   }

   private static ElementView Element ( AsuProjectModel model, DbAsuSystemElement element, ImmutableArray<DbAsuCabinet> cabinets, bool listed )
   {
      var instances = model.Nodes.NodesOf ( element );
      var nodes     = listed ? instances.Select ( node => Node ( model, node ) ).ToImmutableArray () : ImmutableArray<NodeView>.Empty;
      var mounted   = cabinets.Where ( cabinet => cabinet.Element?.DbId == element.DbId ).Select ( cabinet => Cabinet ( model, cabinet ) ).ToImmutableArray ();
      var children  = model.Systems.ChildrenOf ( element ).Select ( child => Element ( model, child, cabinets, listed ) ).ToImmutableArray ();
      // Set only when nodes are withheld and the element has some, so a listed tree or an element
      // without nodes carries no count.
      int? nodeCount = listed || instances.IsEmpty ? null : instances.Length;
      return new ElementView ( model.Systems.FullNumber ( element ), element.Code, element.Title, ElementKindNames.ToolName ( element.Kind ), nodes, mounted, children, nodeCount );
   }

   private static NodeView Node ( AsuProjectModel model, DbAsuNodeInstance node )
   {
      var template   = node.Template;
      var cabinet    = CabinetOf ( model, node );
      return new NodeView ( node.InstanceName, template is null ? null : ProjectTemplates.Describe ( template ), node.CatalogObject?.DbName, cabinet?.Position );
   }

   private static DbAsuCabinet CabinetOf ( AsuProjectModel model, DbAsuNodeInstance node )
   {
      // A node inside a cabinet carries that cabinet directly; a standalone node is looked up in
      // the layout by its id and own unit, and yields null when the layout has no device for that
      // key.
      if ( ! node.IsStandalone )
         return node.Cabinet;

      var key    = new DeviceKey ( node.DbId, node.OwnUnit.UnitId );
      var device = model.Cabinets.Layout ().MountedIn ( key );
      return device?.Cabinet;
   }

   private static CabinetView Cabinet ( AsuProjectModel model, DbAsuCabinet cabinet )
   {
      var devices  = model.CabinetDevices.DevicesOf ( cabinet );
      var entries  = devices.Select ( device => Device ( cabinet, devices, device ) ).ToImmutableArray ();
      return new CabinetView ( cabinet.Position, entries );
   }

   private static CabinetDeviceView Device ( DbAsuCabinet cabinet, ImmutableArray<DbAsuCabinetDevice> devices, DbAsuCabinetDevice device )
   {
      var address = CabinetDeviceAddresses.Of ( cabinet, device );
      var name    = device.CatalogObject?.DbName ?? $"{device.CatalogTable}/{device.CatalogId}";
      // HostId zero means the device sits on no host; a host is searched for only among this
      // cabinet's devices, and if none matches, the slot stays null.
      var host    = device.HostId == 0 ? null : devices.FirstOrDefault ( candidate => candidate.DbId == device.HostId );
      var slot    = host is null ? null : CabinetDeviceAddresses.Of ( cabinet, host );
      return new CabinetDeviceView ( address, name, slot );
   }

   private static BlackBoxView BlackBoxOf ( BlackBox blackBox )
   {
      var needs       = blackBox.Needs.Select ( need => new PortNeedView ( need.Kind.Title, need.Connections.Length ) ).ToImmutableArray ();
      var controllers = blackBox.NodeControllers.Select ( controller => controller.Node.InstanceName ).Distinct ().ToImmutableArray ();
      return new BlackBoxView ( blackBox.Waiting.Length, needs, controllers );
   }
}
