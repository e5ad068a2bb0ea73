namespace Prisarix.CAE.Report.Ugo
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using Prisarix.Acad;
	using Prisarix.Acad.Interop.NativeComponent;
	using Prisarix.Acad.Net;
	using Prisarix.CAE.MarkService;
	using Prisarix.CAE.Model.BoM;
	using Prisarix.CAE.Report.UgoList;
	using Prisarix.Data;
	using Prisarix.Platform.Localization;
	using Prisarix.Studio.Tree;


	/// <summary>
	/// Поставщик данных для отчета.
	/// </summary>
	public sealed class UgoListDataProvider
	{
		/// <summary>
		/// Данные группированые по бумаге.
		/// </summary>
		private sealed class PaperData
		{
			public IDictionary<int, TypeObjects> Dic
			{
				get;
			} = new Dictionary<int, TypeObjects>();
		}


		/// <summary>
		/// Список поставщиков данных.
		/// </summary>
		public static IList<IUgoListCustomDataProvider> CustomProviderList { get; } = new List<IUgoListCustomDataProvider>();


		private readonly ICaeMarkableService _caeMarkableService;
		private readonly IWoBankCollection _bankCollectionService;
		private readonly IAcadNetFactory _netFactory;
		private readonly IRecordComparer _ugoRecordComparer;


		public UgoListDataProvider(
			ICaeMarkableService caeMarkableService,
			IWoBankCollection bankCollectionService,
			IAcadNetFactory netFactory,
			IRecordComparer ugoRecordComparer)
		{
			Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
			Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(ugoRecordComparer, nameof(ugoRecordComparer));
			_caeMarkableService = caeMarkableService;
			_bankCollectionService = bankCollectionService;
			_netFactory = netFactory;
			_ugoRecordComparer = ugoRecordComparer;
		}


		/// <summary>
		/// Builds one report row per grouped record, in the order of selected device types. A type
		/// that a custom provider claims yields that provider's rows instead of per-record rows.
		/// </summary>
		internal List<UgoDataRow> PrepareData(Prisarix.CAE.UgoList documentObject)
		{
			// Null means all sheets. PaperId values of -1 and 0 in the config both count as "no
			// sheet chosen", so no filter is applied.
			int? paperId = null;
			// The bank is loaded before GetPaperData reads id collections from it.
			_bankCollectionService.LoadBank();
			IAcadNet net = _netFactory.NewNet();

			if (documentObject.ConfigItem is UgoListConfigItem cfgItem
				&& cfgItem.PaperId != -1
				&& cfgItem.PaperId != 0)
			{
				paperId = cfgItem.PaperId;
			}

			var allSelectedTypes = GetSelectedItems(documentObject);
			var paperData = GetPaperData(net, allSelectedTypes, paperId);
			var rows = new List<UgoDataRow>();

			foreach (var pair in paperData.Dic)
			{
				// Types with a custom provider carry their objects in CustomObjectList, not
				// Objects, so they must be read through GetData.
				if (pair.Value.HasCustomDataProvider())
				{
					rows.AddRange(pair.Value.GetData());
				}
				else
				{
					foreach (var objIter in pair.Value.Objects)
					{
						var ugoData = GetRowData(objIter);

						// GetRowData never returns null in the shown code; the check keeps the
						// loop safe if that changes.
						if (ugoData != null)
						{
							rows.Add(ugoData);
						}
					}
				}
			}

			return rows;
		}


		/// <summary>
		/// Получить список выбраных id типов устройств.
		/// </summary>
		/// <param name="documentObject">Отчет.</param>
		/// <returns></returns>
		private List<int> GetSelectedItems(Prisarix.CAE.UgoList documentObject)
		{
			var allSelectedTypes = new List<int>();

			// Only items with IsChecked set to true are taken; unchecked and null (indeterminate)
			// items are both skipped.
			foreach (UgoListItem ugoListItem in documentObject.ConfigRoot.GetChildren<UgoListItem>())
			{
				if (ugoListItem.IsChecked.GetValueOrDefault(false))
				{
					allSelectedTypes.Add(ugoListItem.DeviceId);
				}
			}

			return allSelectedTypes;
		}


		/// <summary>
		/// Получить данные сгруппированные по бумаге.
		/// </summary>
		/// <param name="net">Сетевой менеджер.</param>
		/// <param name="types">Выбраные для формирования отчета типы УГО.</param>
		/// <param name="paperId">Бумага для прогона.</param>
		/// <returns></returns>
		private PaperData GetPaperData(IAcadNet net, IEnumerable<int> types, int? paperId)
		{
			var paperData = new PaperData();

			foreach (int reportType in types)
			{
				_bankCollectionService.GetBankColl(out GlobalId[] ids, reportType);

				// Types with no objects in the bank get no entry in the dictionary at all.
				if (ids.Length == 0)
				{
					continue;
				}

				ProcessTypeId(reportType, ids, paperData, paperId, net);
			}

			return paperData;
		}


		/// <summary>
		/// Обработать id тип устройства.
		/// </summary>
		/// <param name="reportType">Id типа устройства.</param>
		/// <param name="ids">id устройств.</param>
		/// <param name="paperData">Кэш устройств разбитый по бумаге.</param>
		/// <param name="paperId">Бумага на котороый ищутся данные.</param>
		/// <param name="net">Менеджер объектов.</param>
		private void ProcessTypeId(int reportType, GlobalId[] ids, PaperData paperData, int? paperId, IAcadNet net)
		{
			var typeObjects = new TypeObjects(_ugoRecordComparer);
			// The entry is added before filtering, so a type whose objects are all on other sheets
			// or fail to open still has an empty entry. Dictionary.Add throws if the same type id
			// appears twice in the selection.
			paperData.Dic.Add(reportType, typeObjects);
			var customObjList = new List<IAcadObject>();

			foreach (var id in ids)
			{
				// With a sheet filter, only ids whose paperId matches are opened; the rest are
				// skipped without being opened.
				if (paperId != null && id.paperId != paperId)
				{
					continue;
				}

				// Objects that fail to open (null) are dropped silently.
				IAcadObject acadObject = net.OpenObject(id);

				if (acadObject != null)
				{
					customObjList.Add(acadObject);
				}
			}

			if (customObjList.Count == 0)
			{
				return;
			}

			// The first provider in CustomProviderList that supports the type wins, so
			// registration order decides when several match.
			var customDataProvider = GetCustomDataProvider(reportType, customObjList);

			if (customDataProvider != null)
			{
				typeObjects.CustomDataProvider = customDataProvider;
				typeObjects.CustomObjectList.AddRange(customObjList);

				return;
			}

			foreach (var obj in customObjList)
			{
				// -1 marks objects that carry no database specification.
				int dbId = -1;

				if (obj is IDbSpecificationObject spec)
				{
					dbId = spec.DbId;
				}

				if (obj is AcadNode acadObject)
				{
					string label = string.Empty;

					// ContainsRecord fills label through ref; a record is added only when it is
					// new and a non-empty label was produced, so unlabeled nodes never reach the
					// report.
					if (!typeObjects.ContainsRecord(acadObject, dbId, ref label) && !string.IsNullOrEmpty(label))
					{
						typeObjects.AddRecord(dbId, acadObject, label);
					}
				}
			}
		}


		/// <summary>
		/// Получить объект расширенных данных устройств.
		/// </summary>
		/// <param name="deviceId">ID типа устройства.</param>
		/// <param name="list">Список устройств.</param>
		/// <returns></returns>
		private IUgoListCustomDataProvider GetCustomDataProvider(int deviceId, List<IAcadObject> list)
		{
			foreach (var provider in CustomProviderList)
			{
				if (provider.Supports(deviceId))
				{
					return provider;
				}
			}

			return null;
		}


		/// <summary>
		/// Получить данные по устройству.
		/// </summary>
		/// <param name="objIter">Устройство.</param>
		/// <returns>Строка для отчета.</returns>
		private UgoDataRow GetRowData(SameObjectRecord objIter)
		{
			// Description steps run in order and later ones overwrite: the database name is
			// replaced by a consumer mark type, and a mark description is appended after a comma.
			var ugoData = new UgoDataRow {UgoObject = objIter.Obj};

			ApplyDbRefDescription(ugoData, objIter);
			ApplyConsumerMarkDescription(ugoData, objIter);
			ApplyLabelOrUgoTypeDescription(ugoData, objIter);

			return ugoData;
		}


		/// <summary>
		/// Проставить в описание значение из БД.
		/// </summary>
		/// <param name="ugoData">Строка с данными для отчета.</param>
		/// <param name="objIter">Объект из схемы.</param>
		private void ApplyDbRefDescription(UgoDataRow ugoData, SameObjectRecord objIter)
		{
			try
			{
				// Any exception while reading DbRef is swallowed, leaving Description unset for
				// this row.
				if (!string.IsNullOrEmpty(objIter.Obj?.DbRef?.DbName))
				{
					ugoData.Description = objIter.Obj.DbRef.DbName;
				}
			}
			catch
			{
				// ignored
			}
		}


		/// <summary>
		/// Проставить в описание тип отметки потребителя.
		/// </summary>
		/// <param name="ugoData">Строка с данными для отчета.</param>
		/// <param name="objIter">Объект из схемы.</param>
		private void ApplyConsumerMarkDescription(UgoDataRow ugoData, SameObjectRecord objIter)
		{
			if (objIter.Obj is ITechnicalEquipConsumerMark consumerMark && !string.IsNullOrEmpty(consumerMark.MarkType))
			{
				ugoData.Description = consumerMark.MarkType;
			}
		}


		/// <summary>
		/// Проставить в описание подпись или тип УГО.
		/// </summary>
		/// <param name="ugoData">Строка с данными для отчета.</param>
		/// <param name="objIter">Объект из схемы.</param>
		private void ApplyLabelOrUgoTypeDescription(UgoDataRow ugoData, SameObjectRecord objIter)
		{
			if (objIter.Obj is ILabeledObject labeledObject)
			{
				ugoData.UgoNote = labeledObject.Marking;
				var markDescription = _caeMarkableService.GetMarkDescription(labeledObject);

				if (!string.IsNullOrEmpty(markDescription))
				{
					if (!string.IsNullOrEmpty(ugoData.Description))
					{
						ugoData.Description += ", ";
					}

					ugoData.Description += markDescription;
				}

				return;
			}

			// This cast throws InvalidCastException for an object that is neither ILabeledObject
			// nor IRefToDb.
			var ugoTypeAttribute = ((IRefToDb)objIter.Obj).Type.GetCustomAttribute<UgoTypeAttribute>();

			if (ugoTypeAttribute != null)
			{
				ugoData.UgoNote = "";
				ugoData.Description = LocalizationManager.Localize(ugoTypeAttribute.Text);
			}
		}


		/// <summary>
		/// Получить название УГО.
		/// </summary>
		/// <param name="obj">УГО объект.</param>
		/// <param name="ugoName">Название УГО.</param>
		/// <returns></returns>
		public static bool GetUgoName(IAcadNode obj, out string ugoName)
		{
			ugoName = string.Empty;
			var ugoData = new WoUgoData();

			// On failure ugoName stays empty and false is returned.
			if (obj.GetUgoData(out ugoData) != ErrCode.WU_OK)
			{
				return false;
			}

			ugoName = ugoData.UgoName;

			return true;
		}
	}
}
