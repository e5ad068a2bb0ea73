using Prisarix.Acad;
using Prisarix.Common.Nets;

namespace Prisarix.Piping.Common.Fitting
{
    /// <summary>
    /// Трубное изделие подключаемое к любым трубопроводам
    /// </summary>
    public interface ITbFittingBase : IAcadNode, IAcadMasterSlaveObject, INetObject
    {
        /// <summary>
        /// Recomputes the water system assignment of the fitting.
        /// </summary>
        void RecalcWaterSystem();

        /// <summary>
        /// Recomputes the fitting's height.
        /// </summary>
        void RecalcHeight();
    }
}
