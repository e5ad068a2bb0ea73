using Prisarix.Studio.Attributes;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Тип любого файла, который не подходит ни под один зарегистрированный тип документа. Такой
    /// документ только ссылается на файл: у него нет объекта, и файл не читается.
    /// </summary>
    internal sealed class AnyFileDocumentType : DocType
    {
        public AnyFileDocumentType()
            : base(new DocumentAttribute { Name = nameof(AnyFileDocumentType), FileExt = new[] { "*" }, IsCanBeCreatedByUI = false }, null)
        {
            User = false;
        }
    }
}
