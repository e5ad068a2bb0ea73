/*
 * Defines the record types that the common heating report is built from. Each type sits under a
 * localized category, and its attributed properties become rows. The project, heat agent and heat
 * source records hold values set by the update command. A network can have several pipe type
 * records, and each builds its row caption through a text generator.
 */
using System;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.Heating.Nets.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

using Prisarix.Studio.Attributes;
using Prisarix.Studio.Solution;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    [CommonHeatingCategory(Text = CaeProjectLocalizationDictionary.ПараметрыПроекта)]
    internal class ProjectRecord : ICommonHeatingRecord
    {
        [CommonHeatingAttribute(Text = CaeProjectLocalizationDictionary.ИмяПроекта)]
        public string ProjectName { set; get; }

        [CommonHeatingAttribute(Text = CaeProjectLocalizationDictionary.ИндексКорпуса)]
        public int BuildingIndex { set; get; }

        [CommonHeatingAttribute(Text = HtAddinLocalizationDictionary.ИмяСети)]
        public string Net { set; get; }

        [CommonHeatingAttribute(Text = CaeProjectLocalizationDictionary.ВедущийИнженер)]
        public string Projector { set; get; }

        [CommonHeatingAttribute(Text = HtAddinLocalizationDictionary.ДатаРасчетов)]
        public string Date
        {
            get
            {
                // The date is computed when the row is extracted, not when the network was
                // calculated. It uses the current culture's full date and time pattern ("F").
                return DateTime.Now.ToString("F");
            }
        }
    }

    [CommonHeatingCategory(Text = HtAddinLocalizationDictionary.ПараметрыТеплоносителя)]
    internal class HeatAgentRecord : ICommonHeatingRecord
    {
        [CommonHeatingAttribute(Text = HtAddinLocalizationDictionary.Тп_С_)]
        public double Tp { set; get; }

        [CommonHeatingAttribute(Text = HtAddinLocalizationDictionary.То_С_)]
        public double To { set; get; }

        [CommonHeatingAttribute(Text = HtAddinLocalizationDictionary.ТипТеплоносителя)]
        public string AgentType
        {
            // The heat agent type is always reported as water, whatever the network.
            get { return HtAddinLocalizationDictionary.Вода.GetLocalizedString(); }
        }
    }

    [CommonHeatingCategory(Text = HtAddinLocalizationDictionary.ПараметрыИсточникаТепла)]
    internal class HeatSourceRecord : ICommonHeatingRecord
    {
        [CommonHeatingAttribute(Text = PipingDBLocalizationDictionary.НапорКаждогоЗакольцованногоУзла)]
        public double HydralicResistance { set; get; }

        [CommonHeatingAttribute(Text = PipingDBLocalizationDictionary.ОбъемСистемы)]
        public double Volume { set; get; }
    }

    internal sealed class PipeTypeRecordTypePipeTextGenerator : ITextGenerator
    {
        #region ITextGenerator members

        /// <summary>
        /// Expects a PipeTypeRecord; the cast throws for any other object. It fills the localized
        /// type template with that record's label, so each pipe type row gets its own caption.
        /// </summary>
        public string GetText(object o)
        {
            return string.Format(HtAddinLocalizationDictionary.Тип_0_.GetLocalizedString(),
                                 ((PipeTypeRecord)o).TypePipeLabel);
        }

        #endregion
    }

    [CommonHeatingCategory(Text = HtAddinLocalizationDictionary.ИнформацияОТипахТруб)]
    internal class PipeTypeRecord : ICommonHeatingRecord
    {
        /// <summary>
        /// The row caption comes from the generator, and the row value is the TypePipe string.
        /// </summary>
        [DynamicCommonHeating(typeof(PipeTypeRecordTypePipeTextGenerator))]
        public string TypePipe { set; get; }

        /// <summary>
        /// This property has no report attribute, so the extractor skips it. It is read only by the
        /// text generator that builds the caption for TypePipe.
        /// </summary>
        public string TypePipeLabel { set; get; }
    }
}
