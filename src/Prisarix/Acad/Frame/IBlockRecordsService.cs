namespace Prisarix.Acad.Frame
{
  /// <summary>
  /// Сервис записей блоков.
  /// Позволяет получать информацию о блоке по его имени и сравнивать имена.
  /// </summary>
  public interface IBlockRecordsService
  {
    /// <summary>Получение информации о блоке</summary>
    BlockRecordInfo GetRecordInfo(string name);

    /// <summary>
    /// Сравнивает имена. Числовые значения имен будут правильно сравниваться. 
    /// cat100 &gt; cat20,
    /// cat001 == cat1. Возвращают +число, если первое больше второго, 0 если равны, -число в противном
    /// </summary>
    int Compare(string cat1, string cat2);
  }
}
