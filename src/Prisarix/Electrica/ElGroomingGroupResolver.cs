/*
 * Assigns each cable segment a grooming group name, orders lists of such groups, and registers
 * itself as the resolver the wire groomer calls. A power cable is classed by the feeder that owns
 * it. The feeder's supply children decide its cable kind, or its consumers decide when it has no
 * children. That kind is cached per owner id and then turned into a name by wire cross-section. A
 * control cable is classed by the type of its owning control port, any other cable gets UNKNOWN,
 * and the cache is dropped whenever a net loads.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.SCS;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.Utils;
using Prisarix.Studio;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica
{
  [Component]
  public sealed class ElGroomingGroupResolver : CwComponent, IGroomingGroupResolver
  {
    /// <summary>
    /// Cable kinds an owner feeder can be classed as; each one maps to a pair of group names split
    /// at a SectionalAreaL of 16.
    /// </summary>
    private enum PowerOwnerCabelType
    {
      LightRepairCable,
      LightWorkCable,
      LightEmergencyCable,
      PowerReserveCable,
      PowerWorkCable,
      PowerWorkMsCable,
    }

    private class OwnerInfo { }

    private sealed class PowerOwnerInfo : OwnerInfo
    {
      public PowerOwnerCabelType CabelType { private get; set; }

      /// <summary>
      /// Gives the base name when the wire's SectionalAreaL is at most 16 and the _16 name above
      /// it, so a PowerWorkCable gives PW_WR at 16 and PW_WR_16 at 25. A null wire, as when the
      /// segment's Db is not an ElWire, gives UNKNOWN.
      /// </summary>
      public string GroupName(ElWire wire)
      {
        if (wire == null)
        {
          return "UNKNOWN";
        }

        switch (CabelType)
        {
          case PowerOwnerCabelType.LightWorkCable:
            if (wire.SectionalAreaL <= 16)
            {
              return "PW_LT";
            }

            return "PW_LT_16";
          case PowerOwnerCabelType.LightRepairCable:
            if (wire.SectionalAreaL <= 16)
            {
              return "PW_LT_RP";
            }

            return "PW_LT_RP_16";
          case PowerOwnerCabelType.LightEmergencyCable:
            if (wire.SectionalAreaL <= 16)
            {
              return "PW_LT_AL";
            }

            return "PW_LT_AL_16";
          case PowerOwnerCabelType.PowerWorkCable:
            if (wire.SectionalAreaL <= 16)
            {
              return "PW_WR";
            }

            return "PW_WR_16";
          case PowerOwnerCabelType.PowerReserveCable:
            if (wire.SectionalAreaL <= 16)
            {
              return "PW_WR_RS";
            }

            return "PW_WR_RS_16";
          case PowerOwnerCabelType.PowerWorkMsCable:
            if (wire.SectionalAreaL <= 16)
            {
              return "PW_WR_MS";
            }

            return "PW_WR_MS_16";
          default:
            return "UNKNOWN";
        }
      }
    }

    /// <summary>
    /// Orders groups by the rank of their group kind in _pueGroups: control groups first, then the
    /// lighting and power kinds, with Unknown last. Null groups sort before any non-null one.
    /// </summary>
    private sealed class GroupComparer : IComparer<GroomingCableGroup>
    {
      #region IComparer<GroomingCableGroup> Members

      private readonly List<PueCableGroupEnum> _pueGroups = new List<PueCableGroupEnum>();

      public GroupComparer()
      {
        _pueGroups.Add(PueCableGroupEnum.CN_LOW);
        _pueGroups.Add(PueCableGroupEnum.CN_MORE_42);
        _pueGroups.Add(PueCableGroupEnum.CN_SPARCKLE);
        _pueGroups.Add(PueCableGroupEnum.PW_LT);
        _pueGroups.Add(PueCableGroupEnum.PW_LT_16);
        _pueGroups.Add(PueCableGroupEnum.PW_LT_RP);
        _pueGroups.Add(PueCableGroupEnum.PW_LT_RP_16);
        _pueGroups.Add(PueCableGroupEnum.PW_WR);
        _pueGroups.Add(PueCableGroupEnum.PW_WR_16);
        _pueGroups.Add(PueCableGroupEnum.PW_WR_MS);
        _pueGroups.Add(PueCableGroupEnum.PW_WR_MS_16);
        _pueGroups.Add(PueCableGroupEnum.PW_WR_RS);
        _pueGroups.Add(PueCableGroupEnum.PW_WR_RS_16);
        _pueGroups.Add(PueCableGroupEnum.PW_LT_AL);
        _pueGroups.Add(PueCableGroupEnum.PW_LT_AL_16);
        _pueGroups.Add(PueCableGroupEnum.Unknown);
      }

      public int Compare(GroomingCableGroup x, GroomingCableGroup y)
      {
        if (ReferenceEquals(x, y))
        {
          return 0;
        }

        if (y == null)
        {
          return 1;
        }

        if (x == null)
        {
          return -1;
        }

        var xIndex = GroomingGroups.GetPueCableGroup(x.GroupName);
        var yIndex = GroomingGroups.GetPueCableGroup(y.GroupName);
        var xi     = _pueGroups.IndexOf(xIndex);
        var yi     = _pueGroups.IndexOf(yIndex);
        // A kind missing from the list gets index -1 and so sorts ahead of CN_LOW. For example,
        // CN_LOW (0) against PW_WR (7) gives a negative result, so the control group goes first.
        return xi.CompareTo(yi);
      }

      #endregion
    }

    private ITechnicalEquipService TechService => _techTaskServiceR2;

    private readonly ITechTaskServiceR2           _techTaskServiceR2;

    private readonly IObjectLiveValidator _objectLiveValidator;

    /// <summary>
    /// Owner info keyed by master id. Entries last until Reset, so an owner changed after it was
    /// first resolved keeps its old class until the next net load.
    /// </summary>
    private readonly Dictionary<GlobalId, PowerOwnerInfo> _ownerCache = new Dictionary<GlobalId, PowerOwnerInfo>();

    private readonly IAcadNetFactory _netFactory;

    public ElGroomingGroupResolver(ITechTaskServiceR2 techTaskServiceR2, IObjectLiveValidator objectLiveValidator,
                                   IAcadNetFactory    netFactory)
    {
      Guard.ThrowIf.Argument.IsNull(techTaskServiceR2, nameof (techTaskServiceR2));
      Guard.ThrowIf.Argument.IsNull(objectLiveValidator, nameof (objectLiveValidator));
      _techTaskServiceR2 = techTaskServiceR2;
      _objectLiveValidator = objectLiveValidator;
      _netFactory        = netFactory;
    }

    /// <summary>
    /// Installs this instance as the wire groomer's resolver and hooks ResetNet to net loading, so
    /// cached classes never outlive the loaded net.
    /// </summary>
    public override void Activate()
    {
      Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment.WireGroomer.SetGroomingGroupResolver(this);
      _netFactory.OnLoadNet(ResetNet);
    }


    private void ResetNet(object sender, EventArgs e)
    {
      Reset();
    }


    /// <summary>
    /// Drops every cached owner class and reloads the tech service's reservation data before owners
    /// are classed again.
    /// </summary>
    public void Reset()
    {
      _ownerCache.Clear();
      TechService.LoadReservationData();
    }

    #region IGroomingGroupResolver Members

    void IGroomingGroupResolver.SortGroups(List<GroomingCableGroup> cableGroups)
    {
      Guard.ThrowIf.Argument.IsNull(cableGroups, nameof (cableGroups));
      // Sorts the caller's list in place by GroupComparer's rank order.
      CollectionUtills.InsertionSort(cableGroups, new GroupComparer());
    }

    string IGroomingGroupResolver.ResolveCableGroup(IAcadNet net, ScsSegmentCable cable)
    {
      Guard.ThrowIf.Argument.IsNull(cable, nameof (cable));
      Guard.ThrowIf.Argument.IsNull(net, nameof (net));
      // Power cables are classed through their master object, which is built once per id and then
      // served from the cache.
      if (cable.ConnectionType == CableTypeEnum.POWER)
      {
        var masterId = cable.MasterIdRef.AcId;
        if (!_ownerCache.TryGetValue(masterId, out var masterInfo))
        {
          masterInfo = BuildMasterInfo(masterId, net);
        }

        Guard.ThrowIf.Variable.IsNull(masterInfo, nameof (masterInfo));
        return masterInfo.GroupName(cable.Db as ElWire);
      }


      if (cable.ConnectionType == CableTypeEnum.CONTROL)
      {
        return GetControlGroup(cable, net);
      }

      return "UNKNOWN";
    }

    #endregion

    private PowerOwnerInfo BuildMasterInfo(GlobalId masterId, IAcadNet net)
    {
      var res = new PowerOwnerInfo();
      // The entry is cached before the owner is examined. A dead owner or one that is not an
      // ElFider is therefore still cached and is not opened again until Reset.
      _ownerCache.Add(masterId, res);
      ElFider ff = null;
      if (_objectLiveValidator.IsObjectAlive(masterId))
      {
        ff = net.OpenObject(masterId) as ElFider;
      }

      if (ff == null)
      {
        return res;
      }

      var ffchildren = ((IElSupplyObject)ff).GetSupplyCalcObjects(true);
      // A feeder with no supply calc children is classed by its own consumers instead.
      if (ffchildren.Count == 0)
      {
        //Считаем, что не рассчитанные щиты - это освещение
        var consumers = ((IElSupplyObject)ff).GetConsumerData();
        bool hasPower = false;
        bool hasLight = false;
        bool hasEmergency = false;
        bool hasRepair       = false;
        bool hasReserveTe = false;
        bool hasMainReserve = false;
        // Loading equipment marks power and lighting consumers mark light. For power, the tech
        // equipment is checked for reserve first and for main reserve only if that fails.
        foreach (var consumer in consumers)
        {
          if (consumer.ConsumerObject is ElLoadingEq consumerPower)
          {
            var te = consumerPower.TechEquipPrp;
            if (te != null)
            {
              if (TechService.IsReserveTe(te))
              {
                hasReserveTe = true;
              }
              else if (TechService.IsMainReserveTe(te))
              {
                hasMainReserve = true;
              }
            }
            hasPower = true;
          }

          if (consumer.ConsumerObject is ILightingConsumerInfo consumerLight)
          {
            hasLight = true;
            switch (consumerLight.WorkMode)
            {
              case ElLtWorkMode.Control:
                break;
              case ElLtWorkMode.Working:
                break;
              case ElLtWorkMode.Emergency:
                hasEmergency = true;
                break;
              case ElLtWorkMode.Repair:
                hasRepair = true;
                break;
              default:
                // Any work mode other than the four handled throws, which aborts resolution of
                // this cable.
                throw new ArgumentOutOfRangeException();
            }
          }
        }

        // Power outranks light, so a feeder with any loading equipment is a power cable even if it
        // also feeds lights. Reserve outranks main reserve, and emergency lighting outranks
        // repair. A feeder with no recognised consumers falls back to PowerWorkCable.
        if (hasPower)
        {
          if (hasReserveTe)
          {
            res.CabelType = PowerOwnerCabelType.PowerReserveCable;
          }
          else if (hasMainReserve)
          {
            res.CabelType = PowerOwnerCabelType.PowerWorkMsCable;
          }
          else
          {
            res.CabelType = PowerOwnerCabelType.PowerWorkCable;
          }
        }
        else if (hasLight)
        {
          if (hasEmergency)
          {
            res.CabelType = PowerOwnerCabelType.LightEmergencyCable;
          }
          else if (hasRepair)
          {
            res.CabelType = PowerOwnerCabelType.LightRepairCable;
          }
          else
          {
            res.CabelType = PowerOwnerCabelType.LightWorkCable;
          }
        }
        else
        {
          res.CabelType = PowerOwnerCabelType.PowerWorkCable;
        }
      }
      else
      {
        // The kind starts as PowerWorkCable and each qualifying child may overwrite it, so the
        // last matching child decides.
        res.CabelType = PowerOwnerCabelType.PowerWorkCable;
        foreach (var child in ffchildren)
        {
          // Only SPO child feeders that have a RepBoard take part; other children are ignored.
          if (child is ElFider childFider && ((CaeFider)childFider).FiderType == FiderTypeEnum.SPO &&
              childFider.RepBoard != null)
          {
            // Group boards set a lighting kind for WorkingGr or EmergencyGr and leave the kind
            // unchanged for other group types. In every case they skip the input check below.
            if (BoardDistributionTypeEnumExtensions.IsGroup(childFider.BoardDistributionType))
            {
              switch (childFider.BoardDistributionType)
              {
                case BoardDistributionType.WorkingGr:
                  res.CabelType = PowerOwnerCabelType.LightWorkCable;
                  break;
                case BoardDistributionType.EmergencyGr:
                  res.CabelType = PowerOwnerCabelType.LightEmergencyCable;
                  break;
              }

              continue;
            }

            List<ICaeFider> inputFiders = childFider.RepBoard.InputFiders;
            // On a board with several inputs, the first input marks a main-reserve power cable and
            // any other input marks a reserve one. A board with a single input leaves the kind as
            // it is.
            if (inputFiders.Count > 1)
            {
              if (inputFiders[0] == childFider)
              {
                res.CabelType = PowerOwnerCabelType.PowerWorkMsCable;
              }
              else if (inputFiders.Contains(childFider))
              {
                res.CabelType = PowerOwnerCabelType.PowerReserveCable;
              }
            }
          }
        }
      }

      return res;
    }

    /// <summary>
    /// Classes a control cable by the type of its master control port. A dead owner, an owner that
    /// is not a port, or an unlisted port type gives UNKNOWN.
    /// </summary>
    private String GetControlGroup(ScsSegmentCable cable, IAcadNet net)
    {
      // SCS<->Control Panel
      ElControlPort port = null;
      if (_objectLiveValidator.IsObjectAlive(cable.MasterIdRef.AcId))
      {
        port = net.OpenObject(cable.MasterIdRef.AcId) as ElControlPort;
      }

      if (port == null)
      {
        return "UNKNOWN";
      }

      var portType = port.PortType;
      switch (portType)
      {
        case ElControlPortTypeEnum.SignalTsn:
          return "CN_MORE_42";
        case ElControlPortTypeEnum.SignalPs:
          return "CN_LOW";
        case ElControlPortTypeEnum.Sparkle:
          return "CN_SPARCKLE";
      }

      return "UNKNOWN";
    }
  }
}
