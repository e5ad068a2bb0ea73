using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Объект отображения объекта модели прибора.
    /// </summary>
    [NoteTable(Text = PipingCommonLocalizationDictionary.ContextMenu_BuildingModel_HeatingDevice)]
    [UgoType(6525 /* Идентификатор объекта ВПО */,
        Version = 8,
        Text = PipingCommonLocalizationDictionary.Building_Designations_HeatingDevice_UGO_Full_Name,
        IsVisibleInUgoEditor = true)]
    public sealed class HeatingDeviceModelDwgView : TbElementModelDwgView
    {
        /// <summary>
        /// Номер версии
        /// </summary>
        public const int Version = 8;

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="net">Объект ВПО.</param>
        public HeatingDeviceModelDwgView(IAcadNet net)
            : base(net)
        {
        }

        /// <inheritdoc />
        protected override string GetTooltipString()
        {
            // The tooltip is the base text followed directly by the extensions text, with no
            // separator added.
            return base.ToolTipString + base.GetExtensionsTooltipString();
        }
    }
}
