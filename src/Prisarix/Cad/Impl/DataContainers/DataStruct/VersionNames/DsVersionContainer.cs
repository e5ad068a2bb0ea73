using System.Collections.Generic;
using Cad.Impl.DataContainers;

// ReSharper disable once CheckNamespace
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
	/// <summary>
	///     Контейнер версий полей динамических данных
	/// </summary>
	public sealed class DsVersionContainer
	{
		/// <summary>
		///     Имя варианта динамических данных
		/// </summary>
		public string DataName { get; }

		/// <summary>
		///     Контейнер версий
		///     Идентификатор версии уникален в пределах одного типа текстов
		/// </summary>
		private readonly Dictionary<int,DsFields>  _dataVersionContainer = new Dictionary<int, DsFields>();

		/// <summary>
		///     Перечень полей динамических данных
		/// </summary>
		public IEnumerable<DsFields> DsFieldsData => _dataVersionContainer.Values;

		/// <summary>
		///     Конструктор
		/// </summary>
		/// <param name="dataName">Имя варианта динамических данных</param>
		public DsVersionContainer(string dataName)
		{
			DataName = dataName;
		}

		/// <summary>
		///     Наименование полей по идентификатору версии
		/// </summary>
		/// <param name="versionId">Идентификатор версии</param>
		/// <returns>Наименование полей</returns>
		public DsFields? GetDsNames(int versionId)
			=> !_dataVersionContainer.ContainsKey(versionId) ? null : _dataVersionContainer[versionId];

		/// <summary>
		///     Добавление данных о версиях
		/// </summary>
		/// <param name="srcVersionContainer">Исходный контейнер версий</param>
		public void AppendVersionInfo(DsVersionContainer srcVersionContainer)
		{
			// Each version goes through the single-item overload, so versions already present keep
			// their existing entry and the source's copy is dropped.
			foreach (var kv in srcVersionContainer._dataVersionContainer.Values)
				AppendVersionInfo(kv);
		}

		/// <summary>
		///     Добавление версии в контейнер
		/// </summary>
		/// <param name="dsFields">Наименования полей динамичесмки данных</param>
		public void AppendVersionInfo(DsFields dsFields)
		{
			// First one wins: a duplicate VersionId is silently ignored rather than overwriting or
			// throwing as Dictionary.Add would.
			if (GetDsNames(dsFields.VersionId) != null)
				return;
			_dataVersionContainer.Add(dsFields.VersionId, dsFields);
		}
	}
}
