namespace Prisarix.Acad.CadContextMenu
{
    /// <summary>Генератор динамических индексов</summary>
    public interface IIndexFactory
    {
        /// <summary>Возвращает следующий индекс</summary>
        int Next();
    }
}
