/*
 * Checks, for the voice and sound notification methods, whether the sound notifiers inside each
 * notification target's contour have a type that the target's method accepts. For each method it
 * asks every target builder for the targets in the net, and then looks at the notifiers found
 * inside each target's source contour. Only sound, voice and sound-and-light notifiers take part.
 * Each rejected notifier adds one error entry naming the contour kind, the object, the method and
 * the notifier label. A target with at least one such notifier is counted once, as a success or as
 * an error object; a target with none is not counted.
 */
using System.Collections.Immutable;
using Prisarix.CAE.Model.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.Reflection;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.CAE;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>Проверка оборудования на соответствие сигнала оповещения из "Подключение к контуру оповещения".</summary>
    public sealed class OpsNotifierNotificationMethodCheck : CaeBaseCheck
    {
        /// <summary>
        /// The order of this array sets the order in which targets are checked, and so the order of
        /// the entries in ErrorList.
        /// </summary>
        private static readonly ImmutableArray<FireAlarmNotificationMethod> NotificationMethods =
            ImmutableArray.Create(FireAlarmNotificationMethod.VoiceAlarm, FireAlarmNotificationMethod.SoundAlarm);

        /// <summary>
        /// Stored as given; with an empty array Check finds no targets and changes no counters.
        /// </summary>
        private readonly ImmutableArray<IOpsNotificationTargetBuilder> _targetBuilders;

        public OpsNotifierNotificationMethodCheck(IAcadNet net, ImmutableArray<IOpsNotificationTargetBuilder> targetBuilders)
            : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net);

            _targetBuilders = targetBuilders;
            Text = OpsCoreLocalizationDictionary.NotifierNotificationMethodCheckName.GetLocalizedString();
            NameOfCheck = OpsCoreLocalizationDictionary.NotifierNotificationMethodCheckDescription.GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (FireAlarmNotificationMethod method in NotificationMethods)
            {
                foreach (IOpsNotificationTargetBuilder builder in _targetBuilders)
                {
                    foreach (OpsNotificationTarget target in builder.CollectTargets(AcadNet, method))
                    {
                        CheckTarget(target);
                    }
                }
            }
        }

        private void CheckTarget(OpsNotificationTarget target)
        {
            bool hasSoundNotifier = false;
            bool hasInvalidNotifier = false;

            // The result is checked again below because it is enumerated as general nodes, not as
            // IOpsNotifier.
            foreach (var node in AcadNet.ModelAreaData.GetObjectsInsideArea(target.SourceContour, typeof(IOpsNotifier), true))
            {
                // Nodes that are not notifiers, notifiers without Db, and notifiers of non-sound
                // types such as light-only are skipped, so they neither count the target nor cause
                // errors.
                if (node is not IOpsNotifier notifier || notifier.Db is not { } db || !IsSoundNotifierType(db.NotifierType))
                    continue;

                hasSoundNotifier = true;

                if (target.NotificationMethod.Accepts(db.NotifierType))
                    continue;

                hasInvalidNotifier = true;
                // The loop goes on after an error, so one target can add several entries but is
                // still counted as a single error object.
                ReportError(target, notifier);
            }

            // A contour with no sound notifiers is left out of both success and error counts.
            if (!hasSoundNotifier)
                return;

            if (hasInvalidNotifier)
                CountErrorObject++;
            else
                CountSuccObject++;
        }

        private static bool IsSoundNotifierType(OpsNotifierTypeEnum notifierType)
        {
            // This is the same set of types that OpsNotifierSplCheck and OpsNotifiersCheck select.
            return notifierType is OpsNotifierTypeEnum.Sound or OpsNotifierTypeEnum.Voice or OpsNotifierTypeEnum.SoundAndLight;
        }

        private void ReportError(OpsNotificationTarget target, IOpsNotifier notifier)
        {
            var errObject = new CaeCheckErrorObj(
                string.Format(
                    OpsCoreLocalizationDictionary.NotifierNotificationMethodCheckError.GetLocalizedString(),
                    GetContourKindName(target.ContourKind),
                    target.ObjectName,
                    EnumManager.GetStringValue(target.NotificationMethod),
                    notifier.Label));

            errObject.AddErrorObj(notifier);
            ErrorList.Add(errObject);
        }

        /// <summary>
        /// Every contour kind other than Room is named as a zone in the message.
        /// </summary>
        private static string GetContourKindName(ContourKind contourKind)
        {
            if (contourKind != ContourKind.Room)
                return WireCommonLocalizationDictionary.Зона.GetLocalizedString();

            return CaeModelLocalizationDictionary.Помещение.GetLocalizedString();
        }
    }
}
