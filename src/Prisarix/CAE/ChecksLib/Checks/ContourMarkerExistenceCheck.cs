/*
 * Reports contours whose marker verdict is one of three problem cases. Check resolves every local
 * coordinate system contour in the net against the floor markers. GetError then maps each group's
 * verdict through GetMessage to a localized error, or the group counts as a success.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.ChecksLib.Checks;

internal sealed class ContourMarkerExistenceCheck : CaeBaseCheck
{
  public ContourMarkerExistenceCheck(Acad.IAcadNet net)
    : base(net)
  {
    Guard.ThrowIf.Argument.IsNull(net);
    Text = CaeProjectLocalizationDictionary.НаличиеМаркеровСовмещения.GetLocalizedString();
    NameOfCheck = CaeProjectLocalizationDictionary.ПроверкаЧтоУКонтуровЗаданыМаркерыСовмещения.GetLocalizedString();
  }

  protected override void Check()
  {
    // Each resolved group pairs one contour with its markers. The success and error counts
    // therefore add up to the number of groups.
    var markers = ContourMarkerResolver.Resolve(AcadNet.GetNodes<Acad.Ifaces.Contours.ILocalCoordinateSystemContour>(), AcadNet.GetNodes<Acad.BuildingModel.IFloorMarker>());
    foreach (var groupOfMarkers in markers)
    {
      var error = GetError(groupOfMarkers);
      if (error != null)
      {
        ErrorList.Add(error);
        CountErrorObject++;
      }
      else
      {
        CountSuccObject++;
      }
    }
  }

  internal static CaeCheckErrorObj GetError(ContourMarkers contourMarkers)
  {
    Guard.ThrowIf.Argument.IsNull(contourMarkers);

    // A null message means this check does not report the verdict. SeveralMainMarkers is one
    // example; ContourMarkerUniquenessCheck reports it instead.
    var localizedMessage = GetMessage(contourMarkers.Verdict);

    if (localizedMessage == null)
    {
      return null;
    }

    // The contour's display name fills placeholder {0} of the localized template. The contour and
    // each of its bound markers are attached to the error.
    var error = new CaeCheckErrorObj(string.Format(localizedMessage.Value.GetLocalizedString(), Acad.BuildingModel.LocalCoordinateSystemContourDisplayHelper.GetDisplayName(contourMarkers.Contour)));
    error.AddErrorObj(contourMarkers.Contour);

    foreach (var marker in contourMarkers.BoundMarkers)
    {
      error.AddErrorObj(marker);
    }

    return error;
  }

  private static CaeProjectLocalizationDictionary? GetMessage(ContourMarkerVerdict verdict)
  {
    switch (verdict)
    {
      case ContourMarkerVerdict.NoMarkers:
        return CaeProjectLocalizationDictionary.НеЗаданМаркерСовмещения__0_;

      case ContourMarkerVerdict.NonMainMarkersWithoutLabel:
        return CaeProjectLocalizationDictionary.НеЗаданоОбозначениеНеосновногоМаркераСовмещения__0_;

      case ContourMarkerVerdict.MainMarkerNotFound:
        return CaeProjectLocalizationDictionary.НеНайденОсновнойМаркерСовмещения__0_;

      // Any verdict not listed above yields null, so no error is built for it.
      default:
        return null;
    }
  }
}
