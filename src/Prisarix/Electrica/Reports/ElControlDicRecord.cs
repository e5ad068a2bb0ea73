/*
 * Register row whose ends and consumer are assigned by the caller rather than computed;
 * FillShellDevice then derives the cabinet name from them.
 */
using System.ComponentModel.DataAnnotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Equipment;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Запись в справочнике по кабелям, которая получает данные из трасс, заполняется вручную через делегат.
    /// </summary>
    public class ElControlDicRecord : ElCableDicRecordBase
    {
        public ElControlDicRecord(string traceCanalsName, string traceCanalsLength, string traceCanalSizes, bool aggregateSameCableSupports)
            : base(traceCanalsName, traceCanalsLength, traceCanalSizes, aggregateSameCableSupports)
        { }

        public override IAcadObject ObjectFrom { get; set; }

        public override IAcadObject ObjectTo { get; set; }

        /// <summary>
        /// Picks the cabinet name by the first matching rule. An ElConsumer uses the title of its
        /// fider's main owner, or a localized "absent" text when it has no fider. Failing that, an
        /// end or consumer that is a shell gives its marking, checked in the order start, end,
        /// consumer.
        /// </summary>
        public void FillShellDevice()
        {
            // An ElConsumer ends the search here even without a fider, so the shell checks below
            // never run for it.
            if (Consumer is ElConsumer consumer)
            {
                var otherCabelFider = consumer.GetFider();
                if (otherCabelFider == null)
                {
                    ShellName = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Отсутствует);
                    return;
                }
                var shell = otherCabelFider.MainOwner;
                ShellName = shell.TitleName;
                return;
            }
            if (ObjectFrom is IShell fromShell)
            {
                ShellName = fromShell.Marking;
                return;
            }
            if (ObjectTo is IShell toShell)
            {
                ShellName = toShell.Marking;
                return;
            }
            if (Consumer is IShell consumerShell)
            {
                ShellName = consumerShell.Marking;
                return;
            }

            // The last fallback uses the start object's marking or title name, so ObjectFrom must
            // be set by then or the call throws NullReferenceException.
            if (ObjectFrom is ILabeledObject fromLabeled)
            {
                ShellName = fromLabeled.Marking;
            }
            else
            {
                ShellName = ObjectFrom.TitleName;
            }
        }
    }
}
