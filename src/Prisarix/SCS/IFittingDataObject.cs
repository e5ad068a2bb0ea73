using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.SCS
{
	/// <summary>
	/// A drawn fitting that also produces specification rows, multiplied by a requested count.
	/// </summary>
	public interface IFittingDataObject : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, IDbSpecificationObject, IDbIdProvider
	{
		/// <summary>
		/// Необходимое количество элементов. Необходимо для установки количества 
		/// каналов и лотков согласно сечению кабеля и количеству установленных кабелей
		/// </summary>
		int FittingCount { get; }

		/// <summary>
		/// Получение спецификации с учетом режима спецификации и количества
		/// </summary>
		List<IDbSpecificationObject> GetDbObjects(IMarkersFiltersInfo specFiltersInfo, int objCount);

		/// <summary>
		/// Same as the filtered overload but without specification-mode filtering, so fire-proof
		/// filtering is not applied here.
		/// </summary>
		List<IDbSpecificationObject> GetDbObjects(int objCount);

		/// <summary>
		/// Проверяет содержит ли объект огнезащитные элементы
		/// Функция необходимо для исключения не огнезащитных элементов из спецификации
		/// когда выбран режим спецификации для огнезащитных элементов
		/// </summary>
		bool ContainsFireProofElements();
	}
}
