using System;
using System.Collections.Generic;
using System.Linq;
using Cad.Impl.DataContainers;
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;
using Prisarix.Extensions;
using Prisarix.Utils;

// ReSharper disable once CheckNamespace
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.FarLinks
{
	/// <summary>
	///     Сервис, ответственный за удаленные ссылки заказов
	/// </summary>
	[Component]
	public sealed class DsFarLinkService : IDsFarLinkService
	{
		/// <summary>
		///     Фабрика, создающая удаленные ссылки
		/// </summary>
		[NotNull,ItemNotNull]
		private readonly IFarLinkFactory _farLinkFactory;
		
		/// <summary>
		/// Валидатор живости объектов базового слоя
		/// </summary>
		[NotNull]private readonly IObjectLiveValidator _objectLiveValidator;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="farLinkFactory">Фабрика удаленных ссылок</param>
		/// <param name="objectLiveValidator">Валидатор живости объектов базового слоя</param>
		public DsFarLinkService([NotNull]IFarLinkFactory farLinkFactory, [NotNull]IObjectLiveValidator objectLiveValidator)
		{
			ThrowIf.Argument.IsNull(farLinkFactory, nameof(farLinkFactory));
			ThrowIf.Argument.IsNull(objectLiveValidator, nameof(objectLiveValidator));
			_farLinkFactory = farLinkFactory;
			_objectLiveValidator = objectLiveValidator;
		}

		/// <inheritdoc />
		public GlobalId GetFarLink(GlobalId refId, [NotNull]IDsData data)
		{
			if (refId.IsNull)
				return default;
			// An existing link for the same referenced object is reused, so each refId gets at
			// most one far link per data object.
			var existFarLink = GetFarLinkByRefId(refId, data.FarRefList);
			if (existFarLink != null)
				return existFarLink.Value.FarId.AcId;
			var farId = _farLinkFactory.createFarLink(refId);
			// A null id from the factory is treated as a hard failure instead of being stored in
			// the list.
			if(farId.IsNull)
				throw new Exception("Far Link has not been created");
			var newFarRef = new DsFarReference
			{
				RefId = refId,
				FarId = new ReferenceId(farId, default)
			};
			data.FarRefList.Add(newFarRef);   //append references Id
			return farId;
		}

		/// <inheritdoc />
		public GlobalId GetRefObjectId(GlobalId farId, [NotNull]IDsData data)
		{
			if (farId.IsNull)
				return default;
			// A paperId of -1 marks a local reference with no far link, so only the object's own
			// liveness is checked.
			if (farId.paperId == -1)
			{
				return _objectLiveValidator.IsObjectAlive(farId) ? farId : default;
			}
			var refId = farId;
			// If farId is a known far link, the stored referenced object is returned, but only
			// when both the link object and that referenced object are still alive.
			var existRef = GetFarLinkByFarId(new ReferenceId(farId, default), data.FarRefList);
			if (existRef != null)
			{
				refId = existRef.Value.RefId;
				if (!_objectLiveValidator.IsAliveDo(farId))
					return default;
				if (!_objectLiveValidator.IsObjectAlive(refId))
					return default;
			}
			else
			{
				// An id not in the link list is treated as a direct reference and returned as is
				// if alive.
				if (!_objectLiveValidator.IsObjectAlive(refId))
					return default;
			}
			return refId;
		}

	
		/// <summary>
		///     Получение удаленной ссылки по идентфикатору ссылающегося объекта
		/// </summary>
		/// <param name="refId"> Идентфикатор ссылающегося объекта</param>
		/// <param name="farRefList">Перечень удаленных ссылок</param>
		/// <returns>Удаленная ссылка</returns>
		private DsFarReference? GetFarLinkByRefId(GlobalId refId, [NotNull,ItemNotNull]List<DsFarReference> farRefList)
		{
			var index = farRefList.FindIndex(farRef => farRef.RefId == refId);
			return index == -1 ? (DsFarReference?) null : farRefList[index];
		}

		/// <summary>
		/// Проверка наличия удаленной ссылки по идентификатору удаленного объекта
		/// </summary>
		/// <param name="farId">Идентификатор удаленного объекта</param>
		/// <param name="farRefList">Перечень удаленных ссылок</param>
		/// <returns>Удаленная ссылка</returns>
		private DsFarReference? GetFarLinkByFarId(ReferenceId farId, [NotNull,ItemNotNull]List<DsFarReference> farRefList)
		{
			var index = farRefList.FindIndex(farRef => farRef.FarId == farId);
			return index == -1 ? (DsFarReference?) null : farRefList[index];
		}

		/// <summary>
		///     Удаление всех удаленных ссылок
		/// </summary>
		private void DeleteAllFarReferences([NotNull]IDsData data)
		{
			// Every link object is deleted before the list is cleared; clearing first would lose
			// the ids needed for deletion.
			data.FarRefList.ForEach(farRef =>
			{
				DeleteFarReference(farRef.FarId.AcId, data);
			});
			data.FarRefList.Clear();
		}

		/// <summary>
		///     Удаление ссылки
		/// </summary>
		/// <param name="farId">Идентификатор объекта являющегося удаленной ссылкой </param>
		private void DeleteFarReference(GlobalId farId, [NotNull]IDsData data)
		{
			// Modify is called even for null or dead ids, so the data is marked changed for each
			// entry processed.
			data.Modify();
			if (farId.IsNull)
				return;
			if (!_objectLiveValidator.IsAliveDo(farId))
				return;
			_farLinkFactory.deleteFarLink(farId);
		}

		/// <summary>
		///     Обновление перечня удаленных ссылок
		/// </summary>
		public void UpdateExistingFarLinks([NotNull]IDsData data)
		{
			// With no stored links there is nothing to reconcile, even if data holds references.
			if (data.FarRefList.Count == 0)
				return;
			// If data no longer holds any referenced ids, every stored link is obsolete.
			var farIds = data.GetReferenceIds(false);
			if (farIds.Count == 0)
			{
				DeleteAllFarReferences(data);
				return;
			}
			// Links still used by some current reference are kept; for example, stored links A, B,
			// C with references to A and C keep A and C and delete B.
			var liveFarRef = farIds.Select(refId => GetFarLinkByFarId(refId, data.FarRefList))
				.Where(farRef => farRef != null)
				.Select(farRef => farRef.Value).ToList();
			data.FarRefList.Where(farRef => GetFarLinkByFarId(farRef.FarId, liveFarRef) == null)
				.ForEach(delFarRef =>
				{
					DeleteFarReference(delFarRef.FarId.AcId, data);
				});
			// The list is rebuilt from the kept links, so its order follows the order of the
			// current references.
			data.FarRefList.Clear();
			data.FarRefList.AddRange(liveFarRef);
		}

		/// <summary>
		///     Конвертация идентификаторов ссылающихся объектов
		/// </summary>
		public void ConvertReferenceIds([NotNull] IDsData data)
		{
			// Values that are far links are left alone; the rest are re-resolved by handle in the
			// current drawing and marked local with paperId -1, which GetRefObjectId treats as a
			// direct reference.
			foreach (var refValue in data.Values.OfType<DsReferenceIdValue>()
				.Where(refValue => GetFarLinkByFarId(refValue.Value, data.FarRefList) == null))
			{
				var refId = refValue.Value;
				refId.ObjId = data.CadObj.GetIdByHandle(refId.AcId.handle);
				refId.AcId.paperId = -1;
				// The value is a copied struct, so it must be written back for the change to take
				// effect.
				refValue.Value = refId;
			}
			foreach (var refValueArray in data.Values.OfType<DsReferenceIdArrayValue>())
			{
				for(var i = 0; i < refValueArray.Value.Count; i++)
				{
					var refId = refValueArray.Value[i];
					if(GetFarLinkByFarId(refId, data.FarRefList) != null)
						continue;
					refId.ObjId = data.CadObj.GetIdByHandle(refId.AcId.handle);
					refId.AcId.paperId = -1;
					refValueArray.Value[i] = refId;
				}
			}
		}
	}
}
