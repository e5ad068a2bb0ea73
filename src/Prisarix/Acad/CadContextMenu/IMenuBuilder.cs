using System.Collections.Generic;

namespace Prisarix.Acad.CadContextMenu
{
  /// <summary>
  /// Интерфейс генерирует контекстное меню для объектов
  /// </summary>
  public interface IMenuBuilder
  {
    /// <summary>
    /// Возвращает набор комманд, поддерживаемых для указанных объектов
    /// </summary>
    /// <param name="objectsIds">Идентификаторы объектов</param>
    /// <returns>Набор команд контекстного меню</returns>
    IReadOnlyList<MenuCommand> GetSupportedContextMenuCommands(IReadOnlyCollection<GlobalId> objectsIds);
  }
}
