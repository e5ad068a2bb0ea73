namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс для расширения меток. Требуется в связи с необходимостью определенного поведения в зависимости от используемого варианта маркировки.
    /// </summary>
    public interface ILabeledObjectEx : ILabeledObject
    {
        //Идентификатор варианта маркировки. Нужен для навигации в dependency_matrix.
        string MarkVariantId { get; }
    }
}
