/*
 * Builds the electrical load report for a feeder's power calculation results, shows it in a result
 * dialog and, on request, exports it to Excel or to a Word template. Calls enter through
 * ShowPwReport. The feeder overload gathers four PcData items (direct and forced, winter and
 * summer) and passes them to the list overload, which branches on the project's power calculation
 * mode to ShowReport or to the RTM view service. ShowReport fills the rows in one of two ways,
 * chosen by the first item's IsDistributionNet: distribution-net rows or supply-net rows.
 * Supply-net rows are built from the lighting, emergency, power and flat subgroups as blank
 * separators, headers, group rows and totals. Each Word export overwrites the Document of the
 * shared data provider with stamp info for the feeder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.StampInfo;
using Prisarix.Extensions;
using Prisarix.DocumentReport;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Electrica.GUI;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Module;
using Prisarix.Electrica.Module.SpViewReport;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ReportGenerator.Data;
using Prisarix.ReportGenerator.Documents;
using Prisarix.SCS;
using Prisarix.SP130;
using Prisarix.Utils;
using JetBrains.Annotations;
using static Prisarix.Platform.Localization.LocalizationManager;

namespace Prisarix.Electrica
{
	/// <summary>
	/// Сервис формирования отчета электрических нагрузок
	/// </summary>
	[Component]
	public sealed class ElPowerReportViewService : CwComponent, IElPowerReportViewService
	{
		/// <summary>
		/// Единственный сервис управлениям настроек проекта электроснабжения
		/// </summary>
		private readonly IProjectSettingService _projectSettingService;

		/// <summary>
		/// сервис управлениям результатов РТМ в отчетах
		/// </summary>
		private readonly IElRtmViewService _elRtmViewService;

		/// <summary>
		/// сервис генерирования документов
		/// </summary>
		private readonly IDocumentGenerator _documentGenerator;

		/// <summary>
		/// сервис управления диалоговыми окнами
		/// </summary>
		private readonly IDialogStack _dialogStack;

		/// <summary>
		/// поставщик данных для документов
		/// </summary>
		private readonly ICaeDocDataProvider _caeDocDataProvider;

		/// <summary>
		/// поставщик информации для основной надписи отчета
		/// </summary>
		private readonly IReportStampInfoProvider _reportStampInfoProvider;

		/// <inheritdoc />
		public ElPowerReportViewService(
			IProjectSettingService projectSettingService,
			IElRtmViewService elRtmViewService,
			IDocumentGenerator documentGenerator,
			ICaeStampInfoService caeStampInfoService,
			IDialogStack dialogStack,
			ICaeDocDataProvider caeDocDataProvider,
			IReportStampInfoProvider reportStampInfoProvider)
		{
			// Only these three arguments are checked here; a null one throws before any field is
			// assigned.
			Guard.ThrowIf.Argument.IsNull(reportStampInfoProvider);
			Guard.ThrowIf.Argument.IsNull(caeDocDataProvider);
			Guard.ThrowIf.Argument.IsNull(dialogStack);

			// The dependencies are kept for the lifetime of the component and read by the show and
			// export methods below.
			_projectSettingService = projectSettingService;
			_elRtmViewService = elRtmViewService;
			_documentGenerator = documentGenerator;
			_dialogStack = dialogStack;
			_caeDocDataProvider = caeDocDataProvider;
			_reportStampInfoProvider = reportStampInfoProvider;
		}

		/// <inheritdoc />
		public override void Initialize() => ElFider.FiderService = this;

		/// <inheritdoc />
		public void ShowPwReport(IReadOnlyList<PcData> orderedCalculationData)
		{
			// A null list throws at once. An empty list passes this check, but ShowReport later
			// calls First() on it.
			Guard.ThrowIf.Argument.IsNull(orderedCalculationData);

			// The project-wide mode picks the report layout; a mode with no case below shows
			// nothing.
			switch (_projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode)
			{
				// SP256 rows use ElSpViewRecord.
				case PowerCalcModeEnum.СП256:
					ShowReport<ElSpViewRecord>(orderedCalculationData, PowerCalcModeEnum.СП256);
					break;
				case PowerCalcModeEnum.RTM:
					// In RTM mode the first Direct item decides whether the SP-style table is also
					// shown.
					PcData directData = orderedCalculationData.FirstOrDefault(
						d => d.PowerCalculationMode == PowerCalculationMode.Direct);
					// The SP-style table opens first only for a direct distribution net that is
					// not RTM data. Because it is modal, it must be closed before the RTM report
					// appears.
					if (directData != null && directData.IsDistributionNet && !directData.IsRtmData)
					{
						ShowReport<ElSpViewRecord>(orderedCalculationData, PowerCalcModeEnum.RTM);
					}

					// The RTM report is shown in every RTM case, with or without the table above.
					_elRtmViewService.ShowRtmReport(orderedCalculationData);
					break;
				// TU uses ElTepViewRecord, so its columns differ from the SP layout.
				case PowerCalcModeEnum.ТУ:
					ShowReport<ElTepViewRecord>(orderedCalculationData, PowerCalcModeEnum.ТУ);
					break;
			}
		}

		/// <inheritdoc />
		public void ShowPwReport(ElFider fider, ElPowerCalculator.CalcMode calcMode)
		{
			// A winter direct calculation is required; without it no report is shown.
			PcData pcSupply = fider.GetPowerCalculation(PowerCalculationMode.Direct, PowerCalculationSeason.Winter, calcMode) as PcData;
			if (pcSupply == null)
			{
				return;
			}

			// The summer direct calculation is required as well.
			PcData pcSupplySummer = fider.GetPowerCalculation(PowerCalculationMode.Direct, PowerCalculationSeason.Summer, calcMode) as PcData;
			if (pcSupplySummer == null)
			{
				return;
			}

			// When a forced calculation is missing, the direct result of the same season stands
			// in, so all four slots are non-null.
			PcData pcForcedSupply = fider.GetPowerCalculation(PowerCalculationMode.Forced, PowerCalculationSeason.Winter, calcMode) as PcData ?? pcSupply;
			PcData pcForcedSupplySummer = fider.GetPowerCalculation(PowerCalculationMode.Forced, PowerCalculationSeason.Summer, calcMode) as PcData ?? pcSupplySummer;

			// The order matters: ShowReport takes First() as its main data, which is the winter
			// direct result.
			ShowPwReport(new[]
			{
				pcSupply, pcForcedSupply, pcSupplySummer, pcForcedSupplySummer
			});
		}

		/// <summary>
		/// Показать окно отчета
		/// </summary>
		private void ShowReport<TRecord>(IReadOnlyList<PcData> orderedCalculationData, PowerCalcModeEnum mode)
			where TRecord : class, IPwViewRecord, new()
		{
			PcData resultData = orderedCalculationData.First();

			List<IPwViewRecord> records = resultData.IsDistributionNet
				? FillDistributionNet<TRecord>(orderedCalculationData.Where(
					d => d.PowerCalculationMode == PowerCalculationMode.Direct)
					.ToList())
				: FillSupplyNet(orderedCalculationData, mode);

			using (var form = new CalcResultViewForm
			{
				Text = ElectricaCoreLocalizationDictionary.Расчет_СП256_1325800_2016_.GetLocalizedString(),
			})
			{
				// The SP256 title is the default file name; the TU and RTM branches below replace
				// it and the window title.
				string defaultFileName = ElectricaCoreLocalizationDictionary.Расчет_СП256_1325800_2016_.GetLocalizedString();
				// The Word button is enabled for every mode.
				form.HasWordGenButton = true;
				if (mode == PowerCalcModeEnum.ТУ)
				{
					form.Text = ElectricaCalcLocalizationDictionary.ОтчетИтоговаяТаблицаРасчетовТУ.GetLocalizedString();
					defaultFileName = ElectricaCalcLocalizationDictionary.ИтоговаяТаблицаРасчетовТУ.GetLocalizedString();
				}
				if (mode == PowerCalcModeEnum.RTM)
				{
					form.Text = ElectricaCoreLocalizationDictionary.Отчет_ФормаФ636_92_.GetLocalizedString();
					defaultFileName = ElectricaCalcLocalizationDictionary.ФормаФ636_92_.GetLocalizedString();
				}
				// The same list is used for display and for export, so the exported file matches
				// what the user saw.
				form.SetRecords<TRecord, IPwViewRecord>(records);
				// May be null when CalcObject is not an ElFider; it is passed only to the Word
				// export for stamp info.
				ElFider fider = resultData.CalcObject as ElFider;
				// Export happens only when the dialog closes with OK. The Cad choice produces
				// nothing in this method.
				if (form.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
				{
					switch (form.GenMode)
					{
						case CalcResultViewForm.GenType.Cad:
							break;

						case CalcResultViewForm.GenType.Excel:
							// Excel output is built from the same records with columns taken from
							// TRecord.
							GenerateExcelReport<TRecord>(records, defaultFileName);
							break;

						case CalcResultViewForm.GenType.Word:
							// Word output also needs the mode for the template and the feeder for
							// the title-block stamp.
							GenerateWordReport<TRecord>(records, mode, fider, defaultFileName);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Создать отчет  в ворде
		/// </summary>
		private void GenerateWordReport<TRecord>(IList records, PowerCalcModeEnum mode, ElFider fider, string defaultFileName = null)
			where TRecord : class, IPwViewRecord
		{
			// The template is chosen by mode from the program installation folder; SP256 and RTM
			// share the SP template.
			const string extension = ".dotx";
			// Any other mode leaves the template path empty.
			string template = string.Empty;
			switch (mode)
			{
				case PowerCalcModeEnum.СП256:
				case PowerCalcModeEnum.RTM:
					template = PathCombiner.Combine(CaeAddin.Studio.Directories.ProgramInstallation, $"Report\\SpReport\\A4(297x210)-SP{extension}");
					break;
				case PowerCalcModeEnum.ТУ:
					template = PathCombiner.Combine(CaeAddin.Studio.Directories.ProgramInstallation, $"Report\\TepReport\\A4(297x210)-TEP{extension}");
					break;
			}

			// The open-after-creation and location-prompt flags come from the global
			// CaeDocumentGenerator settings.
			var file = new AcadWordWriteData
			{
				TemplatePath = template,
				FileName = defaultFileName,
				IsOpenDocumentAfterCreation = CaeDocumentGenerator.IsOpenDocumentAfterCreation,
				IsUserLocationSelect = CaeDocumentGenerator.IsUserLocationSelect
			};

			// Replaces the Document of the shared provider so the stamp reflects this feeder; it
			// must be set before Write reads the provider.
			_caeDocDataProvider.Document = new LoadReportStampInfoProvider(_reportStampInfoProvider, fider);
			// TRecord, not the runtime type of each record, selects the columns written.
			_documentGenerator.Write(typeof(TRecord), records, file, _caeDocDataProvider);
		}

		/// <summary>
		/// заполнить вторичная сеть
		/// </summary>
		/// <param name="orderedCalculationData"></param>
		/// <param name="mode"></param>
		/// <returns>Записи для отчета</returns>
		private List<IPwViewRecord> FillSupplyNet(
			IReadOnlyList<PcData> orderedCalculationData,
			PowerCalcModeEnum mode)
		{
			// Items may be merged by season using the consumers of the current mode. hasSeasons
			// then tells the title helpers whether to name seasons.
			orderedCalculationData = ElLoadsViewHelper.UniteBySeasonIfNeed(
				orderedCalculationData, data => GetConsumersData(data, mode),
				out bool hasSeasons);
			var result = new List<IPwViewRecord>();
			// Each item gets a magenta title row followed by its own rows, so modes and seasons
			// appear in list order.
			foreach (PcData data in orderedCalculationData)
			{
				result.Add(new ElSpViewRecord
				{
					Name = ElLoadsViewHelper.GetCalculationModeTitle(data.PowerCalculationMode,
						data.PowerCalculationSeason, hasSeasons),
					RecordColor = CwColors.Magenta
				});

				// Writes into the caller's PcData, marking which mode the report rows belong to
				// before they are filled.
				data.ReportCalculationMode = data.PowerCalculationMode;
				result.AddRange(FillSupplyNet(data, mode));
			}

			// The closing summary uses the item returned by GetMaxData, with its own mode and
			// season in the title.
			PcData maxPcData = orderedCalculationData.GetMaxData();
			result.AddRange(ElLoadsViewHelper.GetCalcTotalSummary<ElSpViewRecord>(maxPcData,
				maxPcData.PowerCalculationMode, maxPcData.PowerCalculationSeason, hasSeasons));
			return result;
		}

		/// <summary>
		/// Returns the consumers each mode reports on: the supply's consumers for SP256 and RTM,
		/// TepData consumers for TU.
		/// </summary>
		private static IEnumerable<ElConsumerData> GetConsumersData(PcData data, PowerCalcModeEnum mode)
		{
			IEnumerable<ElConsumerData> consumersData;
			switch (mode)
			{
				case PowerCalcModeEnum.СП256:
				case PowerCalcModeEnum.RTM:
					consumersData = data.Supply.GetAllConsumersData();
					break;

				case PowerCalcModeEnum.ТУ:
					consumersData = data.TepData.Consumers;
					break;

				default:
					// Any other mode throws ArgumentOutOfRangeException instead of returning an
					// empty sequence.
					throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
			}

			return consumersData;
		}

		/// <summary>
		/// Заполнить вторичная сеть
		/// </summary>
		/// <param name="resultData">Данные для заполнения</param>
		/// <param name="mode">Режим расчета</param>
		/// <returns>Записи для отчета</returns>
		private List<IPwViewRecord> FillSupplyNet(PcData resultData, PowerCalcModeEnum mode)
		{
			// RTM gets no rows here, because its detail comes from the RTM service. TU gets rows
			// only when TEP data exists.
			switch (mode)
			{
				case PowerCalcModeEnum.СП256:
					return FillSupplyNet(resultData);
				case PowerCalcModeEnum.ТУ:
					if (resultData.IsTepData)
					{
						return FillSupplyNetTep(resultData);
					}
					break;
			}

			// An empty list still lets the caller add its title and summary rows.
			return new List<IPwViewRecord>();
		}

		/// <summary>
		/// Заполнить вторичная сеть
		/// </summary>
		/// <param name="resultData"></param>
		/// <returns>Записи для отчета</returns>
		private List<IPwViewRecord> FillSupplyNet(PcData resultData)
		{
			// Three header rows: object label, installed power and a "direct calculation" caption.
			// Pinst is rounded to two decimals, so 12.3456 kW is shown as 12.35.
			List<IPwViewRecord> recs = new List<IPwViewRecord>
			{
				new ElSpViewRecord
				{
					Name = ElLoadsViewHelper.CalcObjectLabel(resultData.CalcObject as ElFider),
					RecordColor = CwColors.Chocolate
				},
				new ElSpViewRecord
				{
					Name = string.Format(WireCommonLocalizationDictionary.Pинст__0_кВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(resultData.Pinst, 2))),
					RecordColor = CwColors.Chocolate
				},
				new ElSpViewRecord
				{
					Name = ElectricaCoreLocalizationDictionary.ПрямойРасчет.GetLocalizedString(),
					RecordColor = CwColors.Green
				}
			};

			// The lighting and power rows are gathered first and inserted into the main list only
			// when their group is visible.
			List<IPwViewRecord>
				powerRecs = new List<IPwViewRecord>(), workRecs = new List<IPwViewRecord>();

			// Lighting subgroups are added in a fixed order: work light, emergency light, fire,
			// reserve, then sockets. Each is added only if visible.
			if (resultData.Supply.LightGroup.WorkLight.IsVisible)
			{
				workRecs.AddRange(FillGxScope(resultData.Supply.LightGroup.WorkLight));
			}

			if (resultData.Supply.EmergencyGroup.EmergencyLight.IsVisible)
			{
				workRecs.AddRange(
					FillGxScope(resultData.Supply.EmergencyGroup.EmergencyLight));
			}

			if (resultData.Supply.EmergencyGroup.EmergencyFire.IsVisible)
			{
				workRecs.AddRange(FillGxScope(resultData.Supply.EmergencyGroup.EmergencyFire));
			}

			if (resultData.Supply.EmergencyGroup.EmergencyReserve.IsVisible)
			{
				workRecs.AddRange(
					FillGxScope(resultData.Supply.EmergencyGroup.EmergencyReserve));
			}

			if (resultData.Supply.LightGroup.WorkSocket.IsVisible)
			{
				workRecs.AddRange(FillGxScope(resultData.Supply.LightGroup.WorkSocket));
			}

			// The lighting section, with its blank separator, caption, rows and total, appears
			// when either the light or the emergency group is visible. Its total is always taken
			// from LightGroup.
			if (resultData.Supply.LightGroup.IsVisible || resultData.Supply.EmergencyGroup.IsVisible)
			{
				recs.Add(new ElSpViewRecord());
				recs.Add(new ElSpViewRecord
				{
					Name = ElsLocalizationDictionary.Освещение.GetLocalizedString(),
					RecordColor = CwColors.Green
				});

				recs.AddRange(workRecs);
				recs.Add(new ElSpViewRecord());
				recs.Add(LightResult(resultData.Supply.LightGroup));
			}

			// The power subgroups are walked in this fixed order, and invisible ones add no rows.
			new List<SgSubGroup>
			{
				resultData.Supply.PowerGroup.PowerLoad,
				resultData.Supply.PowerGroup.Sanitaryware,
				resultData.Supply.PowerGroup.Food,
				resultData.Supply.PowerGroup.MFood,
				resultData.Supply.PowerGroup.Fridge,
				resultData.Supply.PowerGroup.FridgeCond,
				resultData.Supply.PowerGroup.Lifting,
				resultData.Supply.PowerGroup.DishWasher,
				resultData.Supply.PowerGroup.WorkOven,
			}.ForEach(sgSubGroup =>
			{
				if (sgSubGroup.IsVisible)
				{
					powerRecs.AddRange(FillGxScope(sgSubGroup));
				}
			});

			// The power section appears only when PowerGroup itself is visible, even if some of
			// its subgroups produced rows.
			if (resultData.Supply.PowerGroup.IsVisible)
			{
				recs.Add(new ElSpViewRecord());
				recs.Add(new ElSpViewRecord
				{
					Name = WireCommonLocalizationDictionary.СиловаяНагрузка.GetLocalizedString(),
					RecordColor = CwColors.Green
				});

				recs.AddRange(powerRecs);
				recs.Add(new ElSpViewRecord());
				recs.Add(PowerResult(resultData.Supply.PowerGroup));
			}

			// A residential house gets the flat breakdown and the combined flat-and-power block.
			// Otherwise the combined light-and-power block appears only for the LightAndPower
			// calculation type.
			if (resultData.Supply.IsFlatHouse) // Жилой дом
			{
				recs.Add(new ElSpViewRecord());
				recs.AddRange(FlatResult(resultData.Supply.FlatGroup));
				recs.AddRange(PowerAndFlatCombineInfo(resultData.Supply));
			}
			else if (resultData.Supply.CalculationType == PcSupply.PcSupplyCalculationType.LightAndPower)
			{
				recs.Add(new ElSpViewRecord());
				recs.AddRange(LightPowerCombineInfo(resultData.Supply));
			}

			// The common calculation summary closes the supply section in every case.
			recs.AddRange(ElLoadsViewHelper.GetCalcSummary<ElSpViewRecord>(resultData));
			return recs;
		}

		/// <summary>
		/// Заполнить вторичная сеть ТУ
		/// </summary>
		/// <param name="resultData"></param>
		/// <returns>Записи для отчета</returns>
		private List<IPwViewRecord> FillSupplyNetTep(PcData resultData)
		{
			// Same three header rows as the SP layout, but typed as TEP records so the TU columns
			// apply.
			List<IPwViewRecord> recs = new List<IPwViewRecord>
			{
				new ElTepViewRecord
				{
					Name = ElLoadsViewHelper.CalcObjectLabel(resultData.CalcObject as ElFider),
					RecordColor = CwColors.Chocolate
				},
				new ElTepViewRecord
				{
					Name = string.Format(WireCommonLocalizationDictionary.Pинст__0_кВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(resultData.Pinst, 2))),
					RecordColor = CwColors.Chocolate
				},
				new ElTepViewRecord
				{
					Name = ElectricaCoreLocalizationDictionary.ПрямойРасчет.GetLocalizedString(),
					RecordColor = CwColors.Green
				}
			};
			// Only GxScope children of the TEP data produce rows; scopes with no children are
			// skipped by FillGxScopeTep.
			foreach (GxScope scope in resultData.TepData.Children.OfType<GxScope>())
			{
				recs.AddRange(FillGxScopeTep(scope));
			}

			recs.Add(new ElTepViewRecord());
			// The total row reads the whole-item values: work installed power, calculated P and Q,
			// cos φ, current and Kc.
			recs.Add(new ElTepViewRecord
			{
				Name = CaeProjectLocalizationDictionary.Итого.GetLocalizedString(),
				Pinst = resultData.Pinst_work,
				Pp = resultData.Pcalc,
				Qp = resultData.Qcalc,
				CosPhi = resultData.CosPhi,
				Ip = resultData.Icalc,
				Kc = resultData.Kc,
				RecordColor = CwColors.Green
			});
			recs.AddRange(ElLoadsViewHelper.GetCalcSummary<ElTepViewRecord>(resultData));
			return recs;
		}

		/// <summary>
		/// Записать отчет в эксель
		/// </summary>
		/// <param name="recs">Записи отчета генерируемого РТМ</param>
		/// <param name="defaultFileName">Имя файла по умолчанию</param>
		private static void GenerateExcelReport<TRecord>(List<IPwViewRecord> recs, string defaultFileName = null)
			where TRecord : class, IPwViewRecord
		{
			// The record type fixes the table columns; the default file name is offered as the
			// output name.
			new CaeTableGenerator(typeof(TRecord), recs, true)
				.GenerateDocument(defaultFileName);
		}

		/// <summary>
		/// Four blue and green rows: the regional coefficient with the project's region table, the
		/// flat load, the power load and the combined total, each rounded to two decimals.
		/// </summary>
		private IReadOnlyList<IPwViewRecord> PowerAndFlatCombineInfo(PcSupply pcSupply) =>
			new List<IPwViewRecord>
			{
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.кпк__0.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.RegionSpCoefficient, 2))),
					Table = _projectSettingService.ProjectSettings.ProjectMode.RegionSpTableName,
					RecordColor = CwColors.Blue
				},
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.Pкв__0_КВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.FlatGroup.Pcalc, 2))),
					RecordColor = CwColors.Blue
				},
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.Pс__0_КВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.PowerGroup.Pcalc, 2))),
					RecordColor = CwColors.Blue
				},
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.Итого_Pр_Pкв_0_9Рс__0_КВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.Pcalc, 2))),
					CosPhi = pcSupply.CosPhi, Ip = pcSupply.Icalc,
					Pp = pcSupply.Pcalc, Qp = pcSupply.Qcalc,
					RecordColor = CwColors.Green
				}
			};

		/// <summary>
		/// Builds the flat section: a caption, then for each flat scope a header, grouped consumer
		/// rows and a total, then the overall flat total.
		/// </summary>
		private List<IPwViewRecord> FlatResult(SgSubGroup pcFlatGroup)
		{
			var recs = new List<IPwViewRecord>
			{
				new ElSpViewRecord
				{
					Name = ElsLocalizationDictionary.ЭСН_10_001_90.GetLocalizedString(),
					RecordColor = CwColors.Green
				}
			};
			foreach (GxFlatScope scope in pcFlatGroup.Children.OfType<GxFlatScope>())
			{
				recs.Add(new ElSpViewRecord());
				var header = new ElSpViewRecord
				{
					Name = scope.GxlGroup.Name,
					RecordColor = CwColors.Blue
				};
				recs.Add(header);
				// Sums the Pinst of the adjusted rows, so the scope total matches the rows shown
				// rather than the scope's own installed power.
				double scopePinst = 0;
				foreach (ElConsumerGroup group in ElConsumerGroupService.GroupConsumers(scope.Children,
					scope.PowerCalculationMode))
				{
					IPwViewRecord record;
					// For luxury flats the T62 coefficient is looked up by Pnom and applied to
					// Pinst only. With Pnom 10 and Count 2, Pinst is 20; if T62 returns 0.8, the
					// row shows 16 with PnomCoef 0.8.
					if (scope.IsLuxuryFlat)
					{
						var flatRec = FillGroupRecord<ElFlatSpViewRecord>(
							group, scope.PowerCalculationMode, scope.PowerCalculationSeason);
						double kc = GxFlatScope.T62.GetValue(flatRec.Pnom);
						flatRec.PnomCoef = kc;
						flatRec.Pinst *= kc;
						record = flatRec;
					}
					else
					{
						ElSpViewRecord groupRecords = FillGroupRecord<ElSpViewRecord>(group,
							scope.PowerCalculationMode, scope.PowerCalculationSeason);

						// Other flats scale both Pnom and Pinst by the scope's Kc. With Pnom 5,
						// Count 3 and Kc 0.6, the row shows Pnom 3 and Pinst 9.
						groupRecords.Pnom = groupRecords.Pnom * scope.Kc;
						groupRecords.Pinst = groupRecords.Pinst * scope.Kc;
						record = groupRecords;
					}

					scopePinst += record.Pinst;
					recs.Add(record);
				}

				// Typical flats show Kc as 1. The table column prefers the scope's used table and
				// falls back to the group's Kc table name.
				var totalRec = new ElSpViewRecord
				{
					Name = CaeProjectLocalizationDictionary.Итого.GetLocalizedString(),
					Pinst = scopePinst, Pp = scope.Pcalc, Qp = scope.Qcalc,
					Count = scope.ConsumerCountWork, CosPhi = scope.CosPhi, Ip = scope.Icalc,
					RecordColor = CwColors.Blue,
					Kc = scope.IsTypicalFlat
							 ? 1
							 : scope.Kc,
					Table = scope.UsedTable != null
							 ? scope.UsedTable.ToString()
							 : scope.GxlGroup.KcTable.TableName
				};
				recs.Add(totalRec);
			}

			// A blank row, the overall flat total from pcFlatGroup, then a trailing blank row that
			// separates this section from the combined block after it.
			recs.Add(new ElSpViewRecord());
			recs.Add(new ElSpViewRecord
			{
				Name = ElectricaCoreLocalizationDictionary.ИтогоРкв.GetLocalizedString(),
				Pp = pcFlatGroup.Pcalc,
				Qp = pcFlatGroup.Qcalc,
				Ip = pcFlatGroup.Icalc,
				RecordColor = CwColors.Green
			});
			recs.Add(new ElSpViewRecord());

			return recs;
		}

		/// <summary>
		/// The first row shows K and K1 formatted with the invariant culture, and the table name
		/// when one was used. With no table the cell is empty, not "-".
		/// </summary>
		private static List<IPwViewRecord> LightPowerCombineInfo(PcSupply pcSupply) =>
			new List<IPwViewRecord>
			{
				new ElSpViewRecord
				{
					// Both coefficients are rounded to two decimals before formatting.
					Name = "K = " + Math.Round(pcSupply.T11_K, 2).ToInvariantString() + ", K1 = " +
							 Math.Round(pcSupply.T11_K_COND, 2).ToInvariantString(),
					Table = pcSupply.T11_USED != null
							 ? pcSupply.T11_USED.TableName
							 : string.Empty,
					RecordColor = CwColors.Blue
				},
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.Pо__0_КВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.LightGroup.Pcalc, 2))),
					RecordColor = CwColors.Blue
				},
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.Pc_Pр_c_Pх_с__0_КВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.PowerGroup.Pcalc - pcSupply.PowerGroup.FridgeCond.Pcalc, 2))),
					RecordColor = CwColors.Blue

				},
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.Pх_с__0_КВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.PowerGroup.FridgeCond.Pcalc, 2))),
					RecordColor = CwColors.Blue
				},
				new ElSpViewRecord
				{
					Name = string.Format(ElectricaCoreLocalizationDictionary.Итого_Pр_K_Pо_Pс_K1Pх_с___0_КВт.GetLocalizedString(),
						DoubleParser.ToString(Math.Round(pcSupply.Pcalc, 2))),
					CosPhi = pcSupply.CosPhi, Ip = pcSupply.Icalc,
					Pp = pcSupply.Pcalc, Qp = pcSupply.Qcalc,
					RecordColor = CwColors.Green
				}
			};

		/// <summary>
		/// The power total row copies the group's own computed values; no sums are taken over the
		/// rows above it.
		/// </summary>
		private static IPwViewRecord PowerResult(PcPowerGroup pcPowerGroup) =>
			new ElSpViewRecord
			{
				Name = ElectricaCoreLocalizationDictionary.ИтогоРр_с.GetLocalizedString(),
				Pinst = pcPowerGroup.Pinst_work, Pp = pcPowerGroup.Pcalc, Qp = pcPowerGroup.Qcalc,
				CosPhi = pcPowerGroup.CosPhi, Ip = pcPowerGroup.Icalc, Kc = pcPowerGroup.Kc,
				RecordColor = CwColors.Green
			};

		/// <summary>
		/// The lighting total row is filled in the same way from the light group.
		/// </summary>
		private static IPwViewRecord LightResult(PcLightGroup pcLightGroup) =>
			new ElSpViewRecord
			{
				Name = ElectricaCoreLocalizationDictionary.ИтогоРр_о.GetLocalizedString(),
				Pinst = pcLightGroup.Pinst_work, Pp = pcLightGroup.Pcalc, Qp = pcLightGroup.Qcalc,
				CosPhi = pcLightGroup.CosPhi, Ip = pcLightGroup.Icalc, Kc = pcLightGroup.Kc,
				RecordColor = CwColors.Green
			};

		/// <summary>
		/// Each GxScope child of the subgroup becomes a blank separator, a blue header with its
		/// group name, then its rows and total.
		/// </summary>
		private List<IPwViewRecord> FillGxScope(SgSubGroup subgroup)
		{
			var recs = new List<IPwViewRecord>();
			foreach (GxScope scope in subgroup.Children.OfType<GxScope>())
			{
				recs.Add(new ElSpViewRecord());
				var header = new ElSpViewRecord
				{
					Name = scope.GxlGroup.Name, RecordColor = CwColors.Blue
				};
				recs.Add(header);
				recs.AddRange(FillGxScope<ElSpViewRecord>(scope));
			}

			return recs;
		}

		private List<IPwViewRecord> FillGxScopeTep(GxScope scope)
		{
			var recs = new List<IPwViewRecord>();
			// A TU scope without children adds nothing, not even a header.
			if (scope.Children.Count <= 0)
			{
				return recs;
			}

			recs.Add(new ElTepViewRecord());
			recs.Add(new ElTepViewRecord
			{
				Name = scope.Text,
				RecordColor = CwColors.Blue
			});
			recs.AddRange(FillGxScope<ElTepViewRecord>(scope));
			return recs;
		}

		/// <summary>
		/// Emits one row per consumer group, then a blue total row taken from the scope. Only SP
		/// records also get the table column.
		/// </summary>
		private static List<IPwViewRecord> FillGxScope<TRecord>(GxScope scope)
			where TRecord : class, IPwViewRecord, new()
		{
			var recs = new List<IPwViewRecord>();
			foreach (ElConsumerGroup group in ElConsumerGroupService.GroupConsumers(scope.Children,
				scope.PowerCalculationMode))
			{
				recs.Add(FillGroupRecord<TRecord>(group, scope.PowerCalculationMode,
					scope.PowerCalculationSeason));
			}

			TRecord total = new TRecord
			{
				Name = CaeProjectLocalizationDictionary.Итого.GetLocalizedString(),
				Pinst = scope.Pinst_work, Pp = scope.Pcalc, Qp = scope.Qcalc,
				Count = scope.ConsumerCountWork, CosPhi = scope.CosPhi, Ip = scope.Icalc,
				RecordColor = CwColors.Blue, Kc = scope.Kc
			};
			recs.Add(total);

			if (total is ElSpViewRecord spTotal)
			{
				// The used table wins; otherwise GetKcTableName decides, and may return "-".
				spTotal.Table = scope.UsedTable != null
						 ? scope.UsedTable.ToString()
						 : GetKcTableName(scope);
			}

			return recs;
		}

		/// <summary>
		/// Returns "-" when the scope has no group, when the group uses a direct Kc, or when no
		/// table is assigned. Otherwise it returns the table name.
		/// </summary>
		private static string GetKcTableName(GxScope scope)
		{
			GxlGroup gxlGroup = scope.GxlGroup;
			if (gxlGroup == null)
			{
				return EmptyTable;
			}

			if (gxlGroup.UseKc)
			{
				return EmptyTable;
			}

			var kcTable = gxlGroup.KcTable;
			if (kcTable is NotAssignedTable)
			{
				return EmptyTable;
			}

			return kcTable.TableName;
		}

		/// <summary>
		/// Заполнить распределяющая сеть
		/// </summary>
		/// <param name="resultData">Расчетные данные для распределяющей сети</param>
		/// <returns>Данные для отчета</returns>
		private static List<IPwViewRecord> FillDistributionNet<TRecord>(IReadOnlyList<PcData> resultData)
			where TRecord : class, IPwViewRecord, new()
		{
			resultData = ElLoadsViewHelper.UniteBySeasonIfNeed(
				resultData, data => data.Distribution.Children.OfType<ElConsumerData>(),
				out bool hasSeasons);
			var result = new List<IPwViewRecord>();
			if (resultData.IsEmpty())
			{
				// With no items after merging, the result is empty, without even the header rows.
				return result;
			}

			result.Add(new TRecord
			{
				Name = ElLoadsViewHelper.CalcObjectLabel(resultData[0].CalcObject as ElFider),
				RecordColor = CwColors.Chocolate
			});

			result.Add(new TRecord
			{
				Name = ElectricaCoreLocalizationDictionary.ПрямойРасчет.GetLocalizedString(),
			});

			result.Add(new TRecord
			{
				Name = ElectricaCoreLocalizationDictionary.Распред_Сеть_.GetLocalizedString(),
				RecordColor = CwColors.Chocolate
			});

			foreach (PcData data in resultData)
			{
				// Season subtitles appear only when the items were kept per season.
				if (hasSeasons)
				{
					result.Add(new TRecord());
					result.Add(new ElSpViewRecord
					{
						Name = ElLoadsViewHelper.GetCalculationSeasonTitle(
							data.PowerCalculationSeason), RecordColor = CwColors.Magenta
					});
				}

				// Consumers are grouped by mode so that identical consumers share one row with a
				// count.
				foreach (ElConsumerGroup group in ElConsumerGroupService.GroupConsumers(
					data.Distribution.Children, data.PowerCalculationMode))
				{
					result.Add(FillGroupRecord<TRecord>(
						group, data.PowerCalculationMode, data.PowerCalculationSeason));
				}

				// The distribution total always shows Kc as 1 and takes its other values from the
				// item.
				result.Add(new TRecord
				{
					Name = CaeProjectLocalizationDictionary.Итого.GetLocalizedString(), Kc = 1,
					Pinst = data.Pinst_work, Pp = data.Pcalc, Qp = data.Qcalc, CosPhi = data.CosPhi,
					Ip = data.Icalc, RecordColor = CwColors.Blue
				});
			}

			return result;
		}

		/// <summary>
		/// Builds one row from a consumer group. Reserved marks groups that are not used in the
		/// calculation for this mode and season.
		/// </summary>
		private static TRecord FillGroupRecord<TRecord>(
			ElConsumerGroup group,
			PowerCalculationMode powerCalculationMode,
			PowerCalculationSeason season)
			where TRecord : class, IPwViewRecord, new()
		{
			TRecord record = new TRecord
			{
				Pnom = group.Pnom, Qnom = group.Qnom,
				Count = group.Count, CosPhi = group.CosPhi,
				Phase = group.Phase,
				Name = group.Name,
				Reserved = group.GetIsNotUseInCalculation(powerCalculationMode, season),
			};

			if (group.ConsumerType == ElConsumerType.Ventilation)
			{
				// Ventilation rows add the consumer names after the group name when there are any.
				string gxdNames = group.ConsumersNames;
				if (!string.IsNullOrEmpty(gxdNames))
				{
					record.Name = group.Name + " " + gxdNames;
				}
			}

			string usedPhrase = group.UseInCalculationsPhrase;
			if (!string.IsNullOrWhiteSpace(usedPhrase))
			{
				// The usage phrase goes on a new line in parentheses under the name.
				record.Name += $"\r\n({usedPhrase})";
			}

			if (string.IsNullOrEmpty(record.Name))
			{
				// A name that is still empty gets the localized "absent" text, so no row shows a
				// blank name.
				record.Name = Localize(PlatformLocalizationDictionary.Отсутствует);
			}

			record.Pinst = record.Pnom * record.Count;
			return record;
		}

		/// <summary>
		/// The placeholder shown in the table column when no Kc table applies.
		/// </summary>
		private static string EmptyTable = "-";
	}
}
