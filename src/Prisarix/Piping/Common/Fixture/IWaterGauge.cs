using System;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Data;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Описывает водомерный узел
    /// </summary>
    public interface IWaterGauge : INetObject, IDbIdProvider, IBuildingInfoMark
    {
        /// <summary>
        /// Design variant of the meter assembly.
        /// </summary>
        WaterMeterDesign WaterMeterDesign { get; set; }

        /// <summary>
        /// Потеря напора
        /// </summary>
        double MaxHeadLoss { get; set; }

        /// <summary>
        /// Потеря напора (в случае пожара)
        /// </summary>
        double MaxHeadLossFire { get; set; }

        /// <summary>
        /// Частично кольцованный счетчик
        /// </summary>
        bool LoopLine { get; set; }

        /// <summary>
        /// Автоподбор
        /// </summary>
        bool AutoSelect { get; set; }

        /// <summary>
        /// Type of the database record the meter refers to. It is needed alongside its id, since
        /// the id alone does not name the table.
        /// </summary>
        Type UserDbIdType { get; }
    }
}
