namespace Prisarix.SCS
{
    using Prisarix.Acad;

    /// <summary>
    /// Сервис заполнения шкафов (панели маркировки и коммутация крестов по шкафам)
    /// </summary>
    public interface IScsShellFillerService
    {
        /// <summary>
        /// Заполнение шкафов
        /// </summary>
        /// <param name="net"></param>
        void FillNetShells(IAcadNet net);

        /// <summary>
        /// Автоматическое подключение коммутационных шкафов к коммутационным панелям
        /// </summary>
        void AutoConnectShell();

        /// <summary>
        /// Автоматическое подключение кроссовых к панелям
        /// </summary>
        /// <param name="doRedistribute">Входит ли в команду Автораспределение жил в кроссе телефонном контрактном</param>
        /// <param name="cross">Кросс</param>
        void AutoConnectCrossWp(ScsBaseCross cross, bool doRedistribute = false);
    }
}
