/*
 * Builds UGO list rows for workplaces. From a mixed list of drawing objects it keeps the
 * ScsWorkPlace items and drops any workplace whose database name and UGO name both match one
 * already kept. Each kept workplace becomes a row of object, note and description. The description
 * begins with the database name. It continues either with a mark prefix plus a room or floor
 * number, chosen by the numbering algorithm setting, or with value-key pairs read from the first
 * port through its mark mask.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Report.UgoList;
using Prisarix.CAE.Report.Ugo;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.SCS.Enums;
using Prisarix.Platform.Localization;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Prisarix.SCS
{
  public sealed class ScsUgoListWorkPlaceDataProvider : IUgoListCustomDataProvider
  {
    private readonly IScsValueSettingService _scsValueSettingService;

    public ScsUgoListWorkPlaceDataProvider()
    {
      _scsValueSettingService = CwPlatform.ResolveNotNull<IScsValueSettingService>();
    }

    /// <summary>
    /// Rows come out in the order of the deduplicated list, one row per kept workplace.
    /// </summary>
    public IEnumerable<UgoDataRow> GetRecordsData(IList<Acad.IAcadObject> list)
    {
      var wpList = InitWpList(list);
      var rowList = new List<UgoDataRow>();
      foreach (var wp in wpList)
      {
        rowList.Add(BuildRow(wp));
      }

      return rowList;
    }

    private UgoDataRow BuildRow(WpRecord wpRec)
    {
      var ugoObject = wpRec.Workplace;
      // The note is the port mark name when DirPortMark is set, otherwise the workplace mark name;
      // BuildDescription branches on the same flag.
      var ugoNote = wpRec.Workplace.DirPortMark ? wpRec.Workplace.PortMarkName : wpRec.Workplace.MarkName;
      var description = BuildDescription(wpRec.Workplace);

      return new UgoDataRow { UgoObject = ugoObject, UgoNote = ugoNote, Description = description };
    }

    private List<WpRecord> InitWpList(IList<Acad.IAcadObject> list)
    {
      var wpList = new List<WpRecord>();

      // OfType drops nulls and other object types and keeps input order, so the first workplace of
      // each matching group is the one kept.
      var lst = list.OfType<ScsWorkPlace>();
      foreach (var wp in lst)
      {
        string ugoName;
        // When GetUgoName fails, ContainsRecord returns false, so every such workplace is added
        // with whatever ugoName the call left.
        if (!ContainsRecord(wp, wpList, out ugoName))
        {
          var record = new WpRecord { UgoName = ugoName, Workplace = wp };
          wpList.Add(record);
        }
      }

      return wpList;
    }

    private string BuildDescription(ScsWorkPlace workplace)
    {
      var builder = new StringBuilder();
      
      if (!string.IsNullOrWhiteSpace(workplace.WorkPlaceDbName))
      {
        builder.Append(workplace.WorkPlaceDbName);
      }
      
      // The separator follows only a non-blank database name; with a blank name the description
      // starts directly with desc.
      if (builder.Length != 0)
      {
        builder.Append(", ");
      }
      
      
      var desc = string.Empty;
      if (!workplace.DirPortMark)
      {
        if (!string.IsNullOrWhiteSpace(workplace.Mark))
        {
          desc += string.Format(
            ScsAddinLocalizationDictionary._0__ПрефиксМаркировки.GetLocalizedString(),
              workplace.Mark);
        }
        // Only Old and NewTraceWiring add a number; any other algorithm value leaves just the mark
        // prefix, if any.
        switch (_scsValueSettingService.NumWpAlgorithm)
        {
          case NumWpAlgorithms.Old:
            var contour = workplace.GetContour<RoomContour>();
            // Used as the room name when the workplace lies in no RoomContour.
            var roomName = "XXX";
            if (contour != null)
            {
              roomName = contour.RoomName;
            }
            desc += string.Format(
              ScsAddinLocalizationDictionary.__0__Помещение__1__ПорядковыйНомерВПомещении.GetLocalizedString(),
              roomName, workplace.NumRoomIndex);
            break;
          case NumWpAlgorithms.NewTraceWiring:
            desc += string.Format(
              ScsAddinLocalizationDictionary.__0__ПорядковыйНомерНаЭтаже.GetLocalizedString(),
              workplace.NumFloorIndex);
            break;
        }
      }
      else
      {
        // With no ports, the result is only the database name and its separator, if any.
        if (workplace.WpPorts.Count == 0)
            return builder.ToString();
        var port = workplace.WpPorts[0];
        // The first port's mask is parsed into Parts and a parallel IsValue list; only parts
        // flagged as values are looked up as properties.
        var parser = new MarkableInfo { MarkType = port.GetType(), Mask = port.Mask };
        parser.LoadFields();
        parser.ParseMask();
        var contour = workplace.GetContour<RoomContour>();
            if (contour != null)
            {
            // Room data from the contour is written onto the port before its properties are read.
            // Mask parts naming these properties therefore show the contour's values.
            port.BuildingIndex = contour.BuildingIndex.ToString();
            port.RoomFloor = contour.RoomFloor.ToString();
            port.RoomName = contour.RoomName;
            }
        for (var i = 0; i < parser.Parts.Count; i++)
        {
          var key = parser.Parts[i];
          if (parser.IsValue[i])
          {
            var prop = parser.GetProperty(key);
            if (prop != null)
            {
              var propValue = prop.MarkPropertyInfo.GetValue(port, null);
              // Each non-null value appends ", value - key". Example: values 1 and 205 for keys B
              // and N give ", 1 - B, 205 - N".
              if (propValue != null)
                desc += $", {propValue} - {key}";
            }
          }
        }
      }
      // TrimStart removes leading commas only, such as the one before the first port pair, but
      // keeps the space that follows it.
      builder.Append(desc.TrimStart(','));
      return builder.ToString();
    }

    public bool Supports(int deviceId)
    {
      return deviceId == (int)AcadDeviceCode.WorkPlace;
    }

    #region Private methods

    /// <summary>
    /// Returns true only when GetUgoName succeeds and a kept record has both the same database name
    /// and the same UGO name.
    /// </summary>
    private bool ContainsRecord(ScsWorkPlace wp, List<WpRecord> records, out string ugoName)
    {
      if (!UgoListDataProvider.GetUgoName(wp, out ugoName))
      {
        return false;
      }
      // A lambda cannot capture an out parameter, so the value is copied into a local first.
      string tUgoName = ugoName;
      // String == compares by value, so two workplaces with null database names count as a match.
      return records.Any(iter => (iter.Workplace.WorkPlaceDbName == wp.WorkPlaceDbName)
        && (iter.UgoName == tUgoName));
    }
    #endregion

    /// <summary>
    /// Pairs a workplace with the UGO name it was grouped under; UgoName is read only by
    /// ContainsRecord.
    /// </summary>
    sealed class WpRecord
    {
      public string UgoName { get; set; }
      public ScsWorkPlace Workplace { get; set; }
    }
  }
}
