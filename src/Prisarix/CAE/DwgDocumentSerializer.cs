using System;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE
{
	/// <summary>
	/// Сериализатор документов AutoCAD
	/// </summary>
	public class DwgDocumentSerializer : IObjectSerializer
	{
		/// <summary>
		/// The concrete DwgDocument type created by Deserialize.
		/// </summary>
		private readonly Type _type;

		/// <summary>
		/// Конструктор
		/// </summary>
		public DwgDocumentSerializer()
			: this(typeof(DwgDocument)) {}

		/// <summary>
		/// Конструктор
		/// </summary>
		public DwgDocumentSerializer(Type type)
		{
			_type = type;
		}

		/// <summary>
		/// Сохранение документа AutoCAD (реализация интерфейса <see cref="IObjectSerializer"/>)
		/// </summary>
		/// <param name="path">Путь для сохранения</param>
		/// <param name="item">Документ автокад</param>
		public void Serialize(string path, object item)
		{
			var dwgDocument = item as DwgDocument;
			// Goes through SaveAs, so serializing to a new path removes the paper record kept
			// under the old one.
			dwgDocument.SaveAs(path);
		}

		/// <summary>
		/// Открытие документа  (реализация интерфейса <see cref="IObjectSerializer"/>)
		/// </summary>
		/// <param name="path">Путь к открываемому документу</param>
		/// <returns>Открытый документ</returns>
		public object Deserialize(string path)
		{
			var dwgDoc = Activator.CreateInstance(_type) as DwgDocument;
			// Open stores only the path; scales and name stay at 1, 100 and empty until
			// LoadPaperData runs.
			dwgDoc.Open(path);
			return dwgDoc;
		}
	}
}
