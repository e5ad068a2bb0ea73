using System;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE
{
	/// <summary>
	/// Создатель документов AutoCAD
	/// </summary>
	public class DwgDocumentCreator : IObjectCreator
	{
		/// <summary>
		/// The concrete type to instantiate; it must be DwgDocument or a subclass with a public
		/// parameterless constructor.
		/// </summary>
		private readonly Type _type;

		/// <summary>
		/// Конструктор
		/// </summary>
		public DwgDocumentCreator()
			: this (typeof(DwgDocument)) {}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="type"></param>
		public DwgDocumentCreator(Type type)
		{
			_type = type;
		}

		/// <summary>
		/// Создание документа AutoCAD (реализация интерфейса <see cref="IObjectCreator"/>)
		/// </summary>
		/// <returns>Созданный документ</returns>
		public object Create()
		{
			DwgDocument dwgDoc = Activator.CreateInstance(_type) as DwgDocument;
			// Returns null when CreateNew declines, as a Plan does when its scale dialog is
			// cancelled.
			return dwgDoc.CreateNew() ? dwgDoc : null;
		}
	}
}
