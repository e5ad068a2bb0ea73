/*
 * Checks ceiling-mounted sound and sound-light notifiers. Their mounting height must equal the
 * room height minus the raised-ceiling height, when the room extension reports a raised ceiling.
 * Each mismatch is recorded with the notifier attached to the error. AutoRepair later gets the
 * notifier back from that error, writes the expected height with the same formula, and saves it.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.Platform.Localization;
using System.Collections.Generic;

namespace Prisarix.OPS.CheckModule;

/// <inheritdoc cref="CaeBaseCheck"/>
/// <inheritdoc cref="CaeBaseCheck.Check"/>
/// <inheritdoc cref="IAutoRepairCheck"/>
public sealed class OpsNotifierHeightCheck : CaeBaseCheck, IAutoRepairCheck
{
  #region Ctor

  /// <inheritdoc />
  public OpsNotifierHeightCheck(
    IAcadNet net
  ) : base(net)
  {
    Text = OpsCoreLocalizationDictionary.ПроверкаВысотыУстановкиПотолочногоОповещателя.GetLocalizedString();
    NameOfCheck = OpsCoreLocalizationDictionary.ВысотаУстановкиПотолочногоОповещателяДолжнаБытьРавнаВысотеПомещения_сУчетомВысотыФальшпотолка_.GetLocalizedString();
  }

  #endregion

  #region Public Methods

  /// <inheritdoc/>
  protected override void Check()
  {
    foreach (var opsNotifier in AcadNet.GetNodes<IOpsNotifier>())
    {
      // Only the three sound notifier types are tested; any other type is neither an error nor a
      // success.
      if (opsNotifier.Db.NotifierType is OpsNotifierTypeEnum.SoundNotifier
        or OpsNotifierTypeEnum.SoundLightNotifier
        or OpsNotifierTypeEnum.SoundLightNotifierBS)
      {
        if (opsNotifier.Db.MountType == OpsNotifierMountType.CeilingMount 
          && opsNotifier is Prisarix.Acad.AcadNode)
        {
          // Notifiers outside any room contour are skipped without being counted.
          var roomContour = opsNotifier.GetContour<RoomContour>();
          if (roomContour is not null)
          {
            var extension = roomContour.GetExtension<OpsRoomExtension>();
            // Expected height is room height minus raised-ceiling height. For example, a 3000 mm
            // room with a 200 mm raised ceiling gives 2800 mm. The 1e-05 mm tolerance makes this
            // an almost exact comparison.
            if (!opsNotifier.MountingHeightMm.EqualsWithEpsilon(roomContour.RoomHeightMm - (extension.HasRaisedCeil ? extension.RaisedCeilHeightMm : 0), 1e-05))
            {
              var errorObj = new CaeCheckErrorObj(string.Format(OpsCoreLocalizationDictionary._0__ВысотаУстановкиОповещателяНеРавнаВысотеПомещения_.GetLocalizedString(), opsNotifier.TitleName));
              errorObj.AddErrorObj(opsNotifier);
              ErrorList.Add(errorObj);
              ++CountErrorObject;
            }
            else
            {
              ++CountSuccObject;
            }
          }
        }
      }
    }
  }
  #endregion // Public Methods

  #region IAutoRepairCheck 

  /// <inheritdoc/>
  public void AutoRepair(CaeCheckErrorObj checkObj)
  {
    // This fetches the notifier from the error object. If it is missing, or has no room contour,
    // the repair does nothing.
    var asrltrNotifier = this.GetRepairObject<IOpsNotifier>(checkObj);
    var contour = asrltrNotifier?.GetContour<RoomContour>();
    if (contour is null)
    {
      return;
    }
    var roomExtension = contour.GetExtension<OpsRoomExtension>();
    // The repair does not recheck notifier type or mount type; it applies the same formula that
    // Check uses.
    asrltrNotifier!.MountingHeightMm = contour.RoomHeightMm - (roomExtension.HasRaisedCeil ? roomExtension.RaisedCeilHeightMm : 0);
    // SaveMe stores the new height on the notifier.
    asrltrNotifier.SaveMe();
  }

  /// <inheritdoc/>
  public void AllAutoRepair(IEnumerable<CaeCheckErrorObj> errorObjs)
  {
    // Each error is repaired independently, and no error stops the rest.
    foreach (CaeCheckErrorObj errorObj in errorObjs)
    {
      AutoRepair(errorObj);
    }
  }
  #endregion IAutoRepairCheck
}
