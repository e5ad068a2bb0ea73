using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Common.Nets;

namespace Prisarix.Piping.Common.Equipment
{
    /// <summary>
    /// Описывает прибор/арматуру подключаемый к трубопроводу
    /// </summary>
    public interface ITbFixture : INode, IBuildingInfoMark, ILabeledObject
    {
        /// <summary>
        /// Узнать можно ли редактировать
        /// </summary>
        bool IsResistenceFactorReadonly { get; }

        /// <summary>
        /// Запорная арматура closed или opened
        /// </summary>
        bool IsClosed { get; }
    }
}
