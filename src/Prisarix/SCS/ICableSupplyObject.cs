using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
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
	/// An object that supplies cables: it keeps separate lists for cables leaving its outputs and
	/// cables entering its inputs.
	/// </summary>
	public interface ICableSupplyObject : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, ISaveObject, INetObject
	{
		/// <summary>однотипность кабелей для разнорасположенных выводов</summary>
		bool IsSingleOut { get; }

		/// <summary>однотипность кабелей для разнорасположенных входов</summary>
		bool IsSingleSlave { get; }

		/// <summary>кабели от выводов</summary>
		List<ScsCableOut> CabelOuts { get; }

		/// <summary>кабели в выводы</summary>
		List<ScsCableSlave> CabelSlaves { get; }

		/// <summary>
		/// Проверяет является ли этот объект главным на всей своей трассе
		/// кроме разветвлений трассы
		/// В противном случае в трассе есть ведомые объекты
		/// Используется при анализе маршрута кабеля.
		/// В случае перемещения объектов ИБП
		/// нужно перестроить маршруты,
		/// но те на которых нет ведомых объектов трогать не нужно:
		/// они вообще не требуют перестроения
		/// В этом случае они должны переносится как есть
		/// </summary>
		bool IsTrainMaster { get; }

		/// <summary>получение кабельного вывода или в с заданным идентификатором </summary>
		IAcadObject GetCabelInDevice(GlobalId cabelId);
	}
}
