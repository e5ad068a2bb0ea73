/*
 * Builds a cable register, a flat list of records with one entry per physical cable, from a
 * drawing net. The public entry creates and loads a fresh net and then collects the top-level
 * shells. It marks the net, then builds power or group records from each shell's output feeders
 * and appends records for control-port cables. For each feeder, a schema net is built and its
 * cables are marked before its wires are read. A wire or port carrying several cables yields one
 * record per cable, each with a thread-label suffix. GetConsumer resolves the consumer object for
 * both kinds of record.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Electrica.Reports;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

using WireIntf = Prisarix.ObjectLib.ESN;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using DbWires = Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica.Module.CabelRegister
{
  [Component]
  public sealed class ElCableRegisterService : IElCableRegisterService
  {
    private readonly IElCableMarkerService _elCableMarkerService;
    private readonly WireIntf.ISchemaNetBuilder _schemaNetBuilderService;
    private readonly IShellBusBuilder _shellBusBuilder;
    private readonly IElMarkService _elMarkService;
    private readonly IAcadNetFactory _netFactory;

    public ElCableRegisterService(IElCableMarkerService elCableMarkerService,
      WireIntf.ISchemaNetBuilder schemaNetBuilderService,
      IShellBusBuilder shellBusBuilder,
      IElMarkService elMarkService,
      IAcadNetFactory netFactory)
    {
      // A null dependency fails here at construction, not on first use.
      Guard.ThrowIf.Argument.IsNull(elCableMarkerService, nameof(elCableMarkerService));
      Guard.ThrowIf.Argument.IsNull(schemaNetBuilderService, nameof(schemaNetBuilderService));
      Guard.ThrowIf.Argument.IsNull(shellBusBuilder, nameof(shellBusBuilder));
      Guard.ThrowIf.Argument.IsNull(elMarkService, nameof(elMarkService));
      Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
      _elCableMarkerService = elCableMarkerService;
      _schemaNetBuilderService = schemaNetBuilderService;
      _shellBusBuilder = shellBusBuilder;
      _elMarkService = elMarkService;
      _netFactory = netFactory;
    }

    public List<ElCableDicRecordBase> BuildCableRegister(
      DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports,
      bool aggregateSameCableSupports)
    {
      // A new net is created and loaded on every call, so each register reflects the drawing at
      // call time and nothing is cached between calls.
      IAcadNet net = _netFactory.NewNet();
      net.Load(false, null);
      return BuildCableRegister(net, showCableSupports, aggregateSameCableSupports);
    }

    private List<ElCableDicRecordBase> BuildCableRegister(IAcadNet net,
      DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports,
      bool aggregateSameCableSupports)
    {
      // Shells are collected before marking. Records are created afterwards, and they copy the
      // current Marking and CableMark values when they are built.
      var shells = GetAllShells(net);
      _elMarkService.MarkNet(net, true);
      var recs = new List<ElCableDicRecordBase>();
      shells.ForEach(
        delegate(IFidersShell shell)
            {
              recs.AddRange(
              BuildShellCableRegister(shell, showCableSupports, aggregateSameCableSupports));
            }
        );
      // Control-port records always follow all shell records, so the list order is shells in
      // comparer order and then control ports in net node order.
      recs.AddRange(
        BuildControlDictionary(net, showCableSupports, aggregateSameCableSupports));
      return recs;
    }

    /// <summary>
    /// Emits one ElPowerControlDicRecord per cable of each control port. A port qualifies only if
    /// it has an owner node and a slave panel.
    /// </summary>
    private IEnumerable<ElCableDicRecordBase> BuildControlDictionary(IAcadNet net,
      DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports, bool aggregateSameCableSupports)
    {
      var list = new List<ElCableDicRecordBase>();
      foreach (INode aNode in net.Nodes)
      {
        ElControlPort port = aNode as ElControlPort;

        // The null-conditional test also filters out nodes that are not ElControlPort.
        if (port?.MainAcadNodeOwner != null)
        {
          ElControlPanel panel = port.SlavePanel;
          if (panel != null)
          {
            // A new tracer is created for each port because it holds the trace of the port it last
            // processed. Its TraceSegmentsName and TraceCanalsLength describe that port only.
            ElTraceNamer tracer = new ElTraceNamer();
            tracer.ProcessControlPort(port, showCableSupports);
            for (var i = 0; i < port.CableCount; i++)
            {
              string name = tracer.GetTraceCanalsName(i);
              // The length string is not indexed by cable, so every cable of one port shares it,
              // while names and sizes differ per index.
              string lengths = tracer.TraceCanalsLength;
              string sizes = tracer.GetTraceCanalsSizes(i);
              var rec = new ElPowerControlDicRecord(name, lengths, sizes, aggregateSameCableSupports)
              {
                Wire = port.Db as DbWires.ElWire,
                ObjectFrom = port.MainAcadNodeOwner,
                ObjectTo = panel.MainAcadNodeOwner,
                Length = port.FullCableLengthPrp,
                TracePath = tracer.TraceSegmentsName,
                Consumer = GetConsumer(port.ParentObject, port.SlavePanel.ParentObject, null),
                CabelMarking = port.Marking
              };
              rec.FillShellDevice();
              // With CableCount 3, three records are produced, and each gets the thread label for
              // i = 0, 1 or 2. A single cable keeps its plain marking.
              if (port.CableCount > 1)
                rec.CabelMarking += ScsSegmentCableThreadLabelGenerator.GetThreadLabel(i, port.CableCount);
              list.Add(rec);
            }
          } // if потребитель
        } // if port
      } // foreach
      return list;
    }

    /// <summary>
    /// Checks run in a fixed order and the first match wins. A shell or load target is returned as
    /// is. A case target with a feeder resolves to the feeder's TE object, or else the feeder. For
    /// a supply source, or one outside any shell, the target's TE object comes next. After that
    /// come the target's owner if it is a shell, a group-feeder source, and the feeder of the
    /// target's owner. The wire feeder follows, and finally the owner itself. A null target falls
    /// through every branch and can return null.
    /// </summary>
    private IAcadObject GetConsumer(IAcadObject objFrom, IAcadObject objTo, ElFider wireFider)
    {
      if (objTo is IShell)
        return objTo;

      if (objTo is ElLoadingEq)
        return objTo;

      if (objTo is ElDbCase && wireFider != null)
      {
        IAcadObject real = ((ITeInfoMark)wireFider).GetTeObject(new List<ITeInfoMark>());
        if (real != null)
          return real;
        else
          return wireFider;
      }

      IShell shellFrom = objFrom?.MainAcadNodeOwner as IShell;
      // This branch is taken when the source has no owning shell or its shell is of the supply
      // distribution type.
      if (shellFrom == null || shellFrom.BoardDistributionType.IsSupply())
      {
        IAcadObject consumer = (objTo as ITeInfoMark)?.GetTeObject(new List<ITeInfoMark>());
        if (consumer != null)
          return consumer;
      }

      IAcadNode ret = objTo?.MainAcadNodeOwner;

      if (ret is IShell)
        return ret;

      // For group distribution, the source feeder itself is reported as the consumer, ahead of any
      // feeder found on the target side.
      if (objFrom is ElFider objFiderFrom && objFiderFrom.BoardDistributionType.IsGroup())
        return objFiderFrom;

      if (ret is IFiderObject fObj)
      {
        var fider = fObj.GetFider();
        if (fider != null)
          return fider;
      }

      if (wireFider != null)
        return wireFider;

      return ret;
    }

    /// <summary>
    /// Only output feeders that are ElFider produce records. An exception from one feeder is logged
    /// and swallowed, so only that feeder's records are missing from the result.
    /// </summary>
    private List<ElCalcCableDicRecord> BuildShellCableRegister(IFidersShell shell,
      DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports, bool aggregateSameCableSupports)
    {
      List<ElCalcCableDicRecord> ret = new List<ElCalcCableDicRecord>();
      foreach (CaeFider pse in _shellBusBuilder.GetOutputFiders(shell))
      {
        try
        {
          ElFider fider = pse as ElFider;
          if (fider != null)
          {
            var tmpList = BuildFiderCableRegister(shell, fider, showCableSupports, aggregateSameCableSupports);
            ret.AddRange(tmpList);
          }
        }
        catch (Exception exc)
        {
          ExceptionLogger.Log(exc);
        }
      }

      return ret;
    }

    private List<ElCalcCableDicRecord>
      BuildFiderCableRegister(IFidersShell shell, ElFider outFider,
      DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports, bool aggregateSameCableSupports)
    {
      List<ElCalcCableDicRecord> ret = new List<ElCalcCableDicRecord>();
      // The schema net must be built and the power cables marked before FiderSchemaNet is read. A
      // feeder that still has no schema net contributes an empty list.
      _schemaNetBuilderService.BuildSchemaGroupNet(outFider);
      _elCableMarkerService.MarkPowerCables(outFider, showCableSupports);
      var schemaNet = outFider.FiderSchemaNet;
      if (schemaNet == null)
      {
        return ret;
      }

      foreach (WireIntf.SchemaWire wire in schemaNet.Wires)
      {
        AddRecordsToList(ret, wire, shell.Label,
          outFider.BoardDistributionType, aggregateSameCableSupports);
      }

      return ret;
    }

    /// <summary>
    /// A wire with CabelNumber 1 yields one unsuffixed record. A larger count yields one suffixed
    /// record per cable, and a count of 0 yields none.
    /// </summary>
    private void AddRecordsToList(ICollection<ElCalcCableDicRecord> recs,
      WireIntf.SchemaWire wire, string shellName,
      BoardDistributionType distributionType, bool aggregateSameCableSupports)
    {
      if (wire.CabelNumber == 1)
      {
        ElCalcCableDicRecord rec = NewRegisterRecord(wire, distributionType, 0, aggregateSameCableSupports);
        rec.ShellName = shellName;
        recs.Add(rec);
        return;
      }

      for (var i = 0; i < wire.CabelNumber; i++)
      {
        ElCalcCableDicRecord rec = NewRegisterRecord(wire, distributionType, i, aggregateSameCableSupports);
        rec.ShellName = shellName;
        rec.CabelMarking += ScsSegmentCableThreadLabelGenerator.GetThreadLabel(i, wire.CabelNumber);
        recs.Add(rec);
      }
    }

    private ElCalcCableDicRecord
      NewRegisterRecord(WireIntf.SchemaWire wire,
      BoardDistributionType distributionType, int cableId, bool aggregateSameCableSupports)
    {
      string name = wire.GetTraceCanalsName(cableId);
      string lengths = wire.TraceCanalsLength;
      string sizes = wire.GetTraceCanalSizes(cableId);
      ElCalcCableDicRecord ret;
      // Supply-type distribution produces power records, and every other type produces group
      // records. Both types share the fields set below.
      if (distributionType.IsSupply())
      {
        ret = new ElPowerDicRecord(name, lengths, sizes, aggregateSameCableSupports);
      }
      else
      {
        ret = new ElGroupDicRecord(name, lengths, sizes, aggregateSameCableSupports);
      }

      ret.SchemaWire = wire;
      ret.CabelMarking = wire.CableMark;
      ret.Length = wire.WireLength;
      ret.TracePath = wire.GetTraceSequenceName(cableId);
      // A marking object that is not an IAcadObject becomes null here, and GetConsumer accepts
      // null for either side.
      var objFrom = ret.MarkingObjectFrom as IAcadObject;
      var objTo = ret.MarkingObjectTo as IAcadObject;
      ret.Consumer = GetConsumer(objFrom, objTo, wire.WireFider);
      return ret;
    }

    private List<IFidersShell> GetAllShells(IAcadNet net)
    {
      // Sub-boards are excluded, so only top-level shells get their own register section. Their
      // order is defined by FidersShellComparer.
      var shells = net.Nodes.OfType<IFidersShell>().Where(shell => !shell.IsSubBoard).ToList();
      CollectionUtills.InsertionSort(shells, new FidersShellComparer());
      return shells;
    }
  } // class ElCableRegisterService
} // namespace
