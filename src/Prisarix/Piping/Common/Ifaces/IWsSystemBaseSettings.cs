using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;

namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// Settings of one pipe system: its name, id, order, layer, colour and network kind.
    /// </summary>
    public interface IWsSystemBaseSettings
    {
        /// <summary>
        /// Раздел спецификации для трубопроводов этого типа
        /// </summary>
        [SpecField(Text = PipingCommonLocalizationDictionary.РазделВСпецификации)]
        string SpecPartName { get; }

        /// <summary>
        /// Raised when the displayed text of the settings changes.
        /// </summary>
        event EventHandler TextChanged;

        /// <summary>
        /// Name is the display name, and Image is the icon key as an enum value.
        /// </summary>
        string Name { get; set; }
        Enum Image { get; }

        /// <summary>
        /// Идентификатор данного набора параметров трубопровода
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Позиция системы в списке
        /// </summary>
        int Order { get; set; }
        /// <summary>
        /// True for feed systems. GetFeadSystems and GetReturnSystems split on it.
        /// </summary>
        bool FeadSystem { get; set; }
        /// <summary>
        /// Layer colour, used when UseColorByDiameter is false.
        /// </summary>
        CwColor LayerColor { get; set; }
        /// <summary>
        /// Short designation of the system, used next to the full Name.
        /// </summary>
        string ShortSystemName { get; set; }

        /// <summary>
        /// Имя фактического (не клонированого) слоя трубопровода
        /// </summary>
        string Layer { get; set; }

        /// <summary>
        /// Тип системы
        /// </summary>
        TbNetType WaterSystemType { get; set; }

        /// <summary>
        /// Использовать цвет в соответствии с диаметром
        /// </summary>
        bool UseColorByDiameter { get; set; }

        /// <summary>
        /// Line weight for drawing this system.
        /// </summary>
        LineWeigh LineWeigh { get; set; }

        /// <summary>
        /// Возвращает слой в базе автокада
        /// </summary>
        AcadSystemLayer GetLayer();
    }
}
