namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс описывает выполнение взрыва видов в чертеже autocad.
    /// </summary>
    public interface IPlanExploderToCadDwg 
    {
        /// <summary>
        ///  Создает взорванные виды всех объектов
        /// </summary>
        void PlanExplode(IPlanExplodeSetuper setuper);
    }
}
