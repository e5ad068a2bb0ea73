using Prisarix.Acad;
namespace Prisarix.SCS
{
    /// <summary>
    /// Автоматический цоколёвщик 
    /// </summary>
    public interface IAutoCrossConnector
    {
        /// <summary>
        /// Подчиняем все коммутации Кроссу
        /// </summary>
        void AutoConnectCrossCmd(ScsBaseCross cross);
        /// <summary>
        /// Подчиняем все вилки MA Кроссу
        /// </summary>
        void AutoConnectCrossWpCmd(ScsBaseCross cross);
    }
}
