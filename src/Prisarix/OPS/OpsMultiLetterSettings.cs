/*
 * Holds one editable text mark per kind of security, fire, video and access-control device, as 65
 * string properties. The constructor gives 28 of them their starting text and leaves the rest
 * null. SetDefaultValues writes 58 of them: the same 28 values the constructor uses, plus empty
 * text for 30 more. Seven properties are set by neither path. Every property carries a ColumnInfo
 * name and a PropertyAttribute with a text key and a category key from the localization
 * dictionaries. Those attributes are the only link between a property and its stored name and
 * displayed label.
 */
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS
{
	/// <summary>
	/// Attribute arguments must be compile-time constants, so each PropertyAttribute holds
	/// dictionary keys rather than localized text. Ppk, Shell and Shell19 are stored under
	/// ColumnInfo names that differ from the property names (PpkMark, ShellMark, ShellMark19).
	/// Renaming those properties therefore leaves the stored name unchanged, while editing the
	/// ColumnInfo Name changes it. Some Text keys are shared and only the Category tells the
	/// entries apart. For example, Пожарный_Сирена labels both GuardSound and NotifierFireSound,
	/// and Комбинированный labels GuardCombined, NotifierFireCombined and NotifierGuardCombined.
	/// Only the four access entries carry PropertyOrder, with the consecutive values 800 to 803.
	/// </summary>
	public sealed class OpsMultiLetterSettings
	{
		/// <summary>
		/// Assigns 28 properties in an order unrelated to the order in which they are declared. The
		/// other 37 keep the default of an auto-property, null, until something else sets them.
		/// Among those, Controller, Rip, AccessController and the video and most exclusive-device
		/// entries become empty text only when SetDefaultValues runs. Each literal here also
		/// appears in SetDefaultValues. A value changed in one place must be changed in the other,
		/// or a new object and a reset object will disagree.
		/// </summary>
		public OpsMultiLetterSettings()
		{
			// The assignments are independent of each other, so reordering them changes nothing.
			// Only the string values themselves matter.
			Ppk = "ARK";
			Shell = "SHELL";
			// The escape makes the stored text end in a double-quote character. The value is
			// therefore eight characters long: SHELL19 followed by the quote.
			Shell19 = "SHELL19\"";
			// GasSensor starts as empty text, not null, unlike the properties this constructor
			// skips. A null comparison tells the two states apart, but string.IsNullOrEmpty treats
			// them alike.
			GasSensor = string.Empty;
			FlameSensor = "BTF";
			GuardUltrasonic = "BKF";
			GuardAlarm = "BGM";
			GuardKick = "BGA";
			GuardCapacitive = "BGC";
			GuardPiezoelectric = "BGQ";
			RadioReceiver = "BGOR";
			// HandSensor, DistanceStartButton and SmokeSensor are the only values here taken from
			// GetLocalizedString. They are computed once, at construction, rather than being fixed
			// literals. A later change in what that call returns does not reach this object until
			// SetDefaultValues or a setter writes the property again.
			HandSensor = OpsCoreLocalizationDictionary.ВТМ.GetLocalizedString();
			// The same БВI_630 key also serves as the Text of DistanceStartButton's
			// PropertyAttribute. Here it is turned into a string at run time, while the attribute
			// keeps the key itself.
			DistanceStartButton = ObjectLibOpsLocalizationDictionary.БВI_630.GetLocalizedString();
			// ThermalSensor, like GasSensor, begins with empty text instead of a device mark.
			ThermalSensor = string.Empty;
			SmokeSensor = OpsCoreLocalizationDictionary.ВТН.GetLocalizedString();
			// BoxDevice and BusEndDevice get short literal marks here. The same values are
			// repeated in the reset path below.
			BoxDevice = "XD";
			BusEndDevice = "ZC";
			RadioSender = "BGOI";
			OptoelectronicReceiver = "BGLR";
			OptoelectronicSender = "BGLI";
			GuardMagnet = "BGB";
			GuardElectrocontact = "BGS";
			NotifierGuardVoice = "BIGD";
			NotifierGuardSound = "BIGS";
			NotifierGuardLight = "BIGL";
			NotifierFireVoice = "BIAD";
			NotifierFireLight = "BIAL";
			NotifierFireSound = "BIAS";
		}

		/// <summary>
		/// Internal, so only code in the same assembly can reset the settings. The method gets its
		/// result by plain overwriting: 58 properties are assigned, and nothing is read or compared
		/// first. OpsLinearSensorSender, OpsLinearSensorReceiver, NotifierFireCombined,
		/// NotifierFirePointer, NotifierGuardCombined, NotifierGuardPointer and ExDevDoorCloser are
		/// not touched here, so they keep whatever value they held before the call. On a fresh
		/// object that value is null. Calling the method right after construction leaves the 28
		/// constructor values as they were, up to re-localization, and turns 30 nulls into empty
		/// text.
		/// </summary>
		internal void SetDefaultValues()
		{
			// The first three values match the constructor exactly. Shell19 again ends in an
			// escaped quote.
			Ppk = "ARK";
			Shell = "SHELL";
			Shell19 = "SHELL19\"";
			// Controller, AccessController and Rip are set only here, never in the constructor.
			// They move from null to empty text only once this method has run.
			Controller = string.Empty;
			AccessController = string.Empty;
			Rip = string.Empty;
			// BusEndDevice, FlameSensor and the guard, radio, optoelectronic and notifier marks
			// below repeat the constructor's literals one for one. If only one copy is edited, the
			// value an object shows will depend on whether it was reset.
			BusEndDevice = "ZC";
			// Runs GetLocalizedString again at reset time. Calling this method after the result of
			// that lookup has changed refreshes SmokeSensor, HandSensor and DistanceStartButton.
			// The literal marks stay the same.
			SmokeSensor = OpsCoreLocalizationDictionary.ВТН.GetLocalizedString();
			FlameSensor = "BTF";
			// ThermalSensor and GasSensor are reset to empty text, matching the constructor, so
			// these two read the same on both paths.
			ThermalSensor = string.Empty;
			GasSensor = string.Empty;
			HandSensor = OpsCoreLocalizationDictionary.ВТМ.GetLocalizedString();
			DistanceStartButton = ObjectLibOpsLocalizationDictionary.БВI_630.GetLocalizedString();
			GuardElectrocontact = "BGS";
			GuardMagnet = "BGB";
			OptoelectronicSender = "BGLI";
			OptoelectronicReceiver = "BGLR";
			RadioSender = "BGOI";
			RadioReceiver = "BGOR";
			GuardPiezoelectric = "BGQ";
			GuardCapacitive = "BGC";
			GuardKick = "BGA";
			GuardAlarm = "BGM";
			GuardUltrasonic = "BKF";
			NotifierFireLight = "BIAL";
			NotifierFireSound = "BIAS";
			NotifierFireVoice = "BIAD";
			NotifierGuardLight = "BIGL";
			NotifierGuardSound = "BIGS";
			NotifierGuardVoice = "BIGD";
			BoxDevice = "XD";
			// From here to the end of the method, every assignment writes empty text to a property
			// that the constructor leaves null. These are the remaining general-device,
			// guard-sensor, video and exclusive-device entries. Code that compares these against
			// null will see them change from null to empty across a reset.
			ShortCircuitProtection = string.Empty;
			GuardOhmic = string.Empty;
			GuardSound = string.Empty;
			GuardEndWay = string.Empty;
			GuardOptoelectronicPassiveVolumetric = string.Empty;
			GuardOptoelectronicPassiveSuperficial = string.Empty;
			GuardOptoelectronicPassiveLinear = string.Empty;
			GuardCombined = string.Empty;
			GuardAlarmHand = string.Empty;
			// ControlAndOperationDevice is declared among the general devices but reset here,
			// beside the video entries. Its position in this list has no effect.
			ControlAndOperationDevice = string.Empty;
			SecurityCamera = string.Empty;
			VideoDeviceSplitter = string.Empty;
			VideoDeviceQuadrator = string.Empty;
			VideoDeviceMux = string.Empty;
			VideoDeviceCommutator = string.Empty;
			// Resets nine of the ten exclusive-device entries. ExDevDoorCloser, declared among
			// them, is not included, so it keeps its prior value.
			ExDevTurnstile = string.Empty;
			ExDevBarrier = string.Empty;
			ExDevDrive = string.Empty;
			ExDevElectricalLock = string.Empty;
			ExDevLiftSinkingDevice = string.Empty;
			// ExDevValve, ExDevValveBack and ExDevValveFireStop are reset separately. Each has its
			// own ColumnInfo name and Text key, so no one of them stands in for another.
			ExDevValve = string.Empty;
			ExDevValveBack = string.Empty;
			ExDevValveFireStop = string.Empty;
			ExDevWaterOrGasSupplyDevice = string.Empty;
			// The three remaining access entries, whose PropertyOrder values are 801 to 803, are
			// reset together here. AccessController, at 800, was reset earlier. An access entry
			// added later has to be listed here too, or it will keep its old value across a reset.
			AccessReaderIn = string.Empty;
			AccessReaderOut = string.Empty;
			AccessButtonOut = string.Empty;
		}

		/// <summary>Прибор приемноконтрольный</summary>
		[ColumnInfo(Name = "PpkMark")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.БВI_130, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string Ppk { get; set; }

		/// <summary>Шкаф контроллера системы безопасности</summary>
		[ColumnInfo(Name = "ShellMark")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Шкаф_версия_512, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string Shell { get; set; }

		/// <summary>Шкаф контроллера системы безопасности 19</summary>
		[ColumnInfo(Name = "ShellMark19")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Шкаф_513, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string Shell19 { get; set; }

		/// <summary>СУ</summary>
		[ColumnInfo(Name = "Controller")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.СУ, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string Controller { get; set; }

		/// <summary>Устройство дополнительное управления</summary>
		[ColumnInfo(Name = "ControlAndOperationDevice")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Устройство_управления_дополнительное, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string ControlAndOperationDevice { get; set; }

		/// <summary>РИП</summary>
		[ColumnInfo(Name = "Rip")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.РИП, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string Rip { get; set; }

		/// <summary>Устройство оконечное</summary>
		[ColumnInfo(Name = "BusEndDevice")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.УстройствоОконечное, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string BusEndDevice { get; set; }

		/// <summary>Коробка распаячная</summary>
		[ColumnInfo(Name = "BoxDevice")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Коробка_распаячная, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string BoxDevice { get; set; }

		/// <summary>УЗКЗ</summary>
		[ColumnInfo(Name = "ShortCircuitProtection")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.УЗКЗ, Category = OpsCoreLocalizationDictionary.ОбщиеУстройства)]
		public string ShortCircuitProtection { get; set; }

		/// <summary>Магнитоконтактный</summary>
		[ColumnInfo(Name = "GuardElectrocontact")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ИО_Охранный_магнитоконтактный_наружный_ОПС, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardElectrocontact { get; set; }

		/// <summary>Магнитоконтактный</summary>
		[ColumnInfo(Name = "GuardMagnet")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_ПКП_Магнитоконтактный_открываемый, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardMagnet { get; set; }

		/// <summary>Оптико-электронныйИзлучатель</summary>
		[ColumnInfo(Name = "OptoelectronicSender")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Оптико_электронныйИзлучатель, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string OptoelectronicSender { get; set; }

		/// <summary>Оптико-электронныйПриемник</summary>
		[ColumnInfo(Name = "OptoelectronicReceiver")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Оптико_электронныйПриемник, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string OptoelectronicReceiver { get; set; }

		/// <summary>РадиоволновыйИзлучатель</summary>
		[ColumnInfo(Name = "RadioSender")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.РадиоволновыйИзлучатель, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string RadioSender { get; set; }

		/// <summary>РадиоволновыйПриемник</summary>
		[ColumnInfo(Name = "RadioReceiver")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.РадиоволновыйПриемник, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string RadioReceiver { get; set; }

		/// <summary>ПЕЗ</summary>
		[ColumnInfo(Name = "GuardPiezoelectric")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_ПКП_Пьезоэлектрический, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardPiezoelectric { get; set; }

		/// <summary>Емкостный</summary>
		[ColumnInfo(Name = "GuardCapacitive")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Емкостный, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardCapacitive { get; set; }

		/// <summary>Ударноконтактный</summary>
		[ColumnInfo(Name = "GuardKick")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Ударноконтактный, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardKick { get; set; }

		/// <summary>Тревожныйручной</summary>
		[ColumnInfo(Name = "GuardAlarm")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.ТревожныйРучной_ножной_, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardAlarm { get; set; }

		/// <summary>Ультразвуковой</summary>
		[ColumnInfo(Name = "GuardUltrasonic")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_Пультовая_Ультразвуковой, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardUltrasonic { get; set; }

		/// <summary>Омический</summary>
		[ColumnInfo(Name = "GuardOhmic")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_ПКП_Омический, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardOhmic { get; set; }

		/// <summary>Звуковой</summary>
		[ColumnInfo(Name = "GuardSound")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Сирена, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardSound { get; set; }

		/// <summary>Концевойнаружный</summary>
		[ColumnInfo(Name = "GuardEndWay")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_Пультовая_Концевой_наружный, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardEndWay { get; set; }

		/// <summary>Оптико-электронныйПассивныйОбъемный</summary>
		[ColumnInfo(Name = "GuardOptoelectronicPassiveVolumetric")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_ПКИ_ОптикоЭлектронный_пассивный_объемный, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardOptoelectronicPassiveVolumetric { get; set; }

		/// <summary>Оптико-электронныйПассивныйПоверхностный</summary>
		[ColumnInfo(Name = "GuardOptoelectronicPassiveSuperficial")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_ПКИ_ОПТИКО_поверхностный_пассивный, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardOptoelectronicPassiveSuperficial { get; set; }

		/// <summary>Оптико-электронныйПассивныйЛинейный</summary>
		[ColumnInfo(Name = "GuardOptoelectronicPassiveLinear")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_ПКИ_ОПТИКО_линейный_пассивынй, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardOptoelectronicPassiveLinear { get; set; }

		/// <summary>Комбинированный</summary>
		[ColumnInfo(Name = "GuardCombined")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Комбинированный, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardCombined { get; set; }

		/// <summary>Тревожнаякнопкаручная</summary>
		[ColumnInfo(Name = "GuardAlarmHand")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Охрана_ПКП_Тревожная_кнопка_ручная, Category = OpsCoreLocalizationDictionary.ИзвещателиОхранные)]
		public string GuardAlarmHand { get; set; }

		/// <summary>Дымовой</summary>
		[ColumnInfo(Name = "SmokeSensor")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Дымовой_Адрессируемый, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string SmokeSensor { get; set; }

		/// <summary>Пламени</summary>
		[ColumnInfo(Name = "FlameSensor")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Пламени, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string FlameSensor { get; set; }

		/// <summary>Тепловой</summary>
		[ColumnInfo(Name = "ThermalSensor")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Тепловой_Адрессируемый, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string ThermalSensor { get; set; }

		/// <summary>Газовый</summary>
		[ColumnInfo(Name = "GasSensor")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Газовый, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string GasSensor { get; set; }

		/// <summary>Ручной</summary>
		[ColumnInfo(Name = "HandSensor")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Адрессируемый_Ручной, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string HandSensor { get; set; }

		/// <summary>Кнопка дистанционного пуска</summary>
		[ColumnInfo(Name = "DistanceStartButton")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.БВI_630, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string DistanceStartButton { get; set; }

		/// <summary>ОпсЛинейныйИзвещательПередатчик</summary>
		[ColumnInfo(Name = "OpsLinearSensorSender")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Линейный_ОПС_425, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string OpsLinearSensorSender { get; set; }

		/// <summary>ОпсЛинейныйИзвещательПриемник</summary>
		[ColumnInfo(Name = "OpsLinearSensorReceiver")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Линейный_ОПС_424, Category = OpsCoreLocalizationDictionary.ИзвещателиПожарные)]
		public string OpsLinearSensorReceiver { get; set; }

		/// <summary>OpsFireLight</summary>
		[ColumnInfo(Name = "NotifierFireLight")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_ЗатворСветов, Category = OpsCoreLocalizationDictionary.ОповещателиПожарные)]
		public string NotifierFireLight { get; set; }

		/// <summary>OpsFireSound</summary>
		[ColumnInfo(Name = "NotifierFireSound")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Сирена, Category = OpsCoreLocalizationDictionary.ОповещателиПожарные)]
		public string NotifierFireSound { get; set; }

		/// <summary>OpsFireVoice</summary>
		[ColumnInfo(Name = "NotifierFireVoice")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_СцветомСветозвуковой, Category = OpsCoreLocalizationDictionary.ОповещателиПожарные)]
		public string NotifierFireVoice { get; set; }

		/// <summary>OpsFireCombined</summary>
		[ColumnInfo(Name = "NotifierFireCombined")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Комбинированный, Category = OpsCoreLocalizationDictionary.ОповещателиПожарные)]
		public string NotifierFireCombined { get; set; }

		/// <summary>OpsFirePointer</summary>
		[ColumnInfo(Name = "NotifierFirePointer")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Указатель, Category = OpsCoreLocalizationDictionary.ОповещателиПожарные)]
		public string NotifierFirePointer { get; set; }

		/// <summary>OpsGuardLight</summary>
		[ColumnInfo(Name = "NotifierGuardLight")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Световой, Category = OpsCoreLocalizationDictionary.ОповещателиОхранные)]
		public string NotifierGuardLight { get; set; }

		/// <summary>OpsGuardSound</summary>
		[ColumnInfo(Name = "NotifierGuardSound")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Звуковой, Category = OpsCoreLocalizationDictionary.ОповещателиОхранные)]
		public string NotifierGuardSound { get; set; }

		/// <summary>OpsGuardVoice</summary>
		[ColumnInfo(Name = "NotifierGuardVoice")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Речевой, Category = OpsCoreLocalizationDictionary.ОповещателиОхранные)]
		public string NotifierGuardVoice { get; set; }

		/// <summary>OpsGuardCombined</summary>
		[ColumnInfo(Name = "NotifierGuardCombined")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Комбинированный, Category = OpsCoreLocalizationDictionary.ОповещателиОхранные)]
		public string NotifierGuardCombined { get; set; }

		/// <summary>OpsGuardPointer</summary>
		[ColumnInfo(Name = "NotifierGuardPointer")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Пожарный_Указатель, Category = OpsCoreLocalizationDictionary.ОповещателиОхранные)]
		public string NotifierGuardPointer { get; set; }

		/// <summary>SecurityCamera</summary>
		[ColumnInfo(Name = "SecurityCamera")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Камера_видеонаблюдения, Category = ObjectLibOpsLocalizationDictionary.Системы_видеонаблюдения)]
		public string SecurityCamera { get; set; }

		/// <summary>VideoDeviceSplitter</summary>
		[ColumnInfo(Name = "VideoDeviceSplitter")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Видеосплиттер, Category = ObjectLibOpsLocalizationDictionary.Системы_видеонаблюдения)]
		public string VideoDeviceSplitter { get; set; }

		/// <summary>VideoDeviceQuadrator</summary>
		[ColumnInfo(Name = "VideoDeviceQuadrator")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Видеоквадратор, Category = ObjectLibOpsLocalizationDictionary.Системы_видеонаблюдения)]
		public string VideoDeviceQuadrator { get; set; }

		/// <summary>VideoDeviceMux</summary>
		[ColumnInfo(Name = "VideoDeviceMux")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.Мультиплексор, Category = ObjectLibOpsLocalizationDictionary.Системы_видеонаблюдения)]
		public string VideoDeviceMux { get; set; }

		/// <summary>VideoDeviceCommutator</summary>
		[ColumnInfo(Name = "VideoDeviceCommutator")]
		[PropertyAttribute(Text = WireCommonLocalizationDictionary.Видеокоммутаторы, Category = ObjectLibOpsLocalizationDictionary.Системы_видеонаблюдения)]
		public string VideoDeviceCommutator { get; set; }

		/// <summary>ExDevTurnstile</summary>
		[ColumnInfo(Name = "ExDevTurnstile")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Турникет, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevTurnstile { get; set; }

		/// <summary>ExDevBarrier</summary>
		[ColumnInfo(Name = "ExDevBarrier")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Шлагбаум, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevBarrier { get; set; }

		/// <summary>ExDevElectricalLock</summary>
		[ColumnInfo(Name = "ExDevElectricalLock")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Замок_электромеханический, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevElectricalLock { get; set; }

		/// <summary>ExDevDoorCloser</summary>
		[ColumnInfo(Name = "ExDevDoorCloser")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Доводчик, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevDoorCloser { get; set; }

		/// <summary>ExDevLiftSinkingDevice</summary>
		[ColumnInfo(Name = "ExDevLiftSinkingDevice")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.УстройствоВыдвижногоОграждения, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevLiftSinkingDevice { get; set; }

		/// <summary>ExDevWaterOrGasSupplyDevice</summary>
		[ColumnInfo(Name = "ExDevWaterOrGasSupplyDevice")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.УстройствоПерекрытияПодачиВодыилиГаза, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevWaterOrGasSupplyDevice { get; set; }

		/// <summary>ExDevValve</summary>
		[ColumnInfo(Name = "ExDevValve")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Задвижка, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevValve { get; set; }

		/// <summary>ExDevValveFireStop</summary>
		[ColumnInfo(Name = "ExDevValveFireStop")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ОгнезадерживающийКлапан, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevValveFireStop { get; set; }

		/// <summary>ExDevValveBack</summary>
		[ColumnInfo(Name = "ExDevValveBack")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ОбратныйКлапан, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevValveBack { get; set; }

		/// <summary>ExDevDrive</summary>
		[ColumnInfo(Name = "ExDevDrive")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.КалиткаСПриводом, Category = ObjectLibOpsLocalizationDictionary.Системы_контроля_управления_доступом)]
		public string ExDevDrive { get; set; }

		/// <summary>AccessController</summary>
		[PropertyOrder(800)]
		[ColumnInfo(Name = "AccessController")]
		[PropertyAttribute(Text = OpsCoreLocalizationDictionary.КонтроллерСКУД, Category = ObjectLibOpsLocalizationDictionary.СКУД)]
		public string AccessController { get; set; }

		/// <summary>AccessReaderIn</summary>
		[PropertyOrder(801)]
		[ColumnInfo(Name = "AccessReaderIn")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.AccessReaderIn, Category = ObjectLibOpsLocalizationDictionary.СКУД)]
		public string AccessReaderIn { get; set; }

		/// <summary>AccessReaderOut</summary>
		[PropertyOrder(802)]
		[ColumnInfo(Name = "AccessReaderOut")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.AccessReaderOut, Category = ObjectLibOpsLocalizationDictionary.СКУД)]
		public string AccessReaderOut { get; set; }

		/// <summary>AccessButtonOut</summary>
		[PropertyOrder(803)]
		[ColumnInfo(Name = "AccessButtonOut")]
		[PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.AccessButtonOut, Category = ObjectLibOpsLocalizationDictionary.СКУД)]
		public string AccessButtonOut { get; set; }
	}
}
