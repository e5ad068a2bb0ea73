using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.Kit.Reflection;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Класс инкапсулирует логику, ассоциированную с объектом 
    /// вертикального трубопровода-ответвления вертикального стояка.
    /// </summary>
    public interface ITbVerticalPipeLinkup : ITbVerticalPipeObject
    {
        /// <summary>
        /// Обеспечивает доступ к типу трубного изделия, которым задано вертикальное
        /// ответвление.
        /// </summary>
        Fitting.TbFittingType FittingType { get; }

        /// <summary>
        /// Обеспечивает доступ к признаку, указывающему, что необходимо автоматическое
        /// подобрать опцию для ответвления.
        /// </summary>
        bool AutoSelectFittingType { get; }
    }
}
