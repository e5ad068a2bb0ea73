/*
 * A parent check that groups the notifier checks under one localized name. It registers five child
 * checks, each built from the same network. The notification target builders are passed only to
 * the notification-method check.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Localization;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Platform.Localization;
using System.Collections.Immutable;

namespace Prisarix.OPS.CheckModule;

/// <summary>
/// Проверки оповещателей
/// </summary>
public sealed class OpsNotifierChecks : CaeBaseCheck
{
  #region Ctor

  /// <inheritdoc/>
  public OpsNotifierChecks(
    IAcadNet net,
    ImmutableArray<IOpsNotificationTargetBuilder> notificationTargetBuilders
  ) : base(net)
  {
    // Only the network is guarded; the builders array is passed on unchecked.
    Guard.ThrowIf.Argument.IsNull(net, "net");

    Text = ObjectLibOpsLocalizationDictionary.OLO_OpsNotifiers.GetLocalizedString();
    NameOfCheck = ObjectLibOpsLocalizationDictionary.OLO_OpsNotifiers.GetLocalizedString();

    // The child checks are registered in this order.
    AddChildCheck(new OpsNotifiersCheck(net));
    AddChildCheck(new OpsNotifierSplCheck(net));
    AddChildCheck(new OpsNotifierHeightCheck(net));
    AddChildCheck(new OpsVoiceNotifierDistanceCheck(net));
    AddChildCheck(new OpsNotifierNotificationMethodCheck(net, notificationTargetBuilders));
  }
  #endregion // Ctor
}
