using Prisarix.Acad.FloatingPropertyPage;

namespace Prisarix.SCS
{
	/// <summary>
	/// Класс, реализующий коллекцию параметров кабельного лотка, установленных пользователем.
	/// </summary>
	public sealed class LastUsedCanalOptions : LastUsedOptions<LastUsedCanalOptionsItem>
	{
		#region Static And Const

		private static LastUsedCanalOptions _instance;

		/// <summary>
		/// Возвращает экземпляр объекта класса <see cref="LastUsedCanalOptions" />
		/// </summary>
		public static LastUsedCanalOptions Instance
		{
			// Created lazily on first access without locking, so first access must come from a
			// single thread.
			get { return _instance ?? (_instance = new LastUsedCanalOptions()); }
		}

		#endregion
	}
}
