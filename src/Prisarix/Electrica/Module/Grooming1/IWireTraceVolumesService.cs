using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.SCS;

namespace Prisarix.Electrica.Module.Grooming1
{
    /// <summary>
    /// Переносит объёмы раскладки кабелей на участок пути.
    /// </summary>
    public interface IWireTraceVolumesService
    {
        /// <summary>
        /// Добавляет на участок пути по объёму канала на каждый объём каждого пространства элемента
        /// раскладки. Объёмы, уже имеющиеся на участке, остаются.
        /// </summary>
        void AddCanalVolumesTraceSegment(GroomingItem structItem, IScsWireTraceSegment scsWireTraceSegment);
    }
}
