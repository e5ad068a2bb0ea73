using System;

namespace Prisarix.Platform.WeakEventManager;

/// <summary>
/// Интерфейс слабого приемника событий
/// </summary>
public interface ICwWeakEventListener
{
	/// <summary>
	/// Приетмник слабого события
	/// </summary>
	/// <param name="managerType">Тип менеджера</param>
	/// <param name="sender">Объект отправки</param>
	/// <param name="e">Параметры события</param>
	/// <returns>
	/// <para> true -- обработка в приемнике успешно закончена</para>
	/// <para> false -- обработка в формочках/классах по умолчанию</para>
	/// </returns>
	bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e);
}
