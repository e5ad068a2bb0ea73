using System.Collections.Generic;
using Prisarix.Platform.WindowCommandsCallback;

namespace Prisarix.Data.Forms.WPF;

/// <summary>
/// Команда окна базы данных, выполняемая над выбранными в нём объектами данных.
/// </summary>
public interface IDataBaseWindowTriggerCommand : IWindowTriggerCommandT<List<IDataObject>>
{
}
