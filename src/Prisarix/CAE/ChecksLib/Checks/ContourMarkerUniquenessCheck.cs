/*
 * Reports contours whose marker verdict is SeveralMainMarkers. Contours and floor markers are
 * resolved the same way as in ContourMarkerExistenceCheck. GetError builds an error only for that
 * verdict, and every other group counts as a success.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Platform.Localization;
using System.Linq;

namespace Prisarix.CAE.ChecksLib.Checks;

internal sealed class ContourMarkerUniquenessCheck : CaeBaseCheck
{
  public ContourMarkerUniquenessCheck(Acad.IAcadNet net)
    : base(net)
  {
    Guard.ThrowIf.Argument.IsNull(net);
    Text = CaeProjectLocalizationDictionary.ЕдинственностьМаркераСовмещения.GetLocalizedString();
    NameOfCheck = CaeProjectLocalizationDictionary.CheckThatContourHasAtMostOneMainAlignmentMarker.GetLocalizedString();
  }

  protected override void Check()
  {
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

    if (contourMarkers.Verdict != ContourMarkerVerdict.SeveralMainMarkers)
    {
      return null;
    }

    var error = new CaeCheckErrorObj(string.Format(CaeProjectLocalizationDictionary.SeveralMainAlignmentMarkers__0_.GetLocalizedString(), Acad.BuildingModel.LocalCoordinateSystemContourDisplayHelper.GetDisplayName(contourMarkers.Contour)));
    error.AddErrorObj(contourMarkers.Contour);

    foreach (var marker in contourMarkers.BoundMarkers)
    {
      error.AddErrorObj(marker);
    }

    // Main markers are added after the bound ones, skipping any already in BoundMarkers. A marker
    // that is both bound and main thus appears once in the error's object list.
    foreach (var marker in contourMarkers.MainMarkers)
    {
      if (!contourMarkers.BoundMarkers.Contains(marker))
      {
        error.AddErrorObj(marker);
      }
    }

    return error;
  }
}
