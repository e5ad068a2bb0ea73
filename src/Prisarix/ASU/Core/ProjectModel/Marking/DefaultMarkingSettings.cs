using System;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.Core.ProjectModel.Marking
{
	/// <summary>
	/// Настройки маркировки «по умолчанию»
	/// </summary>
	public sealed class DefaultMarkingSettings
		: IMarkingSettings
	{
		// Конструкторы //

		/// <summary>
		/// Недоступен
		/// </summary>
		private DefaultMarkingSettings()
		{ }

		// Свойства //

		/// <summary>
		/// Маски полей
		/// </summary>
		public MarkingMasks Masks => MarkingMasks.Default;

		/// <summary>
		/// Буквенные коды элементов проекта «по умолчанию»
		/// </summary>
		public AsuLetterCodes LetterCodes => new();

		// Экземпляр //

		/// <summary>
		/// Экземпляр класса
		/// </summary>
		public static DefaultMarkingSettings Instance { get; } = new DefaultMarkingSettings();

		// События //

		/// <summary>
		/// Инициируется при изменении настроек
		/// </summary>
		public event EventHandler Changed { add { } remove { } } // Настройки неизменны, подписка не нужна
	}
}
