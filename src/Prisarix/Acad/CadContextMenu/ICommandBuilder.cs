using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.Acad.CadContextMenu
{
  /// <summary>
  /// Интерфейс создает контекстные команды 
  /// </summary>
  public interface ICommandBuilder : INameable
  {
    /// <summary>
    /// Проверка того, что переданные объекты поддерживается контекстным меню, создаваемым данным экземпляром
    /// </summary>
    bool Support(ReadOnlyCollection<IAcadObject> objects);

    /// <summary>
    /// Возвращает коллецию команд, который соответствуют указанным объекам и данному экземпляру.
    /// </summary>
    IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects);
  }
}
