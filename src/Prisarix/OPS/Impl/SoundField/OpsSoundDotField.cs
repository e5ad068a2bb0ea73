using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Impl;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.SoundMap;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using System.Text;

namespace Prisarix.OPS.Impl.SoundField
{
    /// <summary>
    /// Цифровая точка-поле звука
    /// </summary>
    [UgoType(5069, Text = ObjectLibOpsLocalizationDictionary.StringOpsVolumeField, Version = 5, IsVisibleInUgoEditor = false)]
    public sealed class OpsSoundDotField : AcadDotField, ISoundMapDotField
    {
        /// <summary>Версия для сериализации</summary>
        public new const int Version = 5;
        
        /// <summary>
        /// Частота звука
        /// </summary>
        [UgoProperty(DefValue = Enums.SoundFrequency.A1000)]
        public Enums.SoundFrequency Frequency { get; set; } = Enums.SoundFrequency.A1000;

        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="net"></param>
        public OpsSoundDotField([NotNull] IAcadNet net) : base(net)
        {

        }

        /// <summary>
        /// получить основной текст tooltip
        /// </summary>
        protected override string GetTooltipString()
        {
            // The tooltip title is the same localized string as the type's UGO text, so every
            // frequency layer shows one common title.
            return LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.StringOpsVolumeField);
        }

        /// <summary>
        /// Получить расширенное описание
        /// </summary>
        /// <param name="selectionMarkIndex"></param>
        protected override string GetAdditionalTooltipString(int selectionMarkIndex = 0)
        {
            // The leading newline puts the per-dot details on their own line below the main
            // tooltip text.
            var res = new StringBuilder("\n");
            res.Append(GetDotTooltip(selectionMarkIndex));
            return res.ToString();
        }

        /// <summary>
        /// Минимальная амплитуда звука в помещении
        /// </summary>
        [UgoProperty]
        public double MinSound { get; set; }

        /// <summary>
        /// Максимальная амплитуда звука в помещении
        /// </summary>
        [UgoProperty]
        public double MaxSound { get; set; }

        /// <summary>
        /// Stores the room's sound range as given; nothing here checks that minValue is not above
        /// maxValue.
        /// </summary>
        public override void SetMinMaxValues(double minValue, double maxValue)
        {
            // Min and max are both assigned with no validation, so a reversed pair is kept as it
            // is.
            MinSound = minValue;
            MaxSound = maxValue;
        }
    }
}
