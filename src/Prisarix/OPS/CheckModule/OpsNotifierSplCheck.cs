/*
 * Checks every sound, voice or sound-and-light notifier in the net against sound-pressure limits.
 * SPL at 3 m must be at least 75 and SPL max at most 120, and, where the notifier's acoustic
 * contour has a sound-pressure-level extension, SPL_L must be sufficient for the contour's
 * required notifier level. Without such a contour, only the 3 m and max limits at 1000 Hz are
 * checked. Voice notifiers in contours whose acoustic mode requires per-frequency checking are
 * tested at every frequency; all other notifiers are tested only at 1000 Hz. Each message becomes
 * its own error entry, but each notifier counts once.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.OPS.Localization;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Db.Enums;
using Prisarix.CAE;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверка значений уровня звука SPL_3м, SPL_max и SPL_L оповещателей
    /// </summary>
    public sealed class OpsNotifierSplCheck : CaeBaseCheck
    {
        /// <summary>
        /// This is the single-frequency set used whenever per-frequency checking is not needed.
        /// </summary>
        private static readonly ImmutableArray<SoundFrequency> ReferenceFrequencyOnly =
            ImmutableArray.Create(SoundFrequency.Freq1000);

        public OpsNotifierSplCheck(IAcadNet net) : base(net)
        {
            Text = OpsCoreLocalizationDictionary.ПроверкаSPL.GetLocalizedString();
            NameOfCheck = OpsCoreLocalizationDictionary.ПроверкаЗначенийПараметровSPL_SPL_3м__SPL_max_.GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (IOpsNotifier opsNotifier in AcadNet.GetNodes<IOpsNotifier>())
            {
                // A notifier with null Db, or of any other type, is skipped and changes no
                // counter.
                if (opsNotifier.Db is { NotifierType: OpsNotifierTypeEnum.Sound or OpsNotifierTypeEnum.Voice or OpsNotifierTypeEnum.SoundAndLight })
                {
                    AddResult(opsNotifier, GetErrors(opsNotifier, opsNotifier.Db.NotifierType));
                }
            }
        }

        private static List<string> GetErrors(IOpsNotifier opsNotifier, OpsNotifierTypeEnum notifierType)
        {
            var errors = new List<string>();
            IOpsNotifierFrequencyLevels levels = opsNotifier.FrequencyLevels;
            var contource = opsNotifier.FindContourWithAcoustics();
            // With no contour, or a contour without the extension, there is no required level to
            // compare SPL_L with, so only the 1000 Hz limits are checked.
            if (contource is null || !contource.TryGetExtension(out IOpsSoundPressureLevelExtension soundProperties))
            {
                AddSoundAt3MetersAndMaxErrors(levels, SoundFrequency.Freq1000, errors);
                return errors;
            }


            foreach (SoundFrequency frequency in GetFrequenciesToCheck(contource, notifierType))
            {
                AddSoundAt3MetersAndMaxErrors(levels, frequency, errors);
                // OpsNotificationRules decides whether the SPL_L at this frequency is enough
                // compared with the contour's required level.
                if (!OpsNotificationRules.IsSoundLevelSufficient(levels.GetSoundL(frequency),
                    soundProperties.RequiredNotifierSoundLevel))
                {
                    errors.Add(
                        FormatError(
                            OpsCoreLocalizationDictionary.УровеньЗвукаДинамиковВКонтрольнойТочке_SPL_L__МеньшеТребуемогоУровняЗвукаОповещения_,
                            OpsCoreLocalizationDictionary.SoundLBelowRequiredAtFrequency_0_,
                            frequency));
                }
            }

            return errors;
        }

        private static ImmutableArray<SoundFrequency> GetFrequenciesToCheck(
            IAreaContour contour,
            OpsNotifierTypeEnum notifierType)
        {
            // For example, a Voice notifier in a contour whose mode has
            // IsPerFrequencyCheckRequired is checked at all SoundFrequencies; a Sound notifier in
            // the same contour is checked only at 1000 Hz. If TryForContour fails, 1000 Hz alone
            // is used.
            if (notifierType == OpsNotifierTypeEnum.Voice &&
                OpsAcousticMode.TryForContour(contour, out OpsAcousticMode acousticMode) &&
                acousticMode.IsPerFrequencyCheckRequired)
            {
                return SoundFrequencies.All;
            }

            return ReferenceFrequencyOnly;
        }

        private static void AddSoundAt3MetersAndMaxErrors(
            IOpsNotifierFrequencyLevels levels,
            SoundFrequency frequency,
            List<string> errors)
        {
            // The comparisons are strict: exactly 75 at 3 m passes, and so does exactly 120 for
            // max.
            if (levels.GetSoundAt3Meters(frequency) < 75)
            {
                errors.Add(
                    FormatError(
                        OpsCoreLocalizationDictionary.УровеньЗвукаДинамиковНа3м_SPL_3м__Меньше75ДБ_,
                        OpsCoreLocalizationDictionary.SoundAt3MetersBelow75DbaAtFrequency_0_,
                        frequency));
            }

            if (levels.GetSoundMax(frequency) > 120)
            {
                errors.Add(
                    FormatError(
                        OpsCoreLocalizationDictionary.МаксимальныйУровеньЗвукаДинамиков_SPL_max__Больше120ДБ_,
                        OpsCoreLocalizationDictionary.SoundMaxAbove120DbaAtFrequency_0_,
                        frequency));
            }
        }

        private static string FormatError(
            OpsCoreLocalizationDictionary referenceFrequencyMessage,
            OpsCoreLocalizationDictionary frequencyMessage,
            SoundFrequency frequency)
        {
            // At 1000 Hz the message carries no frequency. Any other frequency puts the enum's
            // integer value into the {0} placeholder of the frequency message.
            if (frequency == SoundFrequency.Freq1000)
                return referenceFrequencyMessage.GetLocalizedString();

            return string.Format(frequencyMessage.GetLocalizedString(), (int)frequency);
        }

        private void AddResult(IOpsNotifier opsNotifier, List<string> errors)
        {
            if (errors.Count == 0)
            {
                CountSuccObject++;
                return;
            }

            foreach (string error in errors)
            {
                // The text is the notifier title, then a colon with no space, then the message.
                var tmp = new CaeCheckErrorObj(opsNotifier.TitleName + ":" + error);
                tmp.AddErrorObj(opsNotifier);
                ErrorList.Add(tmp);
            }

            // The count goes up by one per notifier, however many entries were added for it.
            CountErrorObject++;
        }
    }
}
