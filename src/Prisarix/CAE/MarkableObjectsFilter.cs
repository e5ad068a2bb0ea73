/*
 * Document filter that keeps non-markable objects and asks the supplied filter info about each
 * markable object.
 */
using Prisarix.CAE.Model.Markers;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE
{
	/// <summary>
	/// Включается или нет объект в состав документа
	/// </summary>
	public sealed class MarkableObjectsFilter : IDocumentObjectsFilter
	{
		private readonly IMarkersFiltersInfo _filtersInfo;

		public MarkableObjectsFilter(IMarkersFiltersInfo filtersInfo)
		{
			_filtersInfo = filtersInfo;
		}

		public bool UseObjectInDocument(object obj)
		{
			var markableObject = obj as IMarkableObject;
			// The type check comes first, so non-markable objects never reach _filtersInfo.
			return markableObject == null || _filtersInfo.ShowObject(markableObject);
		}
	}
}
