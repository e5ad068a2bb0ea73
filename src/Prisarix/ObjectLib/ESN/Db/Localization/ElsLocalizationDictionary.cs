/*
 * Holds the keys for the electrical supply and lighting texts: property captions, catalogue
 * category names, device kinds, short marks for drawings, composite-format templates for labels
 * and messages, and file-dialog filters. The dictionary is named in LocalizationEnumAttribute, and
 * each DefaultLocalizeValue is the default text of its key. A text with {n} items needs that many
 * arguments when it is formatted. Spacing, brackets, backslashes and line breaks inside a text are
 * part of the output. The Int32 base type is the C# default, so the values are ordinary ints.
 */
namespace Prisarix.ObjectLib.ESN.Db.Localization
{
	using System;
	using Prisarix.Platform.Localization;

	/// <summary>
	/// Словарь локализации для <see cref="ESN.Db"/>
	/// </summary>
	[LocalizationEnumAttribute("ElsLocalizationDictionary")]
	public enum ElsLocalizationDictionary : Int32
	{
		/// <summary>
		/// Members carry no explicit values, so each one's Int32 value is its position, starting at
		/// 0 with this member. Inserting, removing or reordering a member shifts the value of every
		/// member after it, and any stored or transmitted number would then name a different text.
		/// New entries therefore belong at the end. The attribute on each member holds its default
		/// Russian text.
		/// </summary>
		[DefaultLocalizeValue("Средняя яркость, кд/м2")]
		Средняя_яркость_кд_м2,
		/// <summary>
		/// This is value 1, the recognition distance in metres.
		/// </summary>
		[DefaultLocalizeValue("Расстояние распознавания, м")]
		Расстояние_распознавания_м,
		/// <summary>
		/// Value 2, the minimum luminance, uses the same кд/м2 unit as the average luminance at
		/// value 0.
		/// </summary>
		[DefaultLocalizeValue("Минимальная яркость, кд/м2")]
		Минимальная_яркость_кд_м2,
		/// <summary>
		/// Value 3 is the work time in emergency mode, in hours.
		/// </summary>
		[DefaultLocalizeValue("Время работы в аварийном режиме, ч")]
		Время_работы_в_аварийном_режиме_ч,
		/// <summary>
		/// Value 4 is the caption for the fixture type. The next three texts, values 5 to 7, name
		/// three fixture kinds: working-lighting fixture, emergency-lighting fixture and
		/// illuminated sign.
		/// </summary>
		[DefaultLocalizeValue("Тип светового прибора")]
		Тип_светового_прибора,
		[DefaultLocalizeValue("Светильник рабочего освещения")]
		Светильник_рабочего_освещения,
		[DefaultLocalizeValue("Светильник аварийного освещения")]
		Светильник_аварийного_освещения,
		[DefaultLocalizeValue("Световой указатель")]
		Световой_указатель,
		/// <summary>
		/// PurposeInProject and PlaceInProject are values 8 and 9. From here on, many members have
		/// English names but keep Russian default texts.
		/// </summary>
		[DefaultLocalizeValue("Назначение в проекте")]
		PurposeInProject,
		[DefaultLocalizeValue("Положение в проекте")]
		PlaceInProject,
		/// <summary>
		/// This is the caption for listing the РУ contents in the specification.
		/// PurposeExpandStructureOfRU after it captions the purpose of that listing.
		/// </summary>
		[DefaultLocalizeValue("Расписывать состав РУ в спецификации")]
		ExpandStructureOfRUInSpec,
		[DefaultLocalizeValue("Назначение расписывания состава РУ")]
		PurposeExpandStructureOfRU,
		[DefaultLocalizeValue("Характеристики подключения")]
		СonnectionCharacteristics,
		/// <summary>
		/// DesignationOfFeeders is the general feeder-marking caption. The four Designation
		/// captions further down cover outgoing, incoming, sectional and connection-input feeders
		/// one by one.
		/// </summary>
		[DefaultLocalizeValue("Обозначение фидеров")]
		DesignationOfFeeders,
		/// <summary>
		/// The dots of the code in the text become underscores in the member name, because an
		/// identifier cannot contain a dot. The same code appears inside several other texts, such
		/// as the table-choice caption further down.
		/// </summary>
		[DefaultLocalizeValue("СП256.1325800.2016")]
		SP256_1325800_2016,
		/// <summary>
		/// The factor is part of the display text and uses a dot as its decimal separator.
		/// Translations should keep 0.81 and the table reference exactly as written.
		/// </summary>
		[DefaultLocalizeValue("0.81 (Таблица 7.5а п.1)")]
		Таблица75а_п1_081,
		/// <summary>
		/// As above, the 0.91 factor and the table reference are part of the text and should stay
		/// as written.
		/// </summary>
		[DefaultLocalizeValue("0.91 (Таблица 7.5а п.2-8)")]
		Таблица75а_п2_091,
		/// <summary>
		/// These are the short forms of the two table references above, without the factors. The
		/// "Т" here stands where the longer texts have "Таблица".
		/// </summary>
		[DefaultLocalizeValue("Т 7.5а п.1")]
		Таблица75а_п1,
		[DefaultLocalizeValue("Т 7.5а п.2-8")]
		Таблица75а_п2,
		/// <summary>
		/// The caption for a user-entered value, placed right after the table choices.
		/// </summary>
		[DefaultLocalizeValue("Пользовательское значение")]
		ПользовательскоеЗначение,
		/// <summary>
		/// PhaseCount ("phasing") and CountOfPhases ("number of phases") are two keys with
		/// different wording.
		/// </summary>
		[DefaultLocalizeValue("Фазность")]
		PhaseCount,
		[DefaultLocalizeValue("Количество фаз")]
		CountOfPhases,
		/// <summary>
		/// The functional-purpose caption of a fixture.
		/// ФункциональноеНазначениеСветильников_Описание further down holds the long help text for
		/// the modes.
		/// </summary>
		[DefaultLocalizeValue("Функциональное назначение")]
		FunctionalPurpose,
		[DefaultLocalizeValue("Ориентация светильника")]
		OrientationOfLamp,
		/// <summary>
		/// The four TE members render ТО of their texts as TE in the names. TERecordInTZ keeps its
		/// parentheses as literal text.
		/// </summary>
		[DefaultLocalizeValue("Характеристики работы ТО")]
		PerformanceOfTE,
		[DefaultLocalizeValue("Параметры ТО")]
		PropertiesOfTE,
		[DefaultLocalizeValue("Наименование ТО")]
		NominationOfTE,
		[DefaultLocalizeValue("ТО (запись в ТЗ)")]
		TERecordInTZ,
		/// <summary>
		/// The voltage texts come in V and kV pairs for the same winding. A 10 kV winding reads
		/// 10000 under this caption and 10 under RatedVoltageOfHVWinding_kV.
		/// </summary>
		[DefaultLocalizeValue("Номинальное напряжение обмотки ВН, В")]
		RatedVoltageOfHVWinding_V,
		/// <summary>
		/// This is the LV counterpart. A 0.4 kV winding reads 400 under this caption and 0.4 under
		/// RatedVoltageOfLVWinding_kV.
		/// </summary>
		[DefaultLocalizeValue("Номинальное напряжение обмотки НН, В")]
		RatedVoltageOfLVWinding_V,
		/// <summary>
		/// The kV captions follow the V pair in the same HV-then-LV order.
		/// </summary>
		[DefaultLocalizeValue("Номинальное напряжение обмотки ВН, кВ")]
		RatedVoltageOfHVWinding_kV,
		[DefaultLocalizeValue("Номинальное напряжение обмотки НН, кВ")]
		RatedVoltageOfLVWinding_kV,
		/// <summary>
		/// A count of additional phase conductors, where "шт" marks pieces.
		/// </summary>
		[DefaultLocalizeValue("Количество дополнительных фазных жил, шт")]
		NumberOfAdditionalPhaseConductors,
		/// <summary>
		/// The display option for the optical axis.
		/// </summary>
		[DefaultLocalizeValue("Показывать направление оптической оси")]
		ShowDirectionOfOpticalAxis,
		/// <summary>
		/// The option that ties angle α to the orientation of the УГО. α itself is described by
		/// AlphaAngleDescription below.
		/// </summary>
		[DefaultLocalizeValue("Привязывать угол α к ориентации УГО")]
		BindAlphaAngleToOrientationOfUgo,
		/// <summary>
		/// Manual direction binding, listed as a separate option from the α binding above.
		/// </summary>
		[DefaultLocalizeValue("Ручная привязка направления")]
		ManualBindingOfDirection,
		/// <summary>
		/// AlphaAngle, BetaAngle and GammaAngle are the short captions. Their long descriptions are
		/// mixed in between them, so each one has to be found by name, not by position.
		/// </summary>
		[DefaultLocalizeValue("Угол α")]
		AlphaAngle,
		[DefaultLocalizeValue("Угол β")]
		BetaAngle,
		/// <summary>
		/// By this definition a β of 0° points the optical axis straight down and 90° makes it
		/// horizontal.
		/// </summary>
		[DefaultLocalizeValue("Угол β. Угол между вертикальной осью (направление вниз) и оптической осью")]
		BetaAngleDescription,
		/// <summary>
		/// This short γ caption comes after the β description and before the α description.
		/// </summary>
		[DefaultLocalizeValue("Угол γ")]
		GammaAngle,
		/// <summary>
		/// α is a rotation about the downward vertical axis. It sets the direction the fixture
		/// faces in plan and leaves the tilt to β.
		/// </summary>
		[DefaultLocalizeValue("Угол α. Угол поворота светильника относительно вертикальной оси (направление вниз)")]
		AlphaAngleDescription,
		/// <summary>
		/// γ turns the fixture about its own optical axis and does not change where that axis
		/// points.
		/// </summary>
		[DefaultLocalizeValue("Угол γ. Угол поворота светильника вокруг оптической оси")]
		GammaAngleDescription,
		/// <summary>
		/// DeltaUTop is the short voltage-drop caption "∆U верх." and DeltaUToFider is the drop up
		/// to the feeder. The ∆ sign is part of both texts.
		/// </summary>
		[DefaultLocalizeValue("∆U верх.")]
		DeltaUTop,
		[DefaultLocalizeValue("∆U до фидера")]
		DeltaUToFider,
		/// <summary>
		/// These four marking captions are for the outgoing, incoming, sectional and
		/// connection-input feeder.
		/// </summary>
		[DefaultLocalizeValue("Маркировка отходящего фидера")]
		DesignationOfOutgoingFeeder,
		[DefaultLocalizeValue("Маркировка вводного фидера")]
		DesignationOfIncomingFeeder,
		[DefaultLocalizeValue("Маркировка секционного фидера")]
		DesignationOfSecFeeder,
		[DefaultLocalizeValue("Маркировка ввода присоединений")]
		DesignationOfAutoConnection,
		/// <summary>
		/// The protection-level factor Кст. The suffix "о.е." marks a per-unit value with no
		/// dimension.
		/// </summary>
		[DefaultLocalizeValue("Коэффициент степени защиты Кст, о.е.")]
		CoefficientOfProtectionLevel,
		[DefaultLocalizeValue("Оболочка")]
		Casing,
		/// <summary>
		/// TechDataOfPowerConsumer renders the ЭП of its text as PowerConsumer in the name.
		/// </summary>
		[DefaultLocalizeValue("Технические данные ЭП")]
		TechDataOfPowerConsumer,
		/// <summary>
		/// GxlGroup has only a two-letter abbreviation as its text. The same abbreviation opens
		/// ГХ_СП256_1325800_2016 further down.
		/// </summary>
		[DefaultLocalizeValue("ГХ")]
		GxlGroup,
		[DefaultLocalizeValue("Двигатель")]
		Engine,
		[DefaultLocalizeValue("Подвод кабеля")]
		CableEntry,
		/// <summary>
		/// The member names spell the word as Fider throughout, while the texts write фидер.
		/// </summary>
		[DefaultLocalizeValue("Фидеры")]
		Fiders,
		/// <summary>
		/// Both short-circuit currents are in kA. The second caption is the maximum value of the
		/// first.
		/// </summary>
		[DefaultLocalizeValue("Ударный ток КЗ, кА")]
		ShortCircuitCurrent_kA,
		[DefaultLocalizeValue("Максимальный ударный ток КЗ, кА")]
		MaxShortCircuitCurrent_kA,
		/// <summary>
		/// Equipment completeness and the type of an incomplete board.
		/// </summary>
		[DefaultLocalizeValue("Укомплектованность аппаратурой")]
		ComplementEquipment,
		[DefaultLocalizeValue("Тип некомплектного шкафа")]
		IncompleteBoardType,
		/// <summary>
		/// The flushed part and the outer part each get a height, width and depth caption in mm:
		/// six keys, in that order.
		/// </summary>
		[DefaultLocalizeValue("Высота утопленной части, мм")]
		FlushedHeightInMm,
		[DefaultLocalizeValue("Ширина утопленной части, мм")]
		FlushedWidthInMm,
		[DefaultLocalizeValue("Глубина утопленной части, мм")]
		FlushedDepthInMm,
		[DefaultLocalizeValue("Высота наружной части, мм")]
		OutHeightInMm,
		[DefaultLocalizeValue("Ширина наружной части, мм")]
		OutWidthInMm,
		[DefaultLocalizeValue("Глубина наружной части, мм")]
		OutDepthInMm,
		/// <summary>
		/// Four minimum indents in mm, in the order left, right, top, bottom.
		/// </summary>
		[DefaultLocalizeValue("Минимальный отступ от левого края, мм")]
		LeftMinIndentInMm,
		[DefaultLocalizeValue("Минимальный отступ от правого края, мм")]
		RightMinIndentInMm,
		[DefaultLocalizeValue("Минимальный отступ от верха, мм")]
		TopMinIndentInMm,
		[DefaultLocalizeValue("Минимальный отступ от низа, мм")]
		BottomMinIndentInMm,
		/// <summary>
		/// Mounting height and width in mm. MountDimensions, after them, is the group caption.
		/// </summary>
		[DefaultLocalizeValue("Монтажная высота, мм")]
		MountHeightInMm,
		[DefaultLocalizeValue("Монтажная ширина, мм")]
		MountWidthInMm,
		[DefaultLocalizeValue("Монтажные размеры")]
		MountDimensions,
		/// <summary>
		/// The number of rows in a board.
		/// </summary>
		[DefaultLocalizeValue("Количество рядов")]
		RowCount,
		/// <summary>
		/// "18 мм" is the width of one module, so a row of 12 modules takes 12 × 18 = 216 mm.
		/// </summary>
		[DefaultLocalizeValue("Количество модулей (18 мм) в ряду")]
		ModuleCountInRow18Mm,
		/// <summary>
		/// This is the same count without the 18 mm module width in the text.
		/// КоличествоМодулей18мм_Шт further down states the width again.
		/// </summary>
		[DefaultLocalizeValue("Количество модулей в ряду")]
		ModuleCountInRow,
		/// <summary>
		/// The plural category names from here to StandartBoards are board and box groups. The
		/// Convert templates after them each take one item.
		/// </summary>
		[DefaultLocalizeValue("Распределительные устройства")]
		Switchgears,
		[DefaultLocalizeValue("Блоки")]
		Blocks,
		[DefaultLocalizeValue("Шкафы блочные")]
		BlockBoards,
		[DefaultLocalizeValue("Шкафы")]
		Boards,
		[DefaultLocalizeValue("Доп. оборудование РУ")]
		AdvanceBoardUtility,
		[DefaultLocalizeValue("Ящики")]
		Boxes,
		[DefaultLocalizeValue("Шкафы модульные")]
		ModuleBoards,
		[DefaultLocalizeValue("Шкафы панельные")]
		PanelBoards,
		[DefaultLocalizeValue("Шкафы реечные")]
		RailBoards,
		[DefaultLocalizeValue("Ящики с трансформатором")]
		BoxesWithTransformer,
		[DefaultLocalizeValue("Шкафы стандартные")]
		StandartBoards,
		/// <summary>
		/// {0} follows the colon and a space, so 5 gives "Конвертирование стандартных шкафов: 5".
		/// The next four texts work the same way for rail, panel, module and block boards.
		/// </summary>
		[DefaultLocalizeValue("Конвертирование стандартных шкафов: {0}")]
		ConvertStandartBoards,
		[DefaultLocalizeValue("Конвертирование реечных шкафов: {0}")]
		ConvertRailBoards,
		[DefaultLocalizeValue("Конвертирование панельных шкафов: {0}")]
		ConvertPanelBoards,
		[DefaultLocalizeValue("Конвертирование модульных шкафов: {0}")]
		ConvertModuleBoards,
		[DefaultLocalizeValue("Конвертирование блочных шкафов: {0}")]
		ConvertBlockBoards,
		/// <summary>
		/// The caption for the construction type.
		/// </summary>
		[DefaultLocalizeValue("Конструктивное исполнение")]
		Embodiment,
		/// <summary>
		/// The single device kinds, from Automat to FreqTransformer. The FiderFilling options
		/// further down are built from the same names.
		/// </summary>
		[DefaultLocalizeValue("Автомат")]
		Automat,
		[DefaultLocalizeValue("Предохранитель")]
		SafeFuse,
		[DefaultLocalizeValue("Рубильник")]
		KnifeSwitch,
		[DefaultLocalizeValue("Пускатель")]
		Starter,
		/// <summary>
		/// This Russian text matches Контактор in the ASU dictionary, but keys of different enums
		/// are not related.
		/// </summary>
		[DefaultLocalizeValue("Контактор")]
		Contactor,
		[DefaultLocalizeValue("УЗО")]
		Uzo,
		[DefaultLocalizeValue("Частотный преобразователь")]
		FreqTransformer,
		/// <summary>
		/// The caption for the feeder filling. Its choices follow, starting with WithoutEquipment.
		/// </summary>
		[DefaultLocalizeValue("Наполнение фидера")]
		FiderFilling,
		[DefaultLocalizeValue("Без оборудования")]
		WithoutEquipment,
		/// <summary>
		/// Each combination text joins the single-device texts above with " + ", so Автомат and УЗО
		/// give "Автомат + УЗО".
		/// </summary>
		[DefaultLocalizeValue("Автомат + УЗО")]
		AutomatPlusUzo,
		[DefaultLocalizeValue("Автомат + Пускатель")]
		AutomatPlusStarter,
		[DefaultLocalizeValue("Рубильник + УЗО")]
		KnifeSwitchPlusUzo,
		[DefaultLocalizeValue("Рубильник + Предохранитель")]
		KnifeSwitchPlusFuse,
		[DefaultLocalizeValue("Рубильник + Пускатель")]
		KnifeSwitchPlusStarter,
		[DefaultLocalizeValue("Рубильник + Автомат")]
		KnifeSwitchPlusAutomat,
		/// <summary>
		/// The only three-part combination. The knife switch appears at both ends.
		/// </summary>
		[DefaultLocalizeValue("Рубильник + Автомат + Рубильник")]
		KnifeSwitchPlusAutomatPlusKnifeSwitch,
		[DefaultLocalizeValue("Изолиния")]
		Isoline,
		/// <summary>
		/// The following captions name box and stand-alone device groups. The first of the
		/// stand-alone texts is singular, the others plural.
		/// </summary>
		[DefaultLocalizeValue("Ящики управления")]
		ControlBoxes,
		[DefaultLocalizeValue("Отдельностоящий авт. выключатель")]
		StandAloneAutomats,
		[DefaultLocalizeValue("Отдельностоящие рубильники")]
		StandAloneKnifeSwitchs,
		[DefaultLocalizeValue("Отдельностоящие пускатели")]
		StandAloneStarters,
		[DefaultLocalizeValue("Отдельностоящие частотные преобразователи")]
		StandAloneFreqTransformers,
		/// <summary>
		/// Push-button stations appear here as a plural group. The singular and abbreviated forms
		/// come a few lines further down.
		/// </summary>
		[DefaultLocalizeValue("Кнопочные посты управления")]
		PushButtonStations,
		[DefaultLocalizeValue("Ящик с трансформатором")]
		BoxWithTransformer,
		[DefaultLocalizeValue("УКРМ")]
		CompensationReactivePower,
		/// <summary>
		/// The capacitor installation, a single device name.
		/// </summary>
		[DefaultLocalizeValue("Конденсаторная установка")]
		КонденсаторнаяУстановка,
		/// <summary>
		/// The four cable groups are supply, distribution, group (lighting and sockets) and control
		/// cables.
		/// </summary>
		[DefaultLocalizeValue("Кабели силовые питающие")]
		SupplyPowerCables,
		[DefaultLocalizeValue("Кабели силовые распределительные")]
		DistributionPowerCables,
		[DefaultLocalizeValue("Кабели силовые групповые")]
		LightingAndSocketPowerCables,
		[DefaultLocalizeValue("Кабели контрольные")]
		ControlCables,
		/// <summary>
		/// The group names of consumers and boards. The slash in "Шкафы/щиты" is literal.
		/// </summary>
		[DefaultLocalizeValue("Двигатели")]
		Engines,
		[DefaultLocalizeValue("Нагреватели")]
		Heaters,
		[DefaultLocalizeValue("Шкафы/щиты")]
		BoardsShields,
		[DefaultLocalizeValue("Потребители-РУ")]
		DbConsumers,
		/// <summary>
		/// Transformers as a plural group, then the singular power transformer.
		/// </summary>
		[DefaultLocalizeValue("Трансформаторы")]
		Transformators,
		[DefaultLocalizeValue("Трансформатор силовой")]
		ТрансформаторСиловой,
		/// <summary>
		/// The text is abbreviated with a period, "Комут. аппараты".
		/// </summary>
		[DefaultLocalizeValue("Комут. аппараты")]
		CommutationDevices,
		/// <summary>
		/// The button-station and control-station names. "Мест." and "Центр." are abbreviations
		/// written into the text.
		/// </summary>
		[DefaultLocalizeValue("Кнопочный пост")]
		PushButtonStation,
		[DefaultLocalizeValue("Кнопочный пост управления")]
		PushButtonControlStation,
		[DefaultLocalizeValue("Мест. пульт управления")]
		LocalControlStation,
		[DefaultLocalizeValue("Центр. пульт управления")]
		CentralControlStation,
		/// <summary>
		/// The wiring-device groups: sockets, switches and changeover switches, a junction box, and
		/// a single switch key.
		/// </summary>
		[DefaultLocalizeValue("Розетки")]
		Sockets,
		[DefaultLocalizeValue("Выключатели")]
		Switches,
		[DefaultLocalizeValue("Переключатели")]
		CSwitches,
		[DefaultLocalizeValue("Коробка разветвительная")]
		Case,
		[DefaultLocalizeValue("Клавиша выключателя, переключателя")]
		SwitchSection,
		/// <summary>
		/// The text is only the lux symbol "лк". Illumination captions such as
		/// CalculatedIlluminationLx end in the same unit.
		/// </summary>
		[DefaultLocalizeValue("лк")]
		MeterCandela,
		/// <summary>
		/// A one-word current caption.
		/// </summary>
		[DefaultLocalizeValue("Ток")]
		Current,
		[DefaultLocalizeValue("Ip")]
		Ic,
		/// <summary>
		/// The "№" sign is part of the text. Both captions are number fields.
		/// </summary>
		[DefaultLocalizeValue("№ секции РУ")]
		RuSectionNumber,
		[DefaultLocalizeValue("№ группы")]
		GroupNumber,
		/// <summary>
		/// Captions of the lighting calculation. The count and the illuminance each appear as a
		/// calculated value and as an installed or final value.
		/// </summary>
		[DefaultLocalizeValue("Параметры установки светильников")]
		LightingMountingParameters,
		[DefaultLocalizeValue("Рассчитанное количество светильников, шт.")]
		CalculatedLightingCount,
		[DefaultLocalizeValue("Параметры расчета освещенности")]
		IlluminationCalculationParameters,
		[DefaultLocalizeValue("Рассчитанная освещенность помещения, лк")]
		CalculatedIlluminationLx,
		/// <summary>
		/// The installed count stands beside CalculatedLightingCount, so the number chosen and the
		/// number calculated are shown under two keys.
		/// </summary>
		[DefaultLocalizeValue("Количество устанавливаемых светильников, шт.")]
		MountingLightingCount,
		[DefaultLocalizeValue("Конечная рассчитанная освещенность помещения, лк")]
		TotalCalculatedIlluminationLx,
		/// <summary>
		/// The release settings for the overload and short-circuit zones. The currents are in A,
		/// and Кm and Кi are per-unit multiples.
		/// </summary>
		[DefaultLocalizeValue("Токи уставки расцепителя в зоне перегрузки Ir, А")]
		ТокиУставкиРасцепителяВЗонеПерегрузкиIr_А,
		[DefaultLocalizeValue("Кратность уставки расцепителя в зоне КЗ Кm, о.е.")]
		КратностьУставкиРасцепителяВЗонеКЗКm_О_е_,
		[DefaultLocalizeValue("Ток уставки расцепителя в зоне КЗ Im, А")]
		ТокУставкиРасцепителяВЗонеКЗIm_А,
		/// <summary>
		/// I∆ is in milliamperes, unlike the settings around it, so 30 mA corresponds to 0.03 A.
		/// </summary>
		[DefaultLocalizeValue("Ток уставки дифференциального расцепителя I∆, мA")]
		ТокУставкиДифференциальногоРасцепителяI__MA,
		[DefaultLocalizeValue("Кратность уставки мгновенного расцепителя Кi, о.е.")]
		КратностьУставкиМгновенногоРасцепителяКi_О_е_,
		[DefaultLocalizeValue("Ток уставки мгновенного расцепителя Ii, А")]
		ТокУставкиМгновенногоРасцепителяIi_А,
		/// <summary>
		/// The operating current of the electromagnetic release, in A, with the abbreviations
		/// written out with periods.
		/// </summary>
		[DefaultLocalizeValue("Ток сраб. эл.маг. расцепителя, A")]
		ТокСраб_Эл_маг_Расцепителя_A,
		/// <summary>
		/// The three trailing spaces are part of the text and keep this field apart from whatever
		/// follows it. For example, 16 gives "Ir=16А" plus three spaces. The Im and I∆ texts below
		/// end with the same padding, as does each field of In__0_АI___1_МА, and translations
		/// should keep it.
		/// </summary>
		[DefaultLocalizeValue("Ir={0}А   ")]
		Ir__0_А,
		[DefaultLocalizeValue("Im={0}А   ")]
		Im__0_А,
		[DefaultLocalizeValue("I∆={0}мА   ")]
		I___0_МА,
		/// <summary>
		/// The rated primary and secondary currents, In1 and In2. In1__0_АIn2__1_А further down
		/// formats the pair.
		/// </summary>
		[DefaultLocalizeValue("Номинальный ток первичной обмотки In1, А")]
		НоминальныйТокПервичнойОбмоткиIn1_А,
		[DefaultLocalizeValue("Номинальный ток вторичной обмотки In2, А")]
		НоминальныйТокВторичнойОбмоткиIn2_А,
		/// <summary>
		/// The mounting place and the circuit type.
		/// </summary>
		[DefaultLocalizeValue("Место установки")]
		МестоУстановки,
		[DefaultLocalizeValue("Тип цепи")]
		ТипЦепи,
		/// <summary>
		/// Two command captions: add a kit and create a copy.
		/// </summary>
		[DefaultLocalizeValue("Добавить комплектацию")]
		ДобавитьКомплектацию,
		[DefaultLocalizeValue("Создать копию")]
		СоздатьКопию,
		/// <summary>
		/// Rated power Pn in kW.
		/// </summary>
		[DefaultLocalizeValue("Номинальная мощность Pn, кВт")]
		НоминальнаяМощьностьPn_КВт,
		/// <summary>
		/// There is no space between the value and кВт, so 7.5 gives "Pn=7.5кВт". The decimal
		/// separator comes from the culture used for formatting, not from this text.
		/// </summary>
		[DefaultLocalizeValue("Pn={0}кВт")]
		Pn__0_кВт,
		/// <summary>
		/// The caption for how a device is included in the circuit.
		/// </summary>
		[DefaultLocalizeValue("Включение в цепь")]
		ВключениеВЦепь,
		/// <summary>
		/// The fuse-link rating Ir, in A.
		/// </summary>
		[DefaultLocalizeValue("Ток уставки плавкой вставки Ir, А")]
		ТокУставкиПлавкойВставкиIr_А,
		/// <summary>
		/// The lower and upper bounds of the no-trip range, in A.
		/// </summary>
		[DefaultLocalizeValue("Нижняя граница диапазона несрабатывания, А")]
		НижняяГраницаДиапазонаНесрабатывания_А,
		[DefaultLocalizeValue("Верхняя граница диапазона несрабатывания, А")]
		ВерхняяГраницаДиапазонаНесрабатывания_А,
		/// <summary>
		/// Spaces surround "=" and come before А, so 16 gives "In = 16 А". This differs from the
		/// packed "Ir={0}А" form.
		/// </summary>
		[DefaultLocalizeValue("In = {0} А")]
		In__0_А,
		/// <summary>
		/// Two items separated by three spaces: 10 and 20 give "Imin=10А   Imax=20А". This text has
		/// no trailing padding.
		/// </summary>
		[DefaultLocalizeValue("Imin={0}А   Imax={1}А")]
		Imin__0_АImax__1_А,
		/// <summary>
		/// For example, 25 and 30 give "In=25А   I∆=30мА" followed by three spaces.
		/// </summary>
		[DefaultLocalizeValue("In={0}А   I∆={1}мА   ")]
		In__0_АI___1_МА,
		/// <summary>
		/// Four design options: complete, incomplete, universal and modular.
		/// </summary>
		[DefaultLocalizeValue("Комплектный")]
		Комплектный,
		[DefaultLocalizeValue("Некомплектный")]
		Некомплектный,
		[DefaultLocalizeValue("Универсальный")]
		Универсальный,
		[DefaultLocalizeValue("Модульный")]
		Модульный,
		/// <summary>
		/// The cable compartment.
		/// </summary>
		[DefaultLocalizeValue("Кабельный отсек")]
		КабельныйОтсек,
		/// <summary>
		/// The ammeter group, then the group for control and metering devices.
		/// </summary>
		[DefaultLocalizeValue("Амперметры")]
		Амперметры,
		[DefaultLocalizeValue("Приборы контроля и учета")]
		ПриборыКонтроляИУчета,
		/// <summary>
		/// The caption for the connection method. НепосредственноВСиловуюЦепь and
		/// ЧерезТрансформаторТока further down name the direct and the current-transformer ways.
		/// </summary>
		[DefaultLocalizeValue("Способ включения")]
		СпособВключения,
		/// <summary>
		/// The CT secondary current and the upper end of the measuring range, both in A.
		/// </summary>
		[DefaultLocalizeValue("Номинальный ток вторичной обмотки ТТ, А")]
		НоминальныйТокВторичнойОбмоткиТТ_А,
		[DefaultLocalizeValue("Верхний предел диапазона измерения, А")]
		ВерхнийПределДиапазонаИзмерения_А,
		/// <summary>
		/// Амп_р is the short mark, with a hyphen inside. Амперметр after it is the full word.
		/// </summary>
		[DefaultLocalizeValue("Амп-р")]
		Амп_р,
		[DefaultLocalizeValue("Амперметр")]
		Амперметр,
		/// <summary>
		/// The caption for the release types, followed by the four release kinds.
		/// </summary>
		[DefaultLocalizeValue("Типы расцепителей")]
		ТипыРасцепителей,
		[DefaultLocalizeValue("Расцепитель в зоне перегрузки")]
		РасцепительВЗонеПерегрузки,
		[DefaultLocalizeValue("Расцепитель в зоне КЗ")]
		РасцепительВЗонеКЗ,
		[DefaultLocalizeValue("Расцепитель мгновенный в зоне КЗ")]
		РасцепительМгновенныйВЗонеКЗ,
		[DefaultLocalizeValue("Расцепитель дифференциальный")]
		РасцепительДифференциальный,
		/// <summary>
		/// The circuit breakers and the switching devices.
		/// </summary>
		[DefaultLocalizeValue("Автоматические выключатели")]
		АвтоматическиеВыключатели,
		[DefaultLocalizeValue("Коммутационные аппараты")]
		КоммутационныеАппараты,
		/// <summary>
		/// The text describes a path of four levels joined by " / ". The "=" and the slashes are
		/// literal.
		/// </summary>
		[DefaultLocalizeValue("Категория = Назначение / Серия / Количество полюсов / Раздел")]
		Категория_Назначение_Серия_КоличествоПолюсов_Раздел,
		/// <summary>
		/// The name within the НКУ and the pole count.
		/// </summary>
		[DefaultLocalizeValue("Наименование в составе НКУ")]
		НаименованиеВСоставеНКУ,
		[DefaultLocalizeValue("Количество полюсов")]
		PoleCount,
		/// <summary>
		/// Five yes/no captions, one for each kind of release: thermal, electromagnetic,
		/// electronic, differential and arc-fault.
		/// </summary>
		[DefaultLocalizeValue("Наличие теплового расцепителя")]
		НаличиеТепловогоРасцепителя,
		[DefaultLocalizeValue("Наличие электромагнитного расцепителя")]
		НаличиеЭлектромагнитногоРасцепителя,
		[DefaultLocalizeValue("Наличие электронного расцепителя")]
		НаличиеЭлектронногоРасцепителя,
		[DefaultLocalizeValue("Наличие дифференциального расцепителя")]
		НаличиеДифференциальногоРасцепителя,
		[DefaultLocalizeValue("Наличие расцепителя от дугового пробоя")]
		НаличиеРасцепителяОтДуговогоПробоя,
		/// <summary>
		/// The overload trip time tr is in seconds. The multiple for tr is per-unit.
		/// </summary>
		[DefaultLocalizeValue("Время срабатывания в зоне перегрузки tr, c")]
		ВремяСрабатыванияВЗонеПерегрузкиTr_C,
		[DefaultLocalizeValue("Кратность тока для времени tr, о.е.")]
		КратностьТокаДляВремениTr_О_е_,
		/// <summary>
		/// The caption for how the release setting is given. ПоКратности_Km_, ПоТоку_Im_ and
		/// ПоТипу_A_B_C_D____ further down use the same Km and Im symbols.
		/// </summary>
		[DefaultLocalizeValue("Способ задания уставки расцепителя")]
		СпособЗаданияУставкиРасцепителя,
		[DefaultLocalizeValue("Кратности уставки расцепителя Кm, о.е")]
		КратностиУставкиРасцепителяКm_О_е,
		[DefaultLocalizeValue("Токи уставки расцепителя Im, А")]
		ТокиУставкиРасцепителяIm_А,
		/// <summary>
		/// The trip characteristic type Tm, then the per-unit multiples and coefficients of its
		/// bounds.
		/// </summary>
		[DefaultLocalizeValue("Тип характеристики срабатывания расцепителя Tm")]
		ТипХарактеристикиСрабатыванияРасцепителяTm,
		[DefaultLocalizeValue("Кратность нижней границы, о.е.")]
		КратностьНижнейГраницы_о_е_,
		[DefaultLocalizeValue("Кратность верхней границы, о.е.")]
		КратностьВерхнейГраницы_о_е_,
		[DefaultLocalizeValue("Коэффициент гарантированного несрабатывания, о.е.")]
		КоэффициентГарантированногоНесрабатывания_О_е_,
		[DefaultLocalizeValue("Коэффициент гарантированного срабатывания, о.е.")]
		КоэффициентГарантированногоСрабатывания_О_е_,
		/// <summary>
		/// The short-circuit trip time tm, in seconds, and the I2t options for it.
		/// </summary>
		[DefaultLocalizeValue("Время срабатывания расцепителя в зоне КЗ tm, с")]
		ВремяСрабатыванияРасцепителяВЗонеКЗTm_С,
		[DefaultLocalizeValue("Наличие кратности тока для времени tm (для функции I2t)")]
		НаличиеКратностиТокаДляВремениTm_дляФункцииI2t_,
		[DefaultLocalizeValue("Кратность тока для времени tm (для функции I2t), о.е.")]
		КратностьТокаДляВремениTm_дляФункцииI2t__О_е_,
		/// <summary>
		/// The settings of the instantaneous release: the method, the multiples Ki, the currents Ii
		/// and the time ti.
		/// </summary>
		[DefaultLocalizeValue("Способ задания уставки мгновенного расцепителя")]
		СпособЗаданияУставкиМгновенногоРасцепителя,
		[DefaultLocalizeValue("Кратности уставки мгновенного расцепителя Ki, о.е.")]
		КратностиУставкиМгновенногоРасцепителяKi_О_е_,
		[DefaultLocalizeValue("Токи уставки мгновенного расцепителя Ii, о.е.")]
		ТокиУставкиМгновенногоРасцепителяIi_О_е_,
		[DefaultLocalizeValue("Время срабатывания мгновенного расцепителя ti, с")]
		ВремяСрабатыванияМгновенногоРасцепителяTi_С,
		/// <summary>
		/// The list of I∆ settings, in mA.
		/// </summary>
		[DefaultLocalizeValue("Токи уставок I∆, мА")]
		ТокиУставокI__МА,
		/// <summary>
		/// The pole resistance R and the reactance X, in milliohms.
		/// </summary>
		[DefaultLocalizeValue("Активное сопротивление полюса R, мОм")]
		АктивноеСопротивлениеПолюсаR_МОм,
		[DefaultLocalizeValue("Реактивное сопротивление полюса X, мОм")]
		РеактивноеСопротивлениеПолюсаX_МОм,
		/// <summary>
		/// "^2" is literal caret notation. Макс_СечениеПроводника further down is the same caption
		/// without a unit.
		/// </summary>
		[DefaultLocalizeValue("Макс. сечение проводника, мм^2")]
		Макс_СечениеПроводника_Мм_2,
		/// <summary>
		/// The module count with the 18 mm module width written into the text.
		/// </summary>
		[DefaultLocalizeValue("Количество модулей 18мм, шт")]
		КоличествоМодулей18мм_Шт,
		/// <summary>
		/// "Схема: " then the value, so "A" gives "Схема: A".
		/// </summary>
		[DefaultLocalizeValue("Схема: {0}")]
		Схема__0_,
		/// <summary>
		/// This is the first of the short device marks. Руб-к, Пред., Пуск., Част. преоб., Амп-р,
		/// Сч., Трансф. тока and Огр. перен. elsewhere use the same abbreviated style.
		/// </summary>
		[DefaultLocalizeValue("Авт.")]
		Авт_,
		/// <summary>
		/// The differential breaker and the plain circuit breaker as full names.
		/// </summary>
		[DefaultLocalizeValue("Дифференциальный автомат")]
		ДифференциальныйАвтомат,
		[DefaultLocalizeValue("Автоматический выключатель")]
		АвтоматическийВыключатель,
		/// <summary>
		/// Conversion messages with fixed text after "Конвертирование БД:". They take no format
		/// items.
		/// </summary>
		[DefaultLocalizeValue("Конвертирование БД: Светильник (блок аварийного питания)")]
		КонвертированиеБД_Светильник_Наличие_блока_аварийного_питиния,
		[DefaultLocalizeValue("Конвертирование БД: Автомат(коммутационные характеристики)")]
		КонвертированиеБД_Автомат_коммутационныеХарактеристики_,
		[DefaultLocalizeValue("Конвертирование БД: Автомат")]
		КонвертированиеБД_Автомат,
		/// <summary>
		/// Group names of the enclosures, compensation installations and transformer equipment.
		/// </summary>
		[DefaultLocalizeValue("Оболочки")]
		Оболочки,
		[DefaultLocalizeValue("Установки компенсации реактивной мощности")]
		УстановкиКомпенсацииРеактивнойМощности,
		[DefaultLocalizeValue("Трансформаторы, реакторы и УКРМ")]
		Трансформаторы_РеакторыИУКРМ,
		/// <summary>
		/// The reactive-power ratings in kVAr, for the whole installation and for one control step,
		/// plus the step count.
		/// </summary>
		[DefaultLocalizeValue("Номинальная мощность, кВАр")]
		НоминальнаяМощность_КВАр,
		[DefaultLocalizeValue("Номинальная мощность ступени регулирования, кВАр")]
		НоминальнаяМощностьСтупениРегулирования_КВАр,
		[DefaultLocalizeValue("Количество ступеней регулирования")]
		КоличествоСтупенейРегулирования,
		[DefaultLocalizeValue("Приборы управления")]
		ПриборыУправления,
		/// <summary>
		/// The short mark "ПК." ends with a period.
		/// </summary>
		[DefaultLocalizeValue("ПК.")]
		ПК_,
		/// <summary>
		/// Power losses, in watts.
		/// </summary>
		[DefaultLocalizeValue("Потери мощности, Вт")]
		ПотериМощности_Вт,
		/// <summary>
		/// The device type and the mounting-rail type. The texts 35х7.5 and 35х15 further down are
		/// rail sizes.
		/// </summary>
		[DefaultLocalizeValue("Тип аппарата")]
		ТипАппарата,
		[DefaultLocalizeValue("Тип монтажной рейки")]
		ТипМонтажнойРейки,
		/// <summary>
		/// The front part and the inner part each get a size type plus height, width, diameter and
		/// depth in mm.
		/// </summary>
		[DefaultLocalizeValue("Габаритный тип")]
		ГабаритныйТип,
		[DefaultLocalizeValue("Габаритный тип фасадной части")]
		ГабаритныйТипФасаднойЧасти,
		[DefaultLocalizeValue("Высота фасадной части, мм")]
		ВысотаФасаднойЧасти_Мм,
		[DefaultLocalizeValue("Ширина фасадной части, мм")]
		ШиринаФасаднойЧасти_Мм,
		[DefaultLocalizeValue("Диаметр фасадной части, мм")]
		ДиаметрФасаднойЧасти_Мм,
		[DefaultLocalizeValue("Глубина фасадной части, мм")]
		ГлубинаФасаднойЧасти_Мм,
		[DefaultLocalizeValue("Габаритный тип внутренней части")]
		ГабаритныйТипВнутреннейЧасти,
		[DefaultLocalizeValue("Высота внутренней части, мм")]
		ВысотаВнутреннейЧасти_Мм,
		[DefaultLocalizeValue("Ширина внутренней части, мм")]
		ШиринаВнутреннейЧасти_Мм,
		[DefaultLocalizeValue("Диаметр внутренней части, мм")]
		ДиаметрВнутреннейЧасти_Мм,
		[DefaultLocalizeValue("Глубина внутренней части, мм")]
		ГлубинаВнутреннейЧасти_Мм,
		/// <summary>
		/// The accuracy class, the meter type and the short meter mark "Сч.".
		/// </summary>
		[DefaultLocalizeValue("Класс точности")]
		КлассТочности,
		[DefaultLocalizeValue("Тип счетчика")]
		ТипСчетчика,
		[DefaultLocalizeValue("Сч.")]
		Сч_,
		/// <summary>
		/// A changeover switch, then the group of two-way changeover switches.
		/// </summary>
		[DefaultLocalizeValue("Переключатель")]
		Переключатель,
		[DefaultLocalizeValue("Переключатели на два направления")]
		ПереключателиНаДваНаправления,
		/// <summary>
		/// The text holds an opening bracket with no closing one. The closing brackets appear in
		/// the _1Ф_ and _3Ф_ texts, so translations should keep the bracket characters where they
		/// are.
		/// </summary>
		[DefaultLocalizeValue("[П")]
		_П,
		/// <summary>
		/// Each of these texts is one letter followed by a hyphen, with no space. A piece joined
		/// directly after one of them follows the hyphen with no gap.
		/// </summary>
		[DefaultLocalizeValue("С-")]
		С_,
		[DefaultLocalizeValue("О-")]
		О_,
		[DefaultLocalizeValue("В-")]
		В_,
		[DefaultLocalizeValue("А-")]
		А_,
		/// <summary>
		/// The text ends in "мм2". МаксимальноеСечениеПодключаемогоПроводника_Мм_2 further down has
		/// the same words with "мм^2" and is a separate key.
		/// </summary>
		[DefaultLocalizeValue("Максимальное сечение подключаемого проводника, мм2")]
		МаксимальноеСечениеПодключаемогоПроводника_Мм2,
		/// <summary>
		/// The current-transformer group and the rated primary current of the CT.
		/// </summary>
		[DefaultLocalizeValue("Трансформаторы тока")]
		ТрансформаторыТока,
		[DefaultLocalizeValue("Номинальный ток первичной обмотки ТТ, А")]
		НоминальныйТокПервичнойОбмоткиТТ_А,
		/// <summary>
		/// The active and inductive resistance, in milliohms.
		/// </summary>
		[DefaultLocalizeValue("Активное сопротивление, мОм")]
		АктивноеСопротивление_МОм,
		[DefaultLocalizeValue("Индуктивное сопротивление, мОм")]
		ИндуктивноеСопротивление_МОм,
		/// <summary>
		/// The short and the full name of the current transformer.
		/// </summary>
		[DefaultLocalizeValue("Трансф. тока")]
		Трансф_Тока,
		[DefaultLocalizeValue("Трансформатор тока")]
		ТрансформаторТока,
		/// <summary>
		/// The feeder, its name and its properties.
		/// </summary>
		[DefaultLocalizeValue("Фидер")]
		Фидер,
		[DefaultLocalizeValue("Имя фидера")]
		ИмяФидера,
		[DefaultLocalizeValue("Свойства фидера")]
		СвойстваФидера,
		/// <summary>
		/// The text ends with a closing bracket and a space and contains no opening bracket. _3Ф_
		/// below has the same shape.
		/// </summary>
		[DefaultLocalizeValue("1Ф] ")]
		_1Ф_,
		[DefaultLocalizeValue("3Ф] ")]
		_3Ф_,
		/// <summary>
		/// More short device marks, each ending in a hyphenated or abbreviated form.
		/// </summary>
		[DefaultLocalizeValue("Руб-к")]
		Руб_к,
		[DefaultLocalizeValue("Пред.")]
		Пред_,
		[DefaultLocalizeValue("Пуск.")]
		Пуск_,
		[DefaultLocalizeValue("Част. преоб.")]
		Част_Преоб_,
		/// <summary>
		/// The command caption for adding equipment.
		/// </summary>
		[DefaultLocalizeValue("Добавить оборудование")]
		ДобавитьОборудование,
		/// <summary>
		/// There is no space after the colon, unlike ConvertStandartBoards, so 7 gives
		/// "Конвертирование фидеров:7".
		/// </summary>
		[DefaultLocalizeValue("Конвертирование фидеров:{0}")]
		КонвертированиеФидеров__0_,
		[DefaultLocalizeValue("Доп. оборудование КА")]
		Доп_ОборудованиеКА,
		/// <summary>
		/// The caption for a user-defined device type, abbreviated with periods.
		/// </summary>
		[DefaultLocalizeValue("Польз. тип устройства")]
		Польз_ТипУстройства,
		[DefaultLocalizeValue("Частотные преобразователи")]
		ЧастотныеПреобразователи,
		/// <summary>
		/// The same caption as Макс_СечениеПроводника_Мм_2 but with no unit.
		/// </summary>
		[DefaultLocalizeValue("Макс. сечение проводника")]
		Макс_СечениеПроводника,
		/// <summary>
		/// The parentheses and slash are literal. The plural, formatted and folder texts for АВР
		/// boards further down use the same wording.
		/// </summary>
		[DefaultLocalizeValue("Шкаф АВР (Тип ШО/ШД)")]
		ШкафАВР_ТипШО_ШД_,
		/// <summary>
		/// "\\" in the literal is a single backslash in the text, splitting it into two levels:
		/// "Распределительные устройства" and "Шкафы АВР". Translations should keep the backslash.
		/// </summary>
		[DefaultLocalizeValue("Распределительные устройства\\Шкафы АВР")]
		РаспределительныеУстройства_ШкафыАВР,
		[DefaultLocalizeValue("Наличие АВР")]
		НаличиеАВР,
		[DefaultLocalizeValue("Шкаф АВР")]
		ШкафАВР,
		/// <summary>
		/// There is no space after the colon, like КонвертированиеФидеров__0_.
		/// </summary>
		[DefaultLocalizeValue("Конвертирование шкафов АВР:{0}")]
		КонвертированиеШкафовАВР__0_,
		[DefaultLocalizeValue("Шкафы АВР")]
		ШкафыАВР,
		[DefaultLocalizeValue("Рубильники")]
		Рубильники,
		/// <summary>
		/// The abbreviation alone, with no expansion in the text.
		/// </summary>
		[DefaultLocalizeValue("УЗДП")]
		УЗДП,
		/// <summary>
		/// The rated conditional short-circuit current Icm, in kA.
		/// </summary>
		[DefaultLocalizeValue("Номинальный условный ток короткого замыкания, Icm, кА")]
		НоминальныйУсловныйТокКороткогоЗамыкания_Icm_КА,
		/// <summary>
		/// Five body shapes. The two cone texts differ only in whether the apex is at the top or
		/// the bottom.
		/// </summary>
		[DefaultLocalizeValue("Параллелепипед")]
		Параллелепипед,
		[DefaultLocalizeValue("Цилиндр")]
		Цилиндр,
		[DefaultLocalizeValue("Конус (вершина сверху)")]
		Конус_вершинаСверху_,
		[DefaultLocalizeValue("Конус (вершина снизу)")]
		Конус_вершинаСнизу_,
		[DefaultLocalizeValue("Сфера")]
		Сфера,
		/// <summary>
		/// The escaped backslash leaves one backslash between "Электроприемники" and "Светильники",
		/// splitting the text into two levels.
		/// </summary>
		[DefaultLocalizeValue("Электроприемники\\Светильники")]
		Электроприемники_Светильники,
		/// <summary>
		/// The losses in the ПРА in watts, and the luminous efficiency as a per-unit value.
		/// </summary>
		[DefaultLocalizeValue("Потери в ПРА, Вт")]
		ПотериВПРА_Вт,
		[DefaultLocalizeValue("Cветовой КПД, о.е.")]
		CветовойКПД_О_е_,
		/// <summary>
		/// The design of the light source and the group caption for lamp parameters.
		/// </summary>
		[DefaultLocalizeValue("Конструкция источника света")]
		КонструкцияИсточникаСвета,
		[DefaultLocalizeValue("Параметры ламп")]
		ПараметрыЛамп,
		/// <summary>
		/// A long help sentence whose member name is the whole sentence with the punctuation turned
		/// into underscores. The type name it quotes at its end is literal text inside this string.
		/// </summary>
		[DefaultLocalizeValue("Наличие ламп как отдельного типового конструктива изделия. Если лампы (например светодиоды) встроены в светильник и поставляются с ним как цельный конструктив изделия, то необходимо задать тип - Лампы как часть конструкции")]
		НаличиеЛампКакОтдельногоТиповогоКонструктиваИзделия_ЕслиЛампы_напримерСветодиоды_ВстроеныВСветильникИПоставляютсяСНимКакЦельныйКонструктивИзделия_ТоНеобходимоЗадатьТип_ЛампыКакЧастьКонструкции,
		[DefaultLocalizeValue("Тип источника света")]
		ТипИсточникаСвета,
		/// <summary>
		/// The luminous flux in lumens, normal and in emergency mode.
		/// </summary>
		[DefaultLocalizeValue("Световой поток, лм")]
		СветовойПоток_Лм,
		[DefaultLocalizeValue("Световой поток в аварийном режиме, лм")]
		Световой_поток_в_аварийном_режиме_лм,
		/// <summary>
		/// The base type and the type of lamps used.
		/// </summary>
		[DefaultLocalizeValue("Тип цоколя")]
		ТипЦоколя,
		[DefaultLocalizeValue("Тип используемых ламп")]
		ТипИспользуемыхЛамп,
		/// <summary>
		/// The lamp counts for emergency mode and in total.
		/// </summary>
		[DefaultLocalizeValue("Количество ламп, работающих в аварийном режиме")]
		Количество_ламп_в_аварийном_режиме,
		[DefaultLocalizeValue("Количество ламп")]
		КоличествоЛамп,
		[DefaultLocalizeValue("Таблица Ки")]
		ТаблицаКи,
		/// <summary>
		/// The parentheses of the text become underscores in the name.
		/// </summary>
		[DefaultLocalizeValue("КСС (точечный метод)")]
		КСС_точечныйМетод_,
		[DefaultLocalizeValue("Максимальное сечение подключаемого проводника, мм^2")]
		МаксимальноеСечениеПодключаемогоПроводника_Мм_2,
		/// <summary>
		/// The commands that load Ки from the old database and that import ies files.
		/// </summary>
		[DefaultLocalizeValue("Задать Ки из старой БД")]
		ЗадатьКиИзСтаройБД,
		[DefaultLocalizeValue("Импортировать данные из файлов ies")]
		ИмпортироватьДанныеИзФайловIes,
		[DefaultLocalizeValue("Стандартные")]
		Стандартные,
		[DefaultLocalizeValue("Конвертирование БД: КСС")]
		КонвертированиеБД_КСС,
		/// <summary>
		/// The group of fixture accessories, followed by its items: grilles, shutters, filters,
		/// pictograms, starters and ПРА.
		/// </summary>
		[DefaultLocalizeValue("Доп. оборудование светильников")]
		Доп_ОборудованиеСветильников,
		[DefaultLocalizeValue("Решетки")]
		Решетки,
		[DefaultLocalizeValue("Шторки")]
		Шторки,
		[DefaultLocalizeValue("Светофильтры")]
		Светофильтры,
		[DefaultLocalizeValue("Пиктограммы")]
		Пиктограммы,
		[DefaultLocalizeValue("Стартеры")]
		Стартеры,
		[DefaultLocalizeValue("ПРА")]
		ПРА,
		/// <summary>
		/// The surge limiters: the maximum operating voltage Uc in V, and the discharge currents In
		/// and Imax in kA.
		/// </summary>
		[DefaultLocalizeValue("Ограничители перенапряжения")]
		ОграничителиПеренапряжения,
		[DefaultLocalizeValue("Максимальное рабочее напряжение Uc, В")]
		МаксимальноеРабочееНапряжениеUc_В,
		[DefaultLocalizeValue("Номинальный разрядный ток In, кА")]
		НоминальныйРазрядныйТокIn_КА,
		[DefaultLocalizeValue("Максимальный разрядный ток Imax, кА")]
		МаксимальныйРазрядныйТокImax_КА,
		/// <summary>
		/// The short and the full name of the surge limiter.
		/// </summary>
		[DefaultLocalizeValue("Огр. перен.")]
		Огр_Перен_,
		[DefaultLocalizeValue("Ограничитель перенапряжения")]
		ОграничительПеренапряжения,
		[DefaultLocalizeValue("Количество кнопок")]
		КоличествоКнопок,
		/// <summary>
		/// The reactor group and its ratings: losses in kW, withstand currents in kA and the time
		/// in seconds.
		/// </summary>
		[DefaultLocalizeValue("Реакторы")]
		Реакторы,
		[DefaultLocalizeValue("Потери активной мощности, кВт")]
		ПотериАктивнойМощности_КВт,
		[DefaultLocalizeValue("Ток динамической стойкости, кА")]
		ТокДинамическойСтойкости_КА,
		[DefaultLocalizeValue("Ток термической стойкости, кА")]
		ТокТермическойСтойкости_КА,
		/// <summary>
		/// The parentheses of the text become underscores in the name.
		/// </summary>
		[DefaultLocalizeValue("Время (для тока термической стойкости), с")]
		Время_дляТокаТермическойСтойкости__С,
		[DefaultLocalizeValue("Активное сопротивление R, мОм")]
		АктивноеСопротивлениеR_МОм,
		[DefaultLocalizeValue("Реактивное сопротивление X, мОм")]
		РеактивноеСопротивлениеX_МОм,
		[DefaultLocalizeValue("Реактор")]
		Реактор,
		/// <summary>
		/// The fuse group, the fuse-link setting in A and the breaking capacity in kA.
		/// </summary>
		[DefaultLocalizeValue("Предохранители")]
		Предохранители,
		[DefaultLocalizeValue("Уставка плавкой вставки, А")]
		УставкаПлавкойВставки_А,
		[DefaultLocalizeValue("Предельная коммутационная способность, кА")]
		ПредельнаяКоммутационнаяСпособность_КА,
		[DefaultLocalizeValue("Розетка")]
		Розетка,
		/// <summary>
		/// This is another opening bracket without a closing one, like _П.
		/// </summary>
		[DefaultLocalizeValue("[Р")]
		_Р,
		/// <summary>
		/// A single letter О with no hyphen, unlike the С-, О-, В-, А- pieces above.
		/// </summary>
		[DefaultLocalizeValue("О")]
		О,
		/// <summary>
		/// The number of socket parts and the presence of earthing contacts.
		/// </summary>
		[DefaultLocalizeValue("Кол-во розеточных частей")]
		Кол_воРозеточныхЧастей,
		[DefaultLocalizeValue("Наличие заземляющих контактов")]
		НаличиеЗаземляющихКонтактов,
		[DefaultLocalizeValue("Доп. оборудование ЭУИ")]
		Доп_ОборудованиеЭУИ,
		[DefaultLocalizeValue("Количество постов")]
		КоличествоПостов,
		/// <summary>
		/// The group of starters, contactors and relays, with In in A and the coil voltage in V.
		/// </summary>
		[DefaultLocalizeValue("Пускатели, контакторы и реле")]
		Пускатели_КонтакторыИРеле,
		[DefaultLocalizeValue("Номинальный ток In, А")]
		НоминальныйТокIn_А,
		[DefaultLocalizeValue("Напряжение катушки управления, В")]
		НапряжениеКатушкиУправления_В,
		[DefaultLocalizeValue("Тип пускателя или контактора")]
		ТипПускателяИлиКонтактора,
		[DefaultLocalizeValue("Тип реле")]
		ТипРеле,
		/// <summary>
		/// The counts of NO and NC contacts, written as the Russian abbreviations НО and НЗ.
		/// </summary>
		[DefaultLocalizeValue("Количество НО контактов")]
		КоличествоНОКонтактов,
		[DefaultLocalizeValue("Количество НЗ контактов")]
		КоличествоНЗКонтактов,
		[DefaultLocalizeValue("Выключатель")]
		Выключатель,
		/// <summary>
		/// This is another opening bracket without a closing one, like _П.
		/// </summary>
		[DefaultLocalizeValue("[В")]
		_В,
		/// <summary>
		/// The key count and the pole count of a switch.
		/// </summary>
		[DefaultLocalizeValue("Кол-во клавиш")]
		Кол_воКлавиш,
		[DefaultLocalizeValue("Кол-во полюсов, шт")]
		Кол_воПолюсов_Шт,
		/// <summary>
		/// The voltmeter group, the upper end of the range in V and the single voltmeter.
		/// </summary>
		[DefaultLocalizeValue("Вольтметры")]
		Вольтметры,
		[DefaultLocalizeValue("Верхний предел диапазона измерения, В")]
		ВерхнийПределДиапазонаИзмерения_В,
		[DefaultLocalizeValue("Вольтметр")]
		Вольтметр,
		/// <summary>
		/// Three keys for one heading: plain, with {0} after a space, and with {0} in parentheses.
		/// Argument A gives "Коэффициенты использования A" and "Коэффициенты использования (A)".
		/// </summary>
		[DefaultLocalizeValue("Коэффициенты использования")]
		КоэффициентыИспользования,
		[DefaultLocalizeValue("Коэффициенты использования {0}")]
		КоэффициентыИспользования_0_,
		[DefaultLocalizeValue("Коэффициенты использования ({0})")]
		КоэффициентыИспользования__0__,
		/// <summary>
		/// Single and double, followed by the output count.
		/// </summary>
		[DefaultLocalizeValue("Одинарный")]
		Одинарный,
		[DefaultLocalizeValue("Двойной")]
		Двойной,
		[DefaultLocalizeValue("Количество выходов")]
		КоличествоВыходов,
		/// <summary>
		/// Two items, with the first before the colon and the second after it and a space: 1 and X
		/// give "Реактор 1: X". Реактор__0_ further down takes one item.
		/// </summary>
		[DefaultLocalizeValue("Реактор {0}: {1}")]
		Реактор_0___1_,
		/// <summary>
		/// Five mounting styles: stationary, withdrawable, wall-hung, floor-standing and flush.
		/// </summary>
		[DefaultLocalizeValue("Стационарный")]
		Стационарный,
		[DefaultLocalizeValue("Выдвижной")]
		Выдвижной,
		[DefaultLocalizeValue("Навесной")]
		Навесной,
		[DefaultLocalizeValue("Напольный")]
		Напольный,
		[DefaultLocalizeValue("Утопленный")]
		Утопленный,
		/// <summary>
		/// The consumer duty roles. The parentheses of each text belong to it.
		/// </summary>
		[DefaultLocalizeValue("Рабочий (работает всегда)")]
		РабочийВсегда,
		[DefaultLocalizeValue("Рабочий (отключается при технологической аварии)")]
		РабочийОтключается,
		[DefaultLocalizeValue("Аварийный (включается при технологической аварии)")]
		АварийныйВключаетсяПриАварии,
		[DefaultLocalizeValue("Резервный")]
		Резервный,
		/// <summary>
		/// The three operating regimes: continuous, periodic and short-time.
		/// </summary>
		[DefaultLocalizeValue("Длительный")]
		Длительный,
		[DefaultLocalizeValue("Периодический")]
		Периодический,
		[DefaultLocalizeValue("Кратковременный")]
		Кратковременный,
		/// <summary>
		/// The feeder and trunk lines up to 1000 V.
		/// </summary>
		[DefaultLocalizeValue("Питающий до 1000 В")]
		ПитающийДо1000В,
		[DefaultLocalizeValue("Магистральный до 1000 В")]
		МагистральныйДо1000В,
		/// <summary>
		/// Alternating and direct current.
		/// </summary>
		[DefaultLocalizeValue("Переменный")]
		Переменный,
		[DefaultLocalizeValue("Постоянный")]
		Постоянный,
		/// <summary>
		/// The square-bracket tags are literal. [IN] and [in] differ only in case and belong to
		/// different texts.
		/// </summary>
		[DefaultLocalizeValue("[OUT] Блок отходящих линий")]
		_OUT_БлокОтходящихЛиний,
		[DefaultLocalizeValue("[IN] Блок ввода")]
		_IN_БлокВвода,
		[DefaultLocalizeValue("[in] Блок ввода присоединений")]
		_in_БлокВводаПрисоединений,
		/// <summary>
		/// The box kinds, with equipment, for motor control, and for heater and lighting control.
		/// </summary>
		[DefaultLocalizeValue("Ящик с аппаратурой")]
		ЯщикСАппаратурой,
		[DefaultLocalizeValue("Ящик управления электродвигателями")]
		ЯщикУправленияЭлектродвигателями,
		[DefaultLocalizeValue("Ящик управления нагревателями и освещением")]
		ЯщикУправленияНагревателямиИОсвещением,
		/// <summary>
		/// These texts start in lower case while the member names are capitalised.
		/// </summary>
		[DefaultLocalizeValue("однопроволочный")]
		Однопроволочный,
		[DefaultLocalizeValue("многопроволочный")]
		Многопроволочный,
		/// <summary>
		/// The side of cable entry: from above, from below, or both.
		/// </summary>
		[DefaultLocalizeValue("Cверху")]
		Cверху,
		[DefaultLocalizeValue("Cнизу")]
		Cнизу,
		[DefaultLocalizeValue("Cнизу и сверху")]
		CнизуИСверху,
		/// <summary>
		/// The two ways of connecting a meter: directly into the power circuit, or through a
		/// current transformer.
		/// </summary>
		[DefaultLocalizeValue("Непосредственно в силовую цепь")]
		НепосредственноВСиловуюЦепь,
		[DefaultLocalizeValue("Через трансформатор тока")]
		ЧерезТрансформаторТока,
		/// <summary>
		/// The mounting options: rail, plate, or either.
		/// </summary>
		[DefaultLocalizeValue("Монтажная рейка")]
		МонтажнаяРейка,
		[DefaultLocalizeValue("Монтажная плата")]
		МонтажнаяПлата,
		[DefaultLocalizeValue("Монтажная рейка или плата")]
		МонтажнаяРейкаИлиПлата,
		/// <summary>
		/// The meter kinds for active, reactive and combined energy.
		/// </summary>
		[DefaultLocalizeValue("Счетчик активной энергии")]
		СчетчикАктивнойЭнергии,
		[DefaultLocalizeValue("Счетчик реактивной энергии")]
		СчетчикРеактивнойЭнергии,
		[DefaultLocalizeValue("Счетчик комплексный")]
		СчетчикКомплексный,
		/// <summary>
		/// Three load categories: apartments, lighting and power.
		/// </summary>
		[DefaultLocalizeValue("Квартиры")]
		Квартиры,
		[DefaultLocalizeValue("Освещение")]
		Освещение,
		[DefaultLocalizeValue("Сила")]
		Сила,
		/// <summary>
		/// The placement options: inside the board, on the front, or on the device.
		/// </summary>
		[DefaultLocalizeValue("Внутрь шкафа")]
		ВнутрьШкафа,
		[DefaultLocalizeValue("На фасад")]
		НаФасад,
		[DefaultLocalizeValue("На аппарат")]
		НаАппарат,
		/// <summary>
		/// The abbreviations осв., вкл. and выкл. are part of the texts.
		/// </summary>
		[DefaultLocalizeValue("Аварийное осв. (нормально вкл.)")]
		АварийноеОсв__нормальноВкл__,
		[DefaultLocalizeValue("Аварийное осв. (нормально выкл.)")]
		АварийноеОсв__нормальноВыкл__,
		[DefaultLocalizeValue("Ремонтное освещение")]
		РемонтноеОсвещение,
		/// <summary>
		/// An identifier cannot start with a digit or contain a dot, so the name gets a leading
		/// underscore and an underscore in place of the dot.
		/// </summary>
		[DefaultLocalizeValue("35х7.5")]
		_35х7_5,
		[DefaultLocalizeValue("35х15")]
		_35х15,
		/// <summary>
		/// The starter circuits: reversing, non-reversing and star-delta.
		/// </summary>
		[DefaultLocalizeValue("Реверсивный")]
		Реверсивный,
		[DefaultLocalizeValue("Нереверсивный")]
		Нереверсивный,
		[DefaultLocalizeValue("Звезда-треугольник")]
		Звезда_треугольник,
		/// <summary>
		/// The text is lower case, "местное".
		/// </summary>
		[DefaultLocalizeValue("местное")]
		Местное,
		/// <summary>
		/// The consumer kinds: the abbreviated induction motor, the heater and the complex ЭП.
		/// </summary>
		[DefaultLocalizeValue("Асинх. двигатель")]
		Асинх_Двигатель,
		[DefaultLocalizeValue("Нагреватель")]
		Нагреватель,
		[DefaultLocalizeValue("Комплексный ЭП")]
		КомплексныйЭП,
		/// <summary>
		/// The small and the full-size board.
		/// </summary>
		[DefaultLocalizeValue("Щиток")]
		Щиток,
		[DefaultLocalizeValue("Щит")]
		Щит,
		/// <summary>
		/// The panel kinds, for input and sectioning and for outgoing lines.
		/// </summary>
		[DefaultLocalizeValue("Панель ввода и секционирования")]
		ПанельВводаИСекционирования,
		[DefaultLocalizeValue("Панель отходящих линий")]
		ПанельОтходящихЛиний,
		[DefaultLocalizeValue("I особая")]
		IОсобая,
		[DefaultLocalizeValue("Обычное")]
		Обычное,
		/// <summary>
		/// The combustible and non-combustible options, both in lower case.
		/// </summary>
		[DefaultLocalizeValue("горючая")]
		Горючая,
		[DefaultLocalizeValue("негорючая")]
		Негорючая,
		/// <summary>
		/// The two references for height: zero of the building and zero of the floor.
		/// </summary>
		[DefaultLocalizeValue("Относительно 0 здания (объекта)")]
		Относительно0Здания_объекта_,
		[DefaultLocalizeValue("Относительно 0 этажа (отметки)")]
		Относительно0Этажа_отметки_,
		/// <summary>
		/// The kit captions, followed by the НКУ accessories and the РУ itself.
		/// </summary>
		[DefaultLocalizeValue("Комплектации РУ")]
		КомплектацииРУ,
		[DefaultLocalizeValue("Комплектации")]
		Комплектации,
		[DefaultLocalizeValue("Комплектация РУ")]
		КомплектацияРУ,
		[DefaultLocalizeValue("Доп. оборудование НКУ")]
		Доп_ОборудованиеНКУ,
		[DefaultLocalizeValue("РУ")]
		РУ,
		/// <summary>
		/// Nine board accessory groups: doors, inner doors, plates, mounting posts, rails, chassis,
		/// roofs, plinths and air conditioners.
		/// </summary>
		[DefaultLocalizeValue("Двери")]
		Двери,
		[DefaultLocalizeValue("Внутренние двери")]
		ВнутренниеДвери,
		[DefaultLocalizeValue("Пластины")]
		Пластины,
		[DefaultLocalizeValue("Стойки монтажные")]
		СтойкиМонтажные,
		[DefaultLocalizeValue("Рейки")]
		Рейки,
		[DefaultLocalizeValue("Шасси")]
		Шасси,
		[DefaultLocalizeValue("Крыши")]
		Крыши,
		[DefaultLocalizeValue("Цоколи")]
		Цоколи,
		[DefaultLocalizeValue("Кондиционеры")]
		Кондиционеры,
		/// <summary>
		/// The line roles, distribution and supply, then the lighting and socket line kinds.
		/// </summary>
		[DefaultLocalizeValue("Распределительный")]
		Распределительный,
		[DefaultLocalizeValue("Питающий")]
		Питающий,
		[DefaultLocalizeValue("Рабочего освещения и/или розеточной сети")]
		РабочегоОсвещенияИ_илиРозеточнойСети,
		[DefaultLocalizeValue("Аварийного освещения")]
		АварийногоОсвещения,
		/// <summary>
		/// The "+" in the text becomes an underscore in the name.
		/// </summary>
		[DefaultLocalizeValue("Трансформатор + кабели")]
		Трансформатор_Кабели,
		[DefaultLocalizeValue("Сопротивления")]
		Сопротивления,
		/// <summary>
		/// The levels of an РУ in the network. The second text adds its connection to a transformer
		/// in parentheses.
		/// </summary>
		[DefaultLocalizeValue("РУ верхнего уровня")]
		РУВерхнегоУровня,
		[DefaultLocalizeValue("РУ верхнего уровня сети(подключенное к трансформатору)")]
		РУВерхнегоУровня_СетиТрансформатор,
		[DefaultLocalizeValue("Промежуточное РУ")]
		ПромежуточноеРУ,
		/// <summary>
		/// Outgoing groups, then the command that creates a schematic diagram.
		/// </summary>
		[DefaultLocalizeValue("Отходящие группы")]
		ОтходящиеГруппы,
		[DefaultLocalizeValue("Создать принципиальную схему")]
		СоздатьПринципиальнуюСхему,
		[DefaultLocalizeValue("Тип здания (Т7.11)")]
		ТипЗдания_Т6_11_,
		/// <summary>
		/// The option to count the real power of apartment consumers.
		/// </summary>
		[DefaultLocalizeValue("Учитывать реальную мощность электроприемников квартир")]
		УчитыватьРеальнуюМощностьЭлектроприемниковКвартир,
		/// <summary>
		/// The demand factor Кс as a per-unit value. The next two texts refer to НТП-96.
		/// </summary>
		[DefaultLocalizeValue("Коэффициент спроса Кс, о.е.")]
		КоэффициентСпросаКс_О_е_,
		[DefaultLocalizeValue("НТП-96")]
		НТП_96,
		[DefaultLocalizeValue("Коэффициент спроса по п.3.81 НТП-96")]
		КоэффициентСпросаПоП_3_81НТП_96,
		/// <summary>
		/// The caption for how the upstream network is given. The transformer, cable and length
		/// captions follow it.
		/// </summary>
		[DefaultLocalizeValue("Способ задания параметров вышестоящей сети")]
		СпособЗаданияПараметровВышещтоящейСети,
		[DefaultLocalizeValue("Трансформатор")]
		Трансформатор,
		[DefaultLocalizeValue("Кабель")]
		Кабель,
		[DefaultLocalizeValue("Кабели")]
		Кабели,
		[DefaultLocalizeValue("Длина кабеля, м")]
		ДлинаКабеля_М,
		/// <summary>
		/// The system reactance Xc, in milliohms.
		/// </summary>
		[DefaultLocalizeValue("Реактивное сопротивление системы Xc, мОм")]
		РеактивноеСопротивление_Системы_МОм,
		/// <summary>
		/// R1, X1, R0 and X0 each sit next to the long caption of the same quantity. The 1 goes
		/// with positive sequence and the 0 with zero sequence, as the long texts state.
		/// </summary>
		[DefaultLocalizeValue("R1, мОм")]
		R1_МОм,
		[DefaultLocalizeValue("Система")]
		Система,
		/// <summary>
		/// One value is packed between "=" and the unit with no spaces, so 10.5 gives
		/// "Uср.ВН=10.5кВ". The member name has no {0} marker, yet the text needs one argument.
		/// </summary>
		[DefaultLocalizeValue("Uср.ВН={0}кВ")]
		Uср_ВН_кВ,
		[DefaultLocalizeValue("Uср.НН={0}кВ")]
		Uср_НН_кВ,
		/// <summary>
		/// Like the voltages above: 12 gives "Iкз.ВН=12кА".
		/// </summary>
		[DefaultLocalizeValue("Iкз.ВН={0}кА")]
		Iкз_ВН_кА,
		[DefaultLocalizeValue("Удельное активное сопротивление прямой последовательности, мОм")]
		УдельноеАктивноеСопротивлениеПрямойПоследовательности_МОм,
		[DefaultLocalizeValue("X1, мОм")]
		X1_МОм,
		[DefaultLocalizeValue("Удельное реактивное сопротивление прямой последовательности, мОм")]
		УдельноеРеактивноеСопротивлениеПрямойПоследовательности_МОм,
		[DefaultLocalizeValue("R0, мОм")]
		R0_МОм,
		[DefaultLocalizeValue("Удельное активное сопротивление нулевой последовательности, мОм")]
		УдельноеАктивноеСопротивлениеНулевойПоследовательности_МОм,
		[DefaultLocalizeValue("X0, мОм")]
		X0_МОм,
		[DefaultLocalizeValue("Удельное реактивное сопротивление нулевой последовательности, мОм")]
		УдельноеРеактивноеСопротивлениеНулевойПоследовательности_МОм,
		/// <summary>
		/// The total specific impedance of the phase-zero loop. The Z/3 captions further down take
		/// one third of it.
		/// </summary>
		[DefaultLocalizeValue("Полное удельное сопротивление петли фаза-ноль, мОм")]
		ПолноеУдельноеСопротивлениеПетлиФаза_ноль_МОм,
		/// <summary>
		/// Three voltage-drop captions in percent: additional, calculated and total from above.
		/// </summary>
		[DefaultLocalizeValue("Дополнительная ∆U сверху, %")]
		DUUpAdditional,
		[DefaultLocalizeValue("Расчетная ∆U сверху, %")]
		DUUpCalculated,
		[DefaultLocalizeValue("∆U сверху, %")]
		_UСверху__,
		/// <summary>
		/// The angle brackets are literal and are not format items, so formatting leaves "&lt;№
		/// фидера&gt;" untouched.
		/// </summary>
		[DefaultLocalizeValue("гр <№ фидера>")]
		Гр_номер_фидера,
		[DefaultLocalizeValue("Сек <№ фидера>")]
		Сек_номер_фидера,
		[DefaultLocalizeValue("Ввод <№ фидера>")]
		Ввод_номер_фидера,
		/// <summary>
		/// The block-board group, its (Электрика) name and its one-item title.
		/// </summary>
		[DefaultLocalizeValue("Блочные шкафы")]
		БлочныеШкафы,
		[DefaultLocalizeValue("Шкаф блочный (Электрика)")]
		ШкафБлочный_Электрика_,
		[DefaultLocalizeValue("Блочный шкаф: {0}")]
		БлочныйШкаф__0_,
		/// <summary>
		/// The value is shown in metres, while H__0_Мм_ shows the same kind of height in
		/// millimetres. A height shown here as 2.5 would read 2500 in the mm form.
		/// </summary>
		[DefaultLocalizeValue("H = {0} м.")]
		H__0_м_,
		/// <summary>
		/// The two listing purposes: for information and for ordering.
		/// </summary>
		[DefaultLocalizeValue("Для информации")]
		ДляИнформации,
		[DefaultLocalizeValue("Для заказа")]
		ДляЗаказа,
		[DefaultLocalizeValue("Структура шкафа")]
		СтруктураШкафа,
		/// <summary>
		/// Texts ending in "(Электрика)" have member names ending in _Электрика_, with the
		/// parentheses turned into underscores.
		/// </summary>
		[DefaultLocalizeValue("Шкаф (Электрика)")]
		Шкаф_Электрика_,
		[DefaultLocalizeValue("Шкаф: {0}")]
		Шкаф__0_,
		/// <summary>
		/// The option that shows the contents under an РУ, then the two structure captions.
		/// </summary>
		[DefaultLocalizeValue("Отображать состав под РУ")]
		ОтображатьСоставПодРУ,
		[DefaultLocalizeValue("Структура РУ для информации")]
		СтруктураРУДляИнформации,
		[DefaultLocalizeValue("Структура РУ для заказа")]
		СтруктураРУДляЗаказа,
		/// <summary>
		/// The command that adds a block, followed by the captions for complex boards.
		/// </summary>
		[DefaultLocalizeValue("Добавить блок")]
		ДобавитьБлок,
		[DefaultLocalizeValue("Комплексные шкафы")]
		КомплексныеШкафы,
		[DefaultLocalizeValue("Комплексные РУ")]
		КомплексныеРУ,
		[DefaultLocalizeValue("Комплексный шкаф (Электрика)")]
		КомплексныйШкаф_Электрика_,
		/// <summary>
		/// A space comes before {0}. Панель__0_ further down uses a colon and a space, and Панель_
		/// ends at the colon.
		/// </summary>
		[DefaultLocalizeValue("Панель {0}")]
		Панель_0_,
		/// <summary>
		/// The "\n" puts the second sentence on its own line.
		/// </summary>
		[DefaultLocalizeValue("Дополнительный список потребителей\nЗадается при отсутсвии потребителей на плане")]
		ДополнительныйСписокПотребителейЗадаетсяПриОтсутсвииПотребителейНаПлане,
		/// <summary>
		/// The mounting height, in metres.
		/// </summary>
		[DefaultLocalizeValue("Высота установки, м")]
		ВысотаУстановки_М,
		/// <summary>
		/// The plural АВР-board caption and the formatted title of one board.
		/// </summary>
		[DefaultLocalizeValue("Шкафы АВР (Тип ШО/ШД)")]
		ШкафыАВР_ТипШО_ШД_,
		[DefaultLocalizeValue("Шкаф АВР (Тип ШО/ШД): {0}")]
		ШкафАВР_ТипШО_ШД___0_,
		/// <summary>
		/// Single-item titles with a colon and a space before {0}.
		/// </summary>
		[DefaultLocalizeValue("Реактор: {0}")]
		Реактор__0_,
		[DefaultLocalizeValue("Шкаф АВР: {0}")]
		ШкафАВР__0_,
		/// <summary>
		/// The module-board structure caption, its (Электрика) name and its title with a literal
		/// slash.
		/// </summary>
		[DefaultLocalizeValue("Структура модульного шкафа")]
		СтруктураМодульногоШкафа,
		[DefaultLocalizeValue("Шкаф модульный (Электрика)")]
		ШкафМодульный_Электрика_,
		[DefaultLocalizeValue("Модульный шкаф/щит: {0}")]
		МодульныйШкаф_щит__0_,
		[DefaultLocalizeValue("Шкаф панельный (Электрика)")]
		ШкафПанельный_Электрика_,
		[DefaultLocalizeValue("Панельный шкаф: {0}")]
		ПанельныйШкаф__0_,
		/// <summary>
		/// The text ends at the colon with no space, so an appended value needs its own leading
		/// space.
		/// </summary>
		[DefaultLocalizeValue("БД:")]
		БД_,
		[DefaultLocalizeValue("Шкаф реечный (Электрика)")]
		ШкафРеечный_Электрика_,
		[DefaultLocalizeValue("Реечный шкаф/щит: {0}")]
		РеечныйШкаф_щит__0_,
		[DefaultLocalizeValue("Структура стандартного шкафа")]
		СтруктураСтандартногоШкафа,
		[DefaultLocalizeValue("Шкаф стандартный (Электрика)")]
		ШкафСтандартный_Электрика_,
		/// <summary>
		/// The standard board title, abbreviated "Станд." with a literal slash.
		/// </summary>
		[DefaultLocalizeValue("Станд. шкаф/щит: {0}")]
		Станд_Шкаф_щит__0_,
		/// <summary>
		/// Texts ending in "(Оболочка)" have member names ending in _Оболочка_.
		/// </summary>
		[DefaultLocalizeValue("Автомат (Оболочка)")]
		Автомат_Оболочка_,
		[DefaultLocalizeValue("Ящик (Электрика)")]
		Ящик_Электрика_,
		/// <summary>
		/// The box name, then its title: "Ящик: " and the value.
		/// </summary>
		[DefaultLocalizeValue("Ящик")]
		Ящик,
		[DefaultLocalizeValue("Ящик: {0}")]
		Ящик__0_,
		/// <summary>
		/// The text ends after the colon and space, so the argument follows directly.
		/// </summary>
		[DefaultLocalizeValue("Подключен: {0}")]
		Подключен__0_,
		/// <summary>
		/// The trailing space lets a feeder name follow directly when appended.
		/// </summary>
		[DefaultLocalizeValue("Фидер: ")]
		Фидер_,
		/// <summary>
		/// A one-word caption, "Цикл".
		/// </summary>
		[DefaultLocalizeValue("Цикл")]
		Цикл,
		[DefaultLocalizeValue("Частотный преобразователь (Оболочка)")]
		ЧастотныйПреобразователь_Оболочка_,
		[DefaultLocalizeValue("Рубильник (Оболочка)")]
		Рубильник_Оболочка_,
		[DefaultLocalizeValue("Предохранитель (Оболочка)")]
		Предохранитель_Оболочка_,
		/// <summary>
		/// This is the millimetre counterpart of H__0_м_. The argument must already be in
		/// millimetres.
		/// </summary>
		[DefaultLocalizeValue("H = {0} мм.")]
		H__0_Мм_,
		/// <summary>
		/// The enclosure title with one item.
		/// </summary>
		[DefaultLocalizeValue("Оболочка: {0}")]
		Оболочка__0_,
		[DefaultLocalizeValue("Пускатель (Оболочка)")]
		Пускатель_Оболочка_,
		/// <summary>
		/// The fixture kits and the lighting equipment group.
		/// </summary>
		[DefaultLocalizeValue("Комплектации светильников")]
		КомплектацииСветильников,
		[DefaultLocalizeValue("Комплектация светильника")]
		КомплектацияСветильника,
		[DefaultLocalizeValue("Светотехническое оборудование")]
		СветотехническоеОборудование,
		/// <summary>
		/// The УКРМ (Электрика) name and the compensator title.
		/// </summary>
		[DefaultLocalizeValue("УКРМ (Электрика)")]
		УКРМ_Электрика_,
		[DefaultLocalizeValue("Компенсатор: {0}")]
		Компенсатор__0_,
		/// <summary>
		/// The complex-consumer names in their several forms.
		/// </summary>
		[DefaultLocalizeValue("Потребитель комплексный (Электрика)")]
		ПотребительКомплексный_Электрика_,
		[DefaultLocalizeValue("Комплексный электроприемник")]
		КомплексныйЭлектроприемник,
		[DefaultLocalizeValue("Комплексная нагрузка")]
		КомплекснаяНагрузка,
		/// <summary>
		/// This has the same default text as КомплекснаяНагрузка. The two keys are localized
		/// independently.
		/// </summary>
		[DefaultLocalizeValue("Комплексная нагрузка")]
		КомплекнаяНагрузка,
		/// <summary>
		/// The complex fixture (Электрика) name, then the row of fixtures.
		/// </summary>
		[DefaultLocalizeValue("Комплексный светильник (Электрика)")]
		КомплексныйСветильник_Электрика_,
		[DefaultLocalizeValue("Ряд светильников")]
		РядСветильников,
		/// <summary>
		/// {0} is the fixture count and {1} follows the colon. For example, 4 gives "Группа
		/// светильников 4 шт.: " followed by the second argument.
		/// </summary>
		[DefaultLocalizeValue("Группа светильников {0} шт.: {1}")]
		ГруппаСветильников_0_шт___1_,
		/// <summary>
		/// There is no space after the colon, so 3 gives "Фазность:3".
		/// </summary>
		[DefaultLocalizeValue("Фазность:{0}")]
		Фазность__0_,
		/// <summary>
		/// An appended "A" gives "Фаза: A".
		/// </summary>
		[DefaultLocalizeValue("Фаза: ")]
		Фаза_,
		/// <summary>
		/// These have a lower-case ф and no bracket. _1Ф_ and _3Ф_ above end in "] ".
		/// </summary>
		[DefaultLocalizeValue("1ф")]
		_1ф,
		[DefaultLocalizeValue("3ф")]
		_3ф,
		/// <summary>
		/// The "[Выноска]" tag is literal.
		/// </summary>
		[DefaultLocalizeValue("Фаза объекта [Выноска]")]
		ФазаОбъекта_Выноска_,
		/// <summary>
		/// The power factor and the starting factor, both per-unit.
		/// </summary>
		[DefaultLocalizeValue("Коэффициент мощности, о.е")]
		КоэффициентМощности_О_е,
		[DefaultLocalizeValue("Коэффициент пуска, о.е")]
		КоэффициентПуска_О_е,
		/// <summary>
		/// The consumer title with one item after a colon and a space.
		/// </summary>
		[DefaultLocalizeValue("Потребитель: {0}")]
		Потребитель__0_,
		/// <summary>
		/// The consumer groups and three household appliances.
		/// </summary>
		[DefaultLocalizeValue("Комплексные ЭП")]
		КомплексныеЭП,
		[DefaultLocalizeValue("Электроприемники")]
		Электроприемники,
		[DefaultLocalizeValue("Кондиционер")]
		Кондиционер,
		[DefaultLocalizeValue("Холодильник")]
		Холодильник,
		[DefaultLocalizeValue("Электрическая плита")]
		ЭлектрическаяПлита,
		/// <summary>
		/// The ratio of starting to rated current, per-unit.
		/// </summary>
		[DefaultLocalizeValue("Отношение пускового тока к номинальному, о.е.")]
		ОтношениеПусковогоТокаКНоминальному_О_е_,
		[DefaultLocalizeValue("Асинхронные двигатели")]
		АсинхронныеДвигатели,
		/// <summary>
		/// The rated speed in revolutions per minute, and the efficiency as a per-unit value.
		/// </summary>
		[DefaultLocalizeValue("Номинальная частота вращения, об/мин")]
		НоминальнаяЧастотаВращения_Об_мин,
		[DefaultLocalizeValue("КПД, о.е.")]
		КПД_О_е_,
		/// <summary>
		/// The consumer-РУ names, with and without "(Электрика)".
		/// </summary>
		[DefaultLocalizeValue("Потребитель-РУ (Электрика)")]
		Потребитель_РУ_Электрика_,
		[DefaultLocalizeValue("Потребитель-РУ")]
		Потребитель_РУ,
		[DefaultLocalizeValue("Сетка освещения")]
		СеткаОсвещения,
		[DefaultLocalizeValue("Двигатель (Электрика)")]
		Двигатель_Электрика_,
		[DefaultLocalizeValue("Нагреватель (Электрика)")]
		Нагреватель_Электрика_,
		/// <summary>
		/// The lamp group and the lamp type.
		/// </summary>
		[DefaultLocalizeValue("Лампы")]
		Лампы,
		[DefaultLocalizeValue("Тип лампы")]
		ТипЛампы,
		/// <summary>
		/// Two imperative texts: choose the lighting position, and set the direction of the optical
		/// axis.
		/// </summary>
		[DefaultLocalizeValue("Выбрать позицию освещения")]
		ВыбратьПозициюОсвещения,
		[DefaultLocalizeValue("Указать направление оптической оси светильника")]
		УказатьНаправлениеОптическойОсиСветильника,
		[DefaultLocalizeValue("Светильник (Электрика)")]
		Светильник_Электрика_,
		/// <summary>
		/// Each field has a plain caption and a "[Выноска]" variant. The two keys are translated
		/// separately.
		/// </summary>
		[DefaultLocalizeValue("Позиция выключателя")]
		ПозицияВыключателя,
		[DefaultLocalizeValue("Позиция выключателя [Выноска]")]
		ПозицияВыключателя_Выноска_,
		/// <summary>
		/// "№" is not allowed in a C# identifier, so the name starts with an underscore where the
		/// text has "№".
		/// </summary>
		[DefaultLocalizeValue("№ клавиши выключателя")]
		_КлавишиВыключателя,
		[DefaultLocalizeValue("№ клавиши выключателя [Выноска]")]
		_КлавишиВыключателя_Выноска_,
		/// <summary>
		/// The fixture title with one item.
		/// </summary>
		[DefaultLocalizeValue("Светильник: {0}")]
		Светильник__0_,
		/// <summary>
		/// The text has four lines separated by "\n", one for each lighting mode. The ЯТП variant
		/// below has the same layout and is translated separately.
		/// </summary>
		[DefaultLocalizeValue("Рабочее освещение - работа светильника в рабочем режиме\nАварийный режим (нормально вкл.) - работа светильника в рабочем и аварийном режиме\nАварийный режим (нормально выкл.) - работа светильника только в аварийном режиме\nРемонтное освещение не учитывается в этих режимах")]
		ФункциональноеНазначениеСветильников_Описание,
		[DefaultLocalizeValue("Рабочее освещение - работа ЯТП в рабочем режиме\nАварийный режим (нормально вкл.) - работа ЯТП в рабочем и аварийном режиме\nАварийный режим (нормально выкл.) - работа ЯТП только в аварийном режиме\nРемонтное освещение не учитывается в этих режимах")]
		ФункциональноеНазначениеЯТП_Описание,
		/// <summary>
		/// It takes four arguments spread over three lines. {2} and {3} sit side by side with no
		/// separator, so any gap between them must come from the arguments themselves. Formatting
		/// with fewer than four arguments throws FormatException.
		/// </summary>
		[DefaultLocalizeValue("{0}\nH = {1} мм.\nТО: {2}{3}")]
		_0_H__1_мм_ТО__2__3_,
		/// <summary>
		/// The box-with-transformer group and its (Электрика) name.
		/// </summary>
		[DefaultLocalizeValue("Ящики с трансформаторами")]
		ЯщикиСТрансформаторами,
		[DefaultLocalizeValue("Ящик с трансформатором (Электрика)")]
		ЯщикСТрансформатором_Электрика_,
		/// <summary>
		/// This and the next two texts end with a space so a value can be appended directly.
		/// </summary>
		[DefaultLocalizeValue("Ввод: ")]
		Ввод_,
		[DefaultLocalizeValue("Выход: ")]
		Выход_,
		[DefaultLocalizeValue("Сек.: ")]
		Сек__,
		/// <summary>
		/// The two lamp designs: a removable lamp, and a lamp that is part of the fixture.
		/// </summary>
		[DefaultLocalizeValue("Съемная лампа")]
		СъемнаяЛампа,
		[DefaultLocalizeValue("Часть конструкции светильника")]
		ЧастьКонструкцииСветильника,
		/// <summary>
		/// A one-word grid caption.
		/// </summary>
		[DefaultLocalizeValue("Сетка")]
		Сетка,
		/// <summary>
		/// The central control point in full, with "(Электрика)", and as ЦПУ.
		/// </summary>
		[DefaultLocalizeValue("Центральный пункт управления (Электрика)")]
		ЦентральныйПунктУправления_Электрика_,
		[DefaultLocalizeValue("Центральный пункт управления")]
		ЦентральныйПунктУправления,
		[DefaultLocalizeValue("ЦПУ")]
		ЦПУ,
		/// <summary>
		/// The caption for control stations.
		/// </summary>
		[DefaultLocalizeValue("Посты управления")]
		ПостыУправления,
		/// <summary>
		/// The local control point in the same three forms, ending with МПУ.
		/// </summary>
		[DefaultLocalizeValue("Местный пункт управления (Электрика)")]
		МестныйПунктУправления_Электрика_,
		[DefaultLocalizeValue("Местный пункт управления")]
		МестныйПунктУправления,
		[DefaultLocalizeValue("МПУ")]
		МПУ,
		/// <summary>
		/// The push-button stations and their (Электрика) name.
		/// </summary>
		[DefaultLocalizeValue("Кнопочные посты")]
		КнопочныеПосты,
		[DefaultLocalizeValue("Кнопочный пост (Электрика)")]
		КнопочныйПост_Электрика_,
		/// <summary>
		/// The КА kits and the group of switching and control devices.
		/// </summary>
		[DefaultLocalizeValue("Комплектации КА")]
		КомплектацииКА,
		[DefaultLocalizeValue("Комплектация КА")]
		КомплектацияКА,
		[DefaultLocalizeValue("Коммутационные аппараты и аппараты управления")]
		КоммутационныеАппаратыИАппаратыУправления,
		/// <summary>
		/// The breaker accessory groups: contacts, releases, motor drives, reclosers, locks and
		/// fuse holders.
		/// </summary>
		[DefaultLocalizeValue("Вспомогательные контакты")]
		ВспомогательныеКонтакты,
		[DefaultLocalizeValue("Сигнальные контакты")]
		СигнальныеКонтакты,
		[DefaultLocalizeValue("Независимые расцепители")]
		НезависимыеРасцепители,
		[DefaultLocalizeValue("Расцепители минимального напряжения")]
		РасцепителиМинимальногоНапряжения,
		[DefaultLocalizeValue("Моторные приводы")]
		МоторныеПриводы,
		[DefaultLocalizeValue("Автоматические повторные взводы")]
		АвтоматическиеПовторныеВзводы,
		[DefaultLocalizeValue("Блокираторы")]
		Блокираторы,
		[DefaultLocalizeValue("Держатели плавких вставок")]
		ДержателиПлавкихВставок,
		/// <summary>
		/// The two ways to give switching data: separately, or from the list of characteristics.
		/// </summary>
		[DefaultLocalizeValue("Раздельно")]
		Раздельно,
		[DefaultLocalizeValue("По списку коммут. характеристик")]
		ПоСпискуКоммут_Характеристик,
		[DefaultLocalizeValue("Амперметры (Электрика)")]
		Амперметры_Электрика_,
		/// <summary>
		/// The upper range Imax in A, and its formatted form with no spaces.
		/// </summary>
		[DefaultLocalizeValue("Верхний предел диапазона измерения Imax, А")]
		ВерхнийПределДиапазонаИзмеренияImax_А,
		[DefaultLocalizeValue("Imax={0}А")]
		Imax__0_А,
		[DefaultLocalizeValue("Аппараты (Электрика)")]
		Аппараты_Электрика_,
		/// <summary>
		/// The commas of the text become underscores in the name.
		/// </summary>
		[DefaultLocalizeValue("Уст. параметры Ir, Im, Тип расцепителя")]
		Уст_ПараметрыIr_Im_ТипРасцепителя,
		/// <summary>
		/// This differs from Ir__0_А only in spacing: it has spaces around "=" and no trailing
		/// padding. Im__0_А0 below differs from Im__0_А in the same way. Each key is translated on
		/// its own.
		/// </summary>
		[DefaultLocalizeValue("Ir = {0}А")]
		Ir__0_А0,
		[DefaultLocalizeValue("Im = {0}А")]
		Im__0_А0,
		/// <summary>
		/// "Тип расц. " then the value, so "C" gives "Тип расц. C".
		/// </summary>
		[DefaultLocalizeValue("Тип расц. {0}")]
		ТипРасц__0_,
		/// <summary>
		/// Spaces surround "=" and come before мА, so 30 gives "I∆ = 30 мА". The member name says
		/// Iузо where the text shows I∆.
		/// </summary>
		[DefaultLocalizeValue("I∆ = {0} мА")]
		Iузо__0_мА,
		/// <summary>
		/// The "+" of РТ+РЭ becomes an underscore. The combined text is the two single texts joined
		/// by "+".
		/// </summary>
		[DefaultLocalizeValue("РТ+РЭ")]
		РТ_РЭ,
		[DefaultLocalizeValue("РТ")]
		РТ,
		[DefaultLocalizeValue("РЭ")]
		РЭ,
		/// <summary>
		/// The block (Электрика) name.
		/// </summary>
		[DefaultLocalizeValue("Блок (Электрика)")]
		Блок_Электрика_,
		/// <summary>
		/// {0} and {1} are joined with no separator. The input-block and distribution-block texts
		/// below follow the same pattern.
		/// </summary>
		[DefaultLocalizeValue("Блок {0}{1}")]
		Блок__0__1_,
		[DefaultLocalizeValue("Ввод. блок {0}{1}")]
		Ввод_Блок__0__1_,
		[DefaultLocalizeValue("Блок распр. {0}{1}")]
		БлокРаспр___0__1_,
		/// <summary>
		/// The caption for the block's purpose.
		/// </summary>
		[DefaultLocalizeValue("Назначение блока")]
		НазначениеБлока,
		[DefaultLocalizeValue("Приборы управления (Электрика)")]
		ПриборыУправления_Электрика_,
		[DefaultLocalizeValue("Счетчики (Электрика)")]
		Счетчики_Электрика_,
		/// <summary>
		/// No spaces around the value, so 63 gives "I=63А".
		/// </summary>
		[DefaultLocalizeValue("I={0}А")]
		I__0_А,
		/// <summary>
		/// The parentheses and slashes become underscores in the names. ПоТипу_A_B_C_D____ keeps
		/// the "..." of its text as trailing underscores.
		/// </summary>
		[DefaultLocalizeValue("По кратности (Km)")]
		ПоКратности_Km_,
		[DefaultLocalizeValue("По току (Im)")]
		ПоТоку_Im_,
		[DefaultLocalizeValue("По типу (A/B/C/D...)")]
		ПоТипу_A_B_C_D____,
		/// <summary>
		/// The same two methods for the instantaneous release, with Ki and Ii.
		/// </summary>
		[DefaultLocalizeValue("По кратности (Ki)")]
		ПоКратности_Ki_,
		[DefaultLocalizeValue("По току (Ii)")]
		ПоТоку_Ii_,
		[DefaultLocalizeValue("Трансформаторы тока (Электрика)")]
		ТрансформаторыТока_Электрика_,
		/// <summary>
		/// Three spaces separate the fields, so 100 and 5 give "In1=100А   In2=5А".
		/// </summary>
		[DefaultLocalizeValue("In1={0}А   In2={1}А")]
		In1__0_АIn2__1_А,
		[DefaultLocalizeValue("Группа (Электрика)")]
		Группа_Электрика_,
		/// <summary>
		/// The setting current and the electromagnetic release data, written with abbreviating
		/// periods.
		/// </summary>
		[DefaultLocalizeValue("Ток уставки, A")]
		ТокУставки_A,
		[DefaultLocalizeValue("Кратность эл.маг. расцепителя")]
		КратностьЭл_маг_Расцепителя,
		[DefaultLocalizeValue("Ток срабатывания максимальный эл.маг. расц.")]
		ТокСрабатыванияМаксимальныйЭл_маг_Расц_,
		[DefaultLocalizeValue("Ток срабатывания минимальный эл.маг. расц.")]
		ТокСрабатыванияМинимальныйЭл_маг_Расц_,
		[DefaultLocalizeValue("Наличие эл.маг. расцепителя, A")]
		НаличиеЭл_маг_Расцепителя_A,
		/// <summary>
		/// Ics and Icm, both in kA.
		/// </summary>
		[DefaultLocalizeValue("Предельная коммутационная способность Ics, кА")]
		ПредельнаяКоммутационнаяСпособностьIcs_КА,
		[DefaultLocalizeValue("Электродинамическая стойкость Icm, кА")]
		ЭлектродинамическаяСтойкостьIcm_КА,
		/// <summary>
		/// Yes/no captions for the protective element, the thermal element and the УЗО.
		/// </summary>
		[DefaultLocalizeValue("Наличие защ. элемента")]
		НаличиеЗащ_Элемента,
		[DefaultLocalizeValue("Наличие теплового защ. элемента")]
		НаличиеТепловогоЗащ_Элемента,
		[DefaultLocalizeValue("Наличие УЗО")]
		НаличиеУЗО,
		/// <summary>
		/// The two-phase and three-phase short-circuit ranges. Each caption writes min and max with
		/// a slash.
		/// </summary>
		[DefaultLocalizeValue("Iкз2 min / Iкз2 max, кА")]
		Iкз2Min_Iкз2Max_КА,
		[DefaultLocalizeValue("Iкз3 min / Iкз3 max, кА")]
		Iкз3Min_Iкз3Max_КА,
		[DefaultLocalizeValue("Примечание-Потребитель")]
		Примечание_Потребитель,
		/// <summary>
		/// Report captions for cables: marks, sections, current and short-circuit heating.
		/// </summary>
		[DefaultLocalizeValue("Марки кабелей")]
		МаркиКабелей,
		[DefaultLocalizeValue("Сечения кабелей")]
		СеченияКабелей,
		[DefaultLocalizeValue("Ток кабеля, А")]
		ТокКабеля,
		[DefaultLocalizeValue("Темперетура нагрева при КЗ")]
		ТокНагрева,
		/// <summary>
		/// The allowed conductor temperature during a short circuit.
		/// </summary>
		[DefaultLocalizeValue("Допустимая температура нагрева жил при КЗ")]
		ДопустимаяТемператураНагреваЖилПриКз,
		/// <summary>
		/// The second argument is the phase count. For example, "Кабель" and 3 give "Кабель, 3ф".
		/// </summary>
		[DefaultLocalizeValue("{0}, {1}ф")]
		_0___1_ф,
		/// <summary>
		/// Three circuit kinds: power, measurement and control.
		/// </summary>
		[DefaultLocalizeValue("Силовые цепи")]
		СиловыеЦепи,
		[DefaultLocalizeValue("Измерение и учет")]
		ИзмерениеИУчет,
		[DefaultLocalizeValue("Цепи управления")]
		ЦепиУправления,
		/// <summary>
		/// Each caption has a plain key and an НКУ key.
		/// </summary>
		[DefaultLocalizeValue("Тип автомата/предохранителя")]
		ТипАвтомата_предохранителя,
		[DefaultLocalizeValue("Тип автомата/предохранителя НКУ")]
		ТипАвтомата_предохранителяНКУ,
		[DefaultLocalizeValue("Тип наполнения")]
		ТипНаполнения,
		[DefaultLocalizeValue("Тип наполнения НКУ")]
		ТипНаполненияНКУ,
		/// <summary>
		/// The hyphen of the text becomes an underscore in the name.
		/// </summary>
		[DefaultLocalizeValue("Ввод-присоединения")]
		Ввод_присоединения,
		/// <summary>
		/// There is no space after "гр.", so 2 gives "Освещение гр.2".
		/// </summary>
		[DefaultLocalizeValue("Освещение гр.{0}")]
		ОсвещениеГр__0_,
		[DefaultLocalizeValue("Силовая сеть гр.{0}")]
		СиловаяСетьГр__0_,
		/// <summary>
		/// The caption of the РУ calculations.
		/// </summary>
		[DefaultLocalizeValue("РУ: Расчеты")]
		РУ_Расчеты,
		[DefaultLocalizeValue("Частотный преобразователь (Электрика)")]
		ЧастотныйПреобразователь_Электрика_,
		[DefaultLocalizeValue("Рубильник (Электрика)")]
		Рубильник_Электрика_,
		[DefaultLocalizeValue("УЗДП (Электрика)")]
		УЗДП_Электрика_,
		/// <summary>
		/// Series and parallel connection.
		/// </summary>
		[DefaultLocalizeValue("Последовательное")]
		Последовательное,
		[DefaultLocalizeValue("Параллельное")]
		Параллельное,
		[DefaultLocalizeValue("Ограничители перенапряжения (Электрика)")]
		ОграничителиПеренапряжения_Электрика_,
		/// <summary>
		/// Three panel texts: the (Электрика) name, a bare "Панель:", and "Панель: " with one item.
		/// </summary>
		[DefaultLocalizeValue("Панель (Электрика)")]
		Панель_Электрика_,
		[DefaultLocalizeValue("Панель:")]
		Панель_,
		[DefaultLocalizeValue("Панель: {0}")]
		Панель__0_,
		/// <summary>
		/// Three arguments follow "Ввод: " with nothing between them, so any separators have to
		/// come from the arguments.
		/// </summary>
		[DefaultLocalizeValue("Ввод: {0}{1}{2}")]
		Ввод__0__1__2_,
		[DefaultLocalizeValue("Реактор (Электрика)")]
		Реактор_Электрика_,
		[DefaultLocalizeValue("Предохранитель (Электрика)")]
		Предохранитель_Электрика_,
		/// <summary>
		/// The caption for the Ir setting parameters.
		/// </summary>
		[DefaultLocalizeValue("Уст. параметры Ir")]
		Уст_ПараметрыIr,
		/// <summary>
		/// The "1.2"-style prefix is part of each text. The names start with an underscore because
		/// a digit cannot begin an identifier.
		/// </summary>
		[DefaultLocalizeValue("1.2 Наличие автомата")]
		_1_2НаличиеАвтомата,
		[DefaultLocalizeValue("2.2 Наличие предохранителя")]
		_2_2НаличиеПредохранителя,
		[DefaultLocalizeValue("3.2 Наличие рубильника")]
		_3_2НаличиеРубильника,
		[DefaultLocalizeValue("4.2 Наличие пускателя")]
		_4_2НаличиеПускателя,
		[DefaultLocalizeValue("Пускатели")]
		Пускатели,
		[DefaultLocalizeValue("Пускатель (Электрика)")]
		Пускатель_Электрика_,
		[DefaultLocalizeValue("УЗО (Электрика)")]
		УЗО_Электрика_,
		/// <summary>
		/// "х" in this text is literal text, not a format placeholder, so no argument is
		/// substituted.
		/// </summary>
		[DefaultLocalizeValue("Уст. параметры Iузо = хА")]
		Уст_ПараметрыIузо_ХА,
		[DefaultLocalizeValue("Вольтметры (Электрика)")]
		Вольтметры_Электрика_,
		[DefaultLocalizeValue("Верхний предел диапазона измерения Umax, В")]
		ВерхнийПределДиапазонаИзмеренияUmax_В,
		/// <summary>
		/// No spaces around the value, so 400 gives "Umax=400В".
		/// </summary>
		[DefaultLocalizeValue("Umax={0}В")]
		Umax__0_В,
		/// <summary>
		/// Three load-calculation headings: general, the electrical-emergency mode and the normal
		/// electrical mode.
		/// </summary>
		[DefaultLocalizeValue("Расчет нагрузки")]
		РасчетНагрузки,
		[DefaultLocalizeValue("Расчет нагрузки. Режим электрической аварии")]
		РасчетНагрузкиМаксимум,
		[DefaultLocalizeValue("Расчет нагрузки. Нормальный электрический режим")]
		РасчетНагрузкиНормальныйРежим,
		/// <summary>
		/// The ЭУИ kit captions and the mounting boxes.
		/// </summary>
		[DefaultLocalizeValue("Комплектации ЭУИ")]
		КомплектацииЭУИ,
		[DefaultLocalizeValue("Комплектация ЭУИ")]
		КомплектацияЭУИ,
		[DefaultLocalizeValue("Установочные коробки")]
		УстановочныеКоробки,
		[DefaultLocalizeValue("Розетка (Электрика)")]
		Розетка_Электрика_,
		/// <summary>
		/// Секция розетки and {0} are separated by a space, so 2 gives "Секция розетки 2".
		/// Розетка__0_ after it uses a colon.
		/// </summary>
		[DefaultLocalizeValue("Секция розетки {0}")]
		СекцияРозетки_0_,
		[DefaultLocalizeValue("Розетка: {0}")]
		Розетка__0_,
		[DefaultLocalizeValue("Секция розетки (Электрика)")]
		СекцияРозетки_Электрика_,
		[DefaultLocalizeValue("Секция розетки")]
		СекцияРозетки,
		[DefaultLocalizeValue("Выключатель (Электрика)")]
		Выключатель_Электрика_,
		/// <summary>
		/// This has the same default text as Фаза_ but is a separate key, so a translation given
		/// for one leaves the other unchanged. The text ends with a space so a value can follow
		/// directly.
		/// </summary>
		[DefaultLocalizeValue("Фаза: ")]
		Фаза_0,
		/// <summary>
		/// {0} follows "клавише" after a space, so 2 gives "Подключить к клавише 2". The disconnect
		/// text works the same way.
		/// </summary>
		[DefaultLocalizeValue("Подключить к клавише {0}")]
		ПодключитьККлавише_0_,
		[DefaultLocalizeValue("Подключить все светильники")]
		ПодключитьВсеСветильники,
		[DefaultLocalizeValue("Отключить все от клавиши {0}")]
		ОтключитьВсеОтКлавиши_0_,
		/// <summary>
		/// The prompt asking for objects to connect.
		/// </summary>
		[DefaultLocalizeValue("Укажите объекты для подключения")]
		УкажитеОбъектыДляПодключения,
		[DefaultLocalizeValue("Переключатель (Электрика)")]
		Переключатель_Электрика_,
		/// <summary>
		/// The power-transformer data: the rating in kVA, the winding scheme, losses in kW, and the
		/// short-circuit voltage and no-load current in percent.
		/// </summary>
		[DefaultLocalizeValue("Трансформаторы силовые")]
		ТрансформаторыСиловые,
		[DefaultLocalizeValue("Номинальная мощность, кВА")]
		НоминальнаяМощность_КВА,
		[DefaultLocalizeValue("Схема соединения обмоток")]
		СхемаСоединенияОбмоток,
		[DefaultLocalizeValue("Потери холостого хода, кВт")]
		ПотериХолостогоХода_КВт,
		[DefaultLocalizeValue("Потери короткого замыкания, кВт")]
		ПотериКороткогоЗамыкания_КВт,
		[DefaultLocalizeValue("Напряжение короткого замыкания, %")]
		НапряжениеКороткогоЗамыкания__,
		[DefaultLocalizeValue("Ток холостого хода, %")]
		ТокХолостогоХода__,
		/// <summary>
		/// This and the next caption both name one third of the phase-zero loop impedance. A 30 мОм
		/// loop gives 10 мОм.
		/// </summary>
		[DefaultLocalizeValue("Z/3 петли фаза-ноль, мОм")]
		Z_3ПетлиФаза_ноль_МОм,
		[DefaultLocalizeValue("1/3 cопротивления петли фаза-ноль, мОм")]
		_1_3CопротивленияПетлиФаза_ноль_МОм,
		/// <summary>
		/// The transformer (Электрика) name and its title with one item.
		/// </summary>
		[DefaultLocalizeValue("Трансформатор (Электрика)")]
		Трансформатор_Электрика_,
		[DefaultLocalizeValue("Трансформатор: {0}")]
		Трансформатор__0_,
		/// <summary>
		/// The angle brackets are literal, as in Гр_номер_фидера.
		/// </summary>
		[DefaultLocalizeValue("Вывод с обмоток НН <№ фидера>")]
		ВыводСОбмотокНН,
		[DefaultLocalizeValue("Индекс")]
		Индекс,
		/// <summary>
		/// The parentheses and the slash of the text become underscores in the name.
		/// </summary>
		[DefaultLocalizeValue("Таблица (Кс/Ко)")]
		Таблица_Кс_Ко_,
		/// <summary>
		/// Commands that set Cos and Кс, and the option to count at the building input.
		/// </summary>
		[DefaultLocalizeValue("Задать Cos")]
		ЗадатьCos,
		[DefaultLocalizeValue("Задать Кс")]
		ЗадатьКс,
		[DefaultLocalizeValue("Учитывать на вводе в здание")]
		УчитыватьНаВводеВЗдание,
		/// <summary>
		/// Each of the three table notes takes a heading line and then its text, with "\n" between
		/// them. The first note's text is itself split across two lines.
		/// </summary>
		[DefaultLocalizeValue("Таблица 6.1 примечание 2\nУдельные расчетные нагрузки квартир учитывают нагрузку освещения общедомовых помещений (лестничных клеток, подполий, технических этажей, чердаков и т.д.), \nа также нагрузку слаботочных устройств и мелкого силового оборудования (щитки противопожарных устройств, автоматики, учета тепла и т.п., зачистные устройства мусоропроводов, подъемники для инвалидов).\nТаблица 6.1 примечание 10\nНагрузка иллюминации мощностью до 10 кВт в расчетной нагрузке на вводе в здание учитываться не должна.\nТаблица 6.8 примечание 3\nМощность посудомоечных машин в максимуме нагрузок на вводах не учитывается.")]
		Таблица_6_1_Примечания,
		/// <summary>
		/// The caption for choosing the calculation table.
		/// </summary>
		[DefaultLocalizeValue("Выбор расчетной таблицы по СП256.1325800.2016")]
		ВыборРасчетнойТаблицыПоСП256_1325800_2016,
		/// <summary>
		/// Import and export commands, with the spreadsheet format written in capitals.
		/// </summary>
		[DefaultLocalizeValue("Импортировать KCC из файла XLSX")]
		ИмпортироватьKCCИзФайлаXLSX,
		[DefaultLocalizeValue("Импортировать KCC из папки")]
		ИмпортироватьKCCИзПапки,
		[DefaultLocalizeValue("Экспортировать KCC в файл XLSX")]
		ЭкспортироватьKCCВФайлXLSX,
		/// <summary>
		/// A confirmation question ending in "?", followed by its title.
		/// </summary>
		[DefaultLocalizeValue("Подтвердите удаление КСС?")]
		ПодтвердитеУдалениеКСС_,
		[DefaultLocalizeValue("Удаление КСС")]
		УдалениеКСС,
		[DefaultLocalizeValue("Список КСС")]
		СписокКСС,
		[DefaultLocalizeValue("Коэффициенты при использовании метода КСС")]
		КоэффициентыПриИспользованииМетодаКСС,
		[DefaultLocalizeValue("Редактор КСС")]
		РедакторКСС,
		/// <summary>
		/// Per-unit coefficients for the ceiling, the walls and the floor.
		/// </summary>
		[DefaultLocalizeValue("Кпотолок, о.е.")]
		Кпотолок,
		[DefaultLocalizeValue("Кстены, о.е.")]
		Кстены,
		[DefaultLocalizeValue("Кпол, о.е.")]
		Кпол,
		/// <summary>
		/// This one is in percent, so 45 here corresponds to a per-unit 0.45.
		/// </summary>
		[DefaultLocalizeValue("Коэффициент использования Ки, %")]
		КоэффициентИспользования,
		[DefaultLocalizeValue("Не задана директория КСС")]
		НеЗаданаДиректорияКСС,
		/// <summary>
		/// {0} fills only the first line. The remaining four lines are fixed text separated by
		/// "\n".
		/// </summary>
		[DefaultLocalizeValue("{0}\nВ установленной директории для баз данных отсутствует информация по КСС\nСкопируйте ее из установочной директории папки Data\nПосле чего необходимо перезапустить программу\nИнформация для расчета освещенности и числа светильников в помещении не загружена")]
		_0_ВУстановленнойДиректорииДляБазДанныхОтсутствуетИнформацияПоКСССкопируйтеЕеИзУстановочнойДиректорииПапкиDataПослеЧегоНеобходимоПерезапуститьПрограммуИнформацияДляРасчетаОсвещенностиИЧислаСветильниковВПомещенииНеЗагружена,
		/// <summary>
		/// Error titles and a plain error message, none with items.
		/// </summary>
		[DefaultLocalizeValue("Ошибка загрузки")]
		ОшибкаЗагрузки,
		[DefaultLocalizeValue("Невозможно удалить файл")]
		НевозможноУдалитьФайл,
		/// <summary>
		/// The single quotes around {0} are part of the text, so the name passed in appears quoted.
		/// </summary>
		[DefaultLocalizeValue("Невозможно добавить КСС '{0}' (Возможна она уже существует)")]
		НевозможноДобавитьКСС__0___ВозможнаОнаУжеСуществует_,
		/// <summary>
		/// This is the same Filter syntax with a single pair, a description followed by
		/// "*.xls;*.xlsx". A translation must keep exactly one "|".
		/// </summary>
		[DefaultLocalizeValue("Файлы Microsoft Office Excel (*.xls;*.xlsx)|*.xls;*.xlsx")]
		ФайлыMicrosoftOfficeExcel___xls___xlsx____xls___xlsx,
		/// <summary>
		/// {0} is shown inside the single quotes that are part of the text. The folder variant
		/// below works the same way.
		/// </summary>
		[DefaultLocalizeValue("Нельзя выбрать файл для экспортирования вне папки '{0}'")]
		НельзяВыбратьФайлДляЭкспортированияВнеПапки__0__,
		[DefaultLocalizeValue("Нельзя выбрать папку для экспортирования вне папки '{0}'")]
		НельзяВыбратьПапкуДляЭкспортированияВнеПапки__0__,
		/// <summary>
		/// {0} follows a "\n", so an error list passed in starts on its own line below the heading.
		/// </summary>
		[DefaultLocalizeValue("При конвертировании папки возникли следующие ошибки:\n{0}")]
		ПриКонвертированииПапкиВозниклиСледующиеОшибки__0_,
		/// <summary>
		/// The quotes around {0} are literal.
		/// </summary>
		[DefaultLocalizeValue("Кривая сила света '{0}' уже существует")]
		КриваяСилаСвета__0__УжеСуществует,
		[DefaultLocalizeValue("Имя КСС")]
		ИмяКСС,
		/// <summary>
		/// Messages for file and folder names that contain invalid characters.
		/// </summary>
		[DefaultLocalizeValue("Неверно задано имя файла (В имени файла используются недопустимые символы)")]
		НеверноЗаданоИмяФайла_ВИмениФайлаИспользуютсяНедопустимыеСимволы_,
		[DefaultLocalizeValue("Папка")]
		Папка,
		[DefaultLocalizeValue("Неверно задано имя папки (В имени папки используются недопустимые символы)")]
		НеверноЗаданоИмяПапки_ВИмениПапкиИспользуютсяНедопустимыеСимволы_,
		[DefaultLocalizeValue("Не верный формат файла")]
		НеВерныйФорматФайла,
		/// <summary>
		/// The bare section caption and a version with a space before {0}.
		/// </summary>
		[DefaultLocalizeValue("Секция")]
		Секция,
		[DefaultLocalizeValue("Секция {0}")]
		Секция_0_,
		/// <summary>
		/// The folder prompt and the title for the ies import.
		/// </summary>
		[DefaultLocalizeValue("Выберите папку с файлами ies")]
		ВыберитеПапкуСФайламиIes,
		[DefaultLocalizeValue("Импорт данных из ies файлов")]
		ИмпортДанныхИзIesФайлов,
		/// <summary>
		/// {0} is the processed count and {1} the total, so 3 and 10 give "Обработано 3 файлов из
		/// 10". A translation may reorder the placeholders but must keep both.
		/// </summary>
		[DefaultLocalizeValue("Обработано {0} файлов из {1}")]
		Обработано_0_ФайловИз_1_,
		/// <summary>
		/// Captions for folder properties.
		/// </summary>
		[DefaultLocalizeValue("Свойства папки")]
		СвойстваПапки,
		[DefaultLocalizeValue("Тип папки")]
		ТипПапки,
		[DefaultLocalizeValue("Номинальное напряженние")]
		НоминальноеНапряженние,
		/// <summary>
		/// The fixture properties and the lamp design inside the fixture.
		/// </summary>
		[DefaultLocalizeValue("Свойства светильника")]
		СвойстваСветильника,
		[DefaultLocalizeValue("Конструкция ламп в светильнике")]
		КонструкцияЛампВСветильнике,
		/// <summary>
		/// Three resistance table captions, for transformers, breakers and knife switches.
		/// </summary>
		[DefaultLocalizeValue("Сопротивления трансформаторов")]
		СопротивленияТрансформаторов,
		[DefaultLocalizeValue("Сопротивления автоматов")]
		СопротивленияАвтоматов,
		[DefaultLocalizeValue("Сопротивления рубильников")]
		СопротивленияРубильников,
		/// <summary>
		/// This text uses the file dialog Filter syntax: description|pattern pairs separated by
		/// "|", with the patterns inside one pair joined by ";". It yields three choices: .ies and
		/// .ldt together, .ies only, and .ldt only. A translation may change only the descriptions.
		/// Adding or dropping a "|" breaks the pairing, and the Windows Forms and WPF dialogs throw
		/// ArgumentException on a filter with an odd number of segments.
		/// </summary>
		[DefaultLocalizeValue("КСС файлы (*.ies, *.ldt)|*.ies;*.ldt|ies файлы (*.ies)|*.ies|ldt файлы (*.ldt)|*.ldt")]
		КССФайлы___ies___ldt____ies___ldt_iesФайлы___ies____ies_ldtФайлы___ldt____ldt,
		/// <summary>
		/// The text ends with a period.
		/// </summary>
		[DefaultLocalizeValue("Файл некорректен.")]
		ФайлНекорректен_,
		[DefaultLocalizeValue("КСС")]
		КСС,
		[DefaultLocalizeValue("Укажите светильник")]
		УкажитеСветильник,
		/// <summary>
		/// The second and third texts form one sentence split across two keys. The third starts in
		/// lower case and finishes the second. None of the four texts takes an item.
		/// </summary>
		[DefaultLocalizeValue("Обнаружена ошибка топологии сети для фидера:")]
		ОбнаруженаОшибкаТопологииСетиДляФидера_,
		[DefaultLocalizeValue("Для восстановления топологии сети будет произведено")]
		ДляВосстановленияТопологииСетиБудетПроизведено,
		[DefaultLocalizeValue("автоматическое отключение подсоединений шлейфом.")]
		АвтоматическоеОтключениеПодсоединенийШлейфом_,
		[DefaultLocalizeValue("Повторите операцию подключения шлейфом для указанного фидера")]
		ПовторитеОперациюПодключенияШлейфомДляУказанногоФидера,
		[DefaultLocalizeValue("Ошибка топологии сети")]
		ОшибкаТопологииСети,
		[DefaultLocalizeValue("Некорректная ситуация в сети")]
		НекорректнаяСитуацияВСети,
		/// <summary>
		/// An abbreviation used on its own.
		/// </summary>
		[DefaultLocalizeValue("ГРЩ")]
		ГРЩ,
		[DefaultLocalizeValue("Позиционное обозначение РУ")]
		ПозиционноеОбозначениеРУ,
		[DefaultLocalizeValue("Позиционное обозначение оборудования")]
		ПозиционноеОбозначениеОборудования,
		/// <summary>
		/// The dots of the text become underscores in the name.
		/// </summary>
		[DefaultLocalizeValue("Тип здания: Т6.11 (СП256.1325800.2016)")]
		ТипЗдания_Т6_11_СП256_1325800_2016_,
		/// <summary>
		/// Qрасч has two spaces before кВАр, and Sрасч has one.
		/// </summary>
		[DefaultLocalizeValue("Qрасч,  кВАр")]
		Qрасч_КВАр,
		[DefaultLocalizeValue("Sрасч, кВА")]
		Sрасч_КВА,
		[DefaultLocalizeValue("Kи")]
		Kи,
		/// <summary>
		/// Commands that load consumer parameters and Ки from the database.
		/// </summary>
		[DefaultLocalizeValue("Задать параметры электроприемника из БД")]
		ЗадатьПараметрыЭлектроприемникаИзБД,
		[DefaultLocalizeValue("Задать Ки из базы")]
		ЗадатьКиИзБазы,
		/// <summary>
		/// Fields of the ТО list. The "№" inside the parentheses is literal.
		/// </summary>
		[DefaultLocalizeValue("Отдел, выдавший задание")]
		Отдел_ВыдавшийЗадание,
		[DefaultLocalizeValue("Идентификатор (№ ТО)")]
		Идентификатор__ТО_,
		/// <summary>
		/// The load-type captions, plain and for a board, then the type or mark.
		/// </summary>
		[DefaultLocalizeValue("Тип нагрузки")]
		ТипНагрузки,
		[DefaultLocalizeValue("Тип нагрузки Шкаф")]
		ТипНагрузкиШкаф,
		[DefaultLocalizeValue("Тип (Марка)")]
		Тип_Марка_,
		[DefaultLocalizeValue("Расчетная активная мощность, кВт")]
		РасчетнаяАктивнаяМощность_КВт,
		/// <summary>
		/// The number of phases and the speed in "1/мин".
		/// </summary>
		[DefaultLocalizeValue("К-во фаз")]
		К_воФаз,
		[DefaultLocalizeValue("Число оборотов в мин, 1/мин")]
		ЧислоОборотовВМин_1_мин,
		/// <summary>
		/// Power-factor captions with and without the per-unit suffix.
		/// </summary>
		[DefaultLocalizeValue("Коэф. мощности (cos), о.е.")]
		Коэф_Мощности_cos__О_е_,
		[DefaultLocalizeValue("Коэф. мощности (cos)")]
		Коэф_Мощности_cos_,
		/// <summary>
		/// A separate key from КПД_О_е_, with its own text.
		/// </summary>
		[DefaultLocalizeValue("КПД, o.e.")]
		КПД_O_e_,
		/// <summary>
		/// Short and full captions for the starting-current multiple.
		/// </summary>
		[DefaultLocalizeValue("Кратность пуск. тока")]
		КратностьПуск_Тока,
		[DefaultLocalizeValue("Кратность пускового тока")]
		КратностьПусковогоТока,
		[DefaultLocalizeValue("Наличие рабочего нуля")]
		НаличиеРабочегоНуля,
		/// <summary>
		/// Two forms of the Ки caption: abbreviated and full.
		/// </summary>
		[DefaultLocalizeValue("Ки, Коэф. использования")]
		Ки_Коэф_Использования,
		[DefaultLocalizeValue("Ки, Коэффициент использования")]
		Ки_КоэффициентИспользования,
		[DefaultLocalizeValue("Группа по ТЭП")]
		ГруппаПоТЭП,
		/// <summary>
		/// A one-word status text.
		/// </summary>
		[DefaultLocalizeValue("Удалено")]
		Удалено,
		[DefaultLocalizeValue("Параметры импорта")]
		ПараметрыИмпорта,
		[DefaultLocalizeValue("ГХ: СП256.1325800.2016")]
		ГХ_СП256_1325800_2016,
		/// <summary>
		/// Captions for a consumer's operating data: mode, reserved equipment, start time,
		/// self-start and supply category.
		/// </summary>
		[DefaultLocalizeValue("Режим работы")]
		РежимРаботы,
		[DefaultLocalizeValue("Резервируемое оборудование")]
		РезервируемоеОборудование,
		[DefaultLocalizeValue("Время пуска электроприемника")]
		ВремяПускаЭлектроприемника,
		[DefaultLocalizeValue("Самозапуск электроприемника")]
		СамозапускЭлектроприемника,
		[DefaultLocalizeValue("Категория электроснабжения")]
		КатегорияЭлектроснабжения,
		/// <summary>
		/// The slash of the text becomes an underscore in the name.
		/// </summary>
		[DefaultLocalizeValue("Примечания технолога/Особые требования")]
		ПримечанияТехнолога_ОсобыеТребования,
		/// <summary>
		/// The control options: local, local station, from the power board, central, and the
		/// emergency-stop button.
		/// </summary>
		[DefaultLocalizeValue("Местное управление")]
		МестноеУправление,
		[DefaultLocalizeValue("Местный пост управления")]
		МестныйПостУправления,
		[DefaultLocalizeValue("Управление с силового щита")]
		УправлениеССиловогоЩита,
		[DefaultLocalizeValue("Центральное управление")]
		ЦентральноеУправление,
		[DefaultLocalizeValue("Кнопка аварийного останова")]
		КнопкаАварийногоОстанова,
		/// <summary>
		/// The consumer coordinates. The Z-coordinate method chooses between the building-zero and
		/// floor-zero texts above.
		/// </summary>
		[DefaultLocalizeValue("Координаты ЭП")]
		КоординатыЭП,
		[DefaultLocalizeValue("Способ задания координаты Z")]
		СпособЗаданияКоординатыZ,
		[DefaultLocalizeValue("Количество привязок на планах")]
		КоличествоПривязокНаПланах,
		[DefaultLocalizeValue("Технологическое задание")]
		ТехнологическоеЗадание,
		/// <summary>
		/// "\n" puts "Ошибка исправлена" on a second line below the finding.
		/// </summary>
		[DefaultLocalizeValue("Найдено оборудование ТО с совпадающими уникальными ключами.\nОшибка исправлена")]
		НайденоОборудованиеТОССовпадающимиУникальнымиКлючами_ОшибкаИсправлена,
		[DefaultLocalizeValue("Ошибка загрузки технологического задания")]
		ОшибкаЗагрузкиТехнологическогоЗадания,
		/// <summary>
		/// The "no board" option.
		/// </summary>
		[DefaultLocalizeValue("Без шкафа")]
		БезШкафа,
		/// <summary>
		/// The escaped backslash leaves one backslash between "ELS" and "ТМ расчет".
		/// </summary>
		[DefaultLocalizeValue("ELS\\ТМ расчет")]
		ELS_ТМРасчет,
		/// <summary>
		/// The dot and space of the text become underscores in the name.
		/// </summary>
		[DefaultLocalizeValue("ТМ. Светильники 1.db")]
		ТМ_Светильники1_db,
		[DefaultLocalizeValue("Наличие светильников в базе")]
		НаличиеСветильниковВБазе,
		/// <summary>
		/// 5 gives "Светильник 5: OK".
		/// </summary>
		[DefaultLocalizeValue("Светильник {0}: OK")]
		Светильник_0__OK,
		/// <summary>
		/// "(0, 0)" is literal text, not format items, because it uses parentheses rather than
		/// braces.
		/// </summary>
		[DefaultLocalizeValue("Значение в (0, 0)")]
		ЗначениеВ_0_0_,
		/// <summary>
		/// This and the next four texts take the fixture as {0}, the vertical angle as {1} and the
		/// horizontal angle as {2}. For example, 7, 30 and 90 give "... Светильник 7 v = 30 h =
		/// 90".
		/// </summary>
		[DefaultLocalizeValue("180 + horAngle: Симметричность кривой силы Светильник {0} v = {1} h = {2}")]
		_180_HorAngle_СимметричностьКривойСилыСветильник_0_V__1_H__2_,
		[DefaultLocalizeValue("180 - horAngle: Светильник {0} v = {1} h = {2}")]
		_180_HorAngle_Светильник_0_V__1_H__2_,
		[DefaultLocalizeValue("360 - horAngle: Светильник {0} v = {1} h = {2}")]
		_360_HorAngle_Светильник_0_V__1_H__2_,
		[DefaultLocalizeValue("+-horAngle: Светильник {0} v = {1} h = {2}")]
		__horAngle_Светильник_0_V__1_H__2_,
		[DefaultLocalizeValue("ТМ. Светильники 2.db")]
		ТМ_Светильники2_db,
		/// <summary>
		/// This also takes the fixture, the vertical angle and the horizontal angle as {0}, {1} and
		/// {2}, so 3, 0 and 45 end the text with "Светильник 3 v = 0 h = 45".
		/// </summary>
		[DefaultLocalizeValue("90 + horAngle: Симметричность кривой силы Светильник {0} v = {1} h = {2}")]
		_90_HorAngle_СимметричностьКривойСилыСветильник_0_V__1_H__2_,
		/// <summary>
		/// The same three items with no prefix.
		/// </summary>
		[DefaultLocalizeValue("Светильник {0} v = {1} h = {2}")]
		Светильник_0_V__1_H__2_,
		/// <summary>
		/// Import and search texts for light-distribution files.
		/// </summary>
		[DefaultLocalizeValue("Импорт из файлов ies")]
		ИмпортИзФайловIes,
		[DefaultLocalizeValue("Поиск КСС файлов")]
		ПоискКССФайлов,
		[DefaultLocalizeValue("Ищет КСС в указанной папке")]
		ИщетКССВУказаннойПапке,
		/// <summary>
		/// Additional room properties: the visual-work category, the normalised illuminance in лк
		/// and the work-surface height in mm.
		/// </summary>
		[DefaultLocalizeValue("Дополнительные свойства помещения")]
		ДополнительныеСвойстваПомещения,
		[DefaultLocalizeValue("Разряд зрительных работ")]
		LightLookCategory,
		[DefaultLocalizeValue("Нормируемая освещенность, лк")]
		NormIllumination,
		[DefaultLocalizeValue("Высота рабочей поверхности, мм")]
		WorkSurfaceHeightInMm,
		/// <summary>
		/// The extra cable length for termination in metres, and the number of parallel cables.
		/// </summary>
		[DefaultLocalizeValue("Добавочная длина кабеля на разделку, м")]
		ДобавочнаяДлинаКабеляНаРазделку_М,
		[DefaultLocalizeValue("Количество параллельных кабелей")]
		КоличествоПараллельныхКабелей,
		/// <summary>
		/// The value is entered in kA, so a 20 kA fault on the HV side is entered as 20.
		/// </summary>
		[DefaultLocalizeValue("Ток трехфазного КЗ на стороне ВН, кА")]
		ТокТрехфазногоКЗНаСторонеВН_кА,
		/// <summary>
		/// This is the explanatory text for ТокТрехфазногоКЗНаСторонеВН_кА. Both are expressed in
		/// kA.
		/// </summary>
		[DefaultLocalizeValue("При отсутствии данных о токе трехфазного КЗ на высокой стороне допускается использовать значение номинального тока отключения выключателя, установленного на стороне ВН в кА")]
		ТокТрехфазногоКЗНаСторонеВН_кА_Описание,
		/// <summary>
		/// A space comes before the degree sign, so 25 gives "Температура: 25 °С".
		/// </summary>
		[DefaultLocalizeValue("Температура: {0} °С")]
		Температура__0__C,
		[DefaultLocalizeValue("Разряд зрительных работ: {0}")]
		РазрядЗрительныхРабот__0_,
		/// <summary>
		/// The default text repeats the member name exactly. Localizing it changes the returned
		/// text, while the key stays the same.
		/// </summary>
		[DefaultLocalizeValue("ЭЛ_ЗОНЫ_ОСВЕЩЕНИЯ")]
		ЭЛ_ЗОНЫ_ОСВЕЩЕНИЯ,
		[DefaultLocalizeValue("ЭЛ_ИЗОЛИНИИ")]
		ЭЛ_ИЗОЛИНИИ,
		[DefaultLocalizeValue("ЭЛ_ИЗОЛИНИИ_АВАРИЙНЫЙ_РЕЖИМ")]
		ЭЛ_ИЗОЛИНИИ_АВАРИЙНЫЙ_РЕЖИМ,
		[DefaultLocalizeValue("ЭЛ_ИЗОЛИНИИ_ЛЕГЕНДА")]
		ЭЛ_ИЗОЛИНИИ_ЛЕГЕНДА,
		[DefaultLocalizeValue("ЭЛ_СЕТКА_ОСВЕЩЕННОСТИ")]
		ЭЛ_СЕТКА_ОСВЕЩЕННОСТИ,
		[DefaultLocalizeValue("ЭЛ_ТРАССЫ")]
		ЭЛ_ТРАССЫ,
		[DefaultLocalizeValue("ЭЛ_ОБОРУДОВАНИЕ")]
		ЭЛ_ОБОРУДОВАНИЕ,
		/// <summary>
		/// The fixture count for a room, then the group caption for load parameters.
		/// </summary>
		[DefaultLocalizeValue("Количество светильников в помещении")]
		КоличествоСветильниковВПомещении,
		[DefaultLocalizeValue("Параметры нагрузки")]
		ПараметрыНагрузки,
		/// <summary>
		/// Both texts are instrumental-case phrases that answer the СпособЗаданияНагрузки caption
		/// after them.
		/// </summary>
		[DefaultLocalizeValue("Установленной мощностью, кВт")]
		УстановленнойМощностью_КВт,
		[DefaultLocalizeValue("Подключением ТО")]
		ПодключениемТО,
		[DefaultLocalizeValue("Способ задания нагрузки")]
		СпособЗаданияНагрузки,
		/// <summary>
		/// The installed power in kW and cosφ as a per-unit value.
		/// </summary>
		[DefaultLocalizeValue("Установленная мощность Руст, кВт")]
		УстановленнаяМощностьРуст_КВт,
		[DefaultLocalizeValue("Коэффициент мощности cosφ, о.е.")]
		КоэффициентМощностиCosφ_О_е_,
		/// <summary>
		/// The binding to the ТЗ.
		/// </summary>
		[DefaultLocalizeValue("Привязка к ТЗ")]
		ПривязкаКТЗ,
		/// <summary>
		/// A yes/no question whose text ends with "Продолжить?".
		/// </summary>
		[DefaultLocalizeValue("Все подключенное ТО будет отключено. Продолжить?")]
		ВсеПодключенноеТОБудетОтключено_Продолжить_,
		[DefaultLocalizeValue("Редактировать и выбрать")]
		РедактироватьИВыбрать,
		/// <summary>
		/// The escaped quotes put literal quotation marks around the parameter name. That name
		/// repeats the default text of PurposeInProject, so if that caption changes, this question
		/// should change with it.
		/// </summary>
		[DefaultLocalizeValue("Изменить значение параметра \"Назначение в проекте\" для всех фидеров?")]
		ИзменитьЗначениеПараметра_НазначениеВПроекте_ДляВсехФидеров_,
		/// <summary>
		/// The full singular name of the distribution device.
		/// </summary>
		[DefaultLocalizeValue("Распределительное устройство")]
		РаспределительноеУстройство,
		/// <summary>
		/// Thresholds in кд/м2 and hours, the same units as values 2 and 3 at the top of the enum.
		/// </summary>
		[DefaultLocalizeValue("Минимальная яркость световых указателей, кд/м2")]
		МинимальнаяЯркостьСветовыхУказателей_Кд_м2,
		[DefaultLocalizeValue("Минимальное время работы аварийного освещения, ч")]
		МинимальноеВремяРаботыАварийногоОсвещения_ч,
		/// <summary>
		/// A status text: not split.
		/// </summary>
		[DefaultLocalizeValue("Не разложен")]
		НеРазложен,
		/// <summary>
		/// Validation messages for missing or invalid input.
		/// </summary>
		[DefaultLocalizeValue("Необходимо указать наименование ТО")]
		НеобходимоУказатьНаименованиеТо,
		[DefaultLocalizeValue("Необходимо указать идентификатор ТО")]
		НеобходимоУказатьИдентификаторТо,
		[DefaultLocalizeValue("Коэффициент мощности задан неверно")]
		КоэффициентМощностиЗаданНеверно,
		[DefaultLocalizeValue("Коэффициент использования задан неверно")]
		КоэффициентИспользованияЗаданНеверно,
		[DefaultLocalizeValue("СП256.1325800.2016 задан неверно")]
		СП256_1325800_2016ЗаданНеверно,
		[DefaultLocalizeValue("Позволяет разбить светильники по разделам (промышленные/коммерческие/уличные и т.д.)")]
		ПозволяетРазбитьСветильникиПоРазделам_промышленные_коммерческие_уличныеИТ_д__,
		/// <summary>
		/// The Ки table type, followed by its two options, standard and individual.
		/// </summary>
		[DefaultLocalizeValue("Тип таблицы Ки")]
		ТипТаблицыКи,
		[DefaultLocalizeValue("Стандартная")]
		Стандартный,
		[DefaultLocalizeValue("Индивидуальная")]
		Индивидуальный,
		/// <summary>
		/// Red marks the longitudinal axis and blue, in the next text, the transverse axis. A
		/// translation should keep the colours matched to their axes.
		/// </summary>
		[DefaultLocalizeValue("Красный - продольная ось")]
		RedAxe,
		[DefaultLocalizeValue("Синий - поперечная ось")]
		BlueAxe,
		/// <summary>
		/// The command that spreads feeders over the phases.
		/// </summary>
		[DefaultLocalizeValue("Распределить фидеры по фазам")]
		AutoPhaseBalance,
		/// <summary>
		/// The building number and the floor number.
		/// </summary>
		[DefaultLocalizeValue("Номер здания")]
		НомерЗдания,
		[DefaultLocalizeValue("Номер этажа")]
		НомерЭтажа,
		/// <summary>
		/// The title of the installation operation.
		/// </summary>
		[DefaultLocalizeValue("Установка оборудования")]
		УстановкаОборудования,
		/// <summary>
		/// This text breaks its line with "\n" alone, while the two messages after it use "\r\n".
		/// </summary>
		[DefaultLocalizeValue("Нет оборудования, доступного для установки.\nВсё оборудование, доступное для установки, уже имеет привязку.")]
		НетОборудования_ДоступногоДляУстановки_ВсёОборудование_ДоступноеДляУстановки_УжеИмеетПривязку_,
		/// <summary>
		/// Lines break with "\r\n" and the text ends with an empty line, so anything appended after
		/// it starts one blank line lower. {0} is the installed count and {1} the count not
		/// installed. For example, 5 and 2 give "Установлено оборудования - 5 шт." and "Не
		/// установлено оборудования - 2 шт." on separate lines.
		/// </summary>
		[DefaultLocalizeValue("Установлено оборудования - {0} шт.\r\nНе установлено оборудования - {1} шт.\r\n\r\n")]
		УстановленоОборудования_0_шт_НеУстановленоОборудования_1_шт_,
		/// <summary>
		/// This uses "\r\n" line breaks like the message above it. One of the reasons it lists is a
		/// building number of 0.
		/// </summary>
		[DefaultLocalizeValue("Возможные причины:\r\n- отсутствует привязка к УГО\r\n- не существует указанный номер здания или этажа\r\n- номер здания равен 0")]
		ВозможныеПричины__ОтсутствуетПривязкаКУГО_НеСуществуетУказанныйНомерЗданияИлиЭтажа_НомерЗданияРавен0,
		/// <summary>
		/// The four seasonality texts.
		/// </summary>
		[DefaultLocalizeValue("Круглый год")]
		AllYear,
		[DefaultLocalizeValue("Зима")]
		Winter,
		[DefaultLocalizeValue("Лето")]
		Summer,
		[DefaultLocalizeValue("Сезонность работы")]
		WorkSeasonality,
		/// <summary>
		/// From here to ЭСН_10_001_90 the members are sorted by name, with upper-case letters
		/// before lower-case, so ALPHA_ANGLE comes before Abyh. Most English texts here split the
		/// name into words, so AutoPhaseBoardBalance reads "Auto phase board balance".
		/// </summary>
		[DefaultLocalizeValue("Additional threads")]
		ADDITIONAL_THREADS,
		[DefaultLocalizeValue("AI fider")]
		AI_fider,
		[DefaultLocalizeValue("Alpha angle")]
		ALPHA_ANGLE,
		[DefaultLocalizeValue("Alpha angle description")]
		ALPHA_ANGLE_DESCRIPTION,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Abyh {0}")]
		Abyh,
		/// <summary>
		/// Each number appears unchanged in both the name and the text. These texts take no items.
		/// </summary>
		[DefaultLocalizeValue("Ac news 10125")]
		AcNews_10125,
		[DefaultLocalizeValue("Ac news 10126")]
		AcNews_10126,
		[DefaultLocalizeValue("Ac news 10128")]
		AcNews_10128,
		[DefaultLocalizeValue("Ac news 10129")]
		AcNews_10129,
		[DefaultLocalizeValue("Ac news 10130")]
		AcNews_10130,
		[DefaultLocalizeValue("Ac news 10131")]
		AcNews_10131,
		[DefaultLocalizeValue("Ac news 10134")]
		AcNews_10134,
		[DefaultLocalizeValue("Acad isoline complex")]
		AcadIsolineComplex,
		/// <summary>
		/// Command texts for adding a block, filling or utility unit.
		/// </summary>
		[DefaultLocalizeValue("Add block")]
		AddBlock,
		[DefaultLocalizeValue("Add block menu")]
		AddBlockMenu,
		[DefaultLocalizeValue("Add filling")]
		AddFilling,
		[DefaultLocalizeValue("Add filling title")]
		AddFillingTitle,
		[DefaultLocalizeValue("Add utility unit")]
		AddUtilityUnit,
		[DefaultLocalizeValue("Additional cable length")]
		AdditionalCableLength,
		[DefaultLocalizeValue("Additional elements")]
		AdditionalElements,
		[DefaultLocalizeValue("Aehhk")]
		Aehhk,
		[DefaultLocalizeValue("Ai fider name")]
		AiFiderName,
		[DefaultLocalizeValue("All output fiders")]
		AllOutputFiders,
		[DefaultLocalizeValue("Alvno")]
		Alvno,
		[DefaultLocalizeValue("Ammeter")]
		Ammeter,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Amperemeter characteristics {0}")]
		AmperemeterCharacteristics,
		[DefaultLocalizeValue("Ask renumber fiders")]
		AskRenumberFiders,
		[DefaultLocalizeValue("Assign typer")]
		AssignTyper,
		[DefaultLocalizeValue("Auto phase board balance")]
		AutoPhaseBoardBalance,
		/// <summary>
		/// Two auto-test descriptions without items.
		/// </summary>
		[DefaultLocalizeValue("Auto test check horizontal symmetric kcc description")]
		AutoTestCheckHorizontalSymmetricKccDescription,
		[DefaultLocalizeValue("Auto test check symmetric kcc description")]
		AutoTestCheckSymmetricKccDescription,
		[DefaultLocalizeValue("Automat box comment")]
		AutomatBoxComment,
		[DefaultLocalizeValue("Automat box label")]
		AutomatBoxLabel,
		[DefaultLocalizeValue("Automat fider")]
		AutomatFider,
		[DefaultLocalizeValue("Automatic devices")]
		AutomaticDevices,
		/// <summary>
		/// For this all-capitals name only the first letter stays capital in the text, so it reads
		/// "Besn".
		/// </summary>
		[DefaultLocalizeValue("Besn")]
		BESN,
		[DefaultLocalizeValue("Beta angle")]
		BETA_ANGLE,
		[DefaultLocalizeValue("Beta angle description")]
		BETA_ANGLE_DESCRIPTION,
		/// <summary>
		/// Unlike BESN, this text keeps TO and UGO in capitals.
		/// </summary>
		[DefaultLocalizeValue("Bind alpha TO UGO orientation")]
		BIND_ALPHA_TO_UGO_ORIENTATION,
		/// <summary>
		/// The six-digit number appears in both the name and the text. {0} and {1} follow it,
		/// separated by spaces.
		/// </summary>
		[DefaultLocalizeValue("Block block 009185 {0} {1}")]
		BLOCK_BLOCK_009185,
		[DefaultLocalizeValue("Board")]
		BOARD,
		/// <summary>
		/// Two items, like BLOCK_BLOCK_009185. The next two board keys take none.
		/// </summary>
		[DefaultLocalizeValue("Board block 009179 {0} {1}")]
		BOARD_BLOCK_009179,
		[DefaultLocalizeValue("Board block 015746")]
		BOARD_BLOCK_015746,
		[DefaultLocalizeValue("Board block 034569")]
		BOARD_BLOCK_034569,
		/// <summary>
		/// This text takes one item, while BoardName further down has the same words and none.
		/// Formatting this text with no argument throws FormatException.
		/// </summary>
		[DefaultLocalizeValue("Board name {0}")]
		BOARD_NAME,
		[DefaultLocalizeValue("Board text")]
		BOARD_TEXT,
		[DefaultLocalizeValue("Building category")]
		BUILDING_CATEGORY,
		/// <summary>
		/// Three texts named after the long, periodic and short-time values of a work-behaviour
		/// setting.
		/// </summary>
		[DefaultLocalizeValue("Behaviour work enum long time mode")]
		BehaviourWorkEnumLongTimeMode,
		[DefaultLocalizeValue("Behaviour work enum periodical time mode")]
		BehaviourWorkEnumPeriodicalTimeMode,
		[DefaultLocalizeValue("Behaviour work enum short time mode")]
		BehaviourWorkEnumShortTimeMode,
		/// <summary>
		/// One item after "Board".
		/// </summary>
		[DefaultLocalizeValue("Board {0}")]
		Board,
		/// <summary>
		/// The distribution-type caption and its four options.
		/// </summary>
		[DefaultLocalizeValue("Board distribution type")]
		BoardDistributionType,
		[DefaultLocalizeValue("Board distribution type distribution board")]
		BoardDistributionTypeDistributionBoard,
		[DefaultLocalizeValue("Board distribution type emergency lightning board")]
		BoardDistributionTypeEmergencyLightningBoard,
		[DefaultLocalizeValue("Board distribution type supply board")]
		BoardDistributionTypeSupplyBoard,
		[DefaultLocalizeValue("Board distribution type work lightning board")]
		BoardDistributionTypeWorkLightningBoard,
		[DefaultLocalizeValue("Board distribution type t")]
		BoardDistributionType_t,
		[DefaultLocalizeValue("Board human")]
		BoardHuman,
		[DefaultLocalizeValue("Board human default comment")]
		BoardHumanDefaultComment,
		/// <summary>
		/// The same text as BoardInputDestination_t near the end. The two keys are translated on
		/// their own.
		/// </summary>
		[DefaultLocalizeValue("Board input destination")]
		BoardInputDestination,
		[DefaultLocalizeValue("Board input destination board")]
		BoardInputDestinationBoard,
		[DefaultLocalizeValue("Board input destination transformer")]
		BoardInputDestinationTransformer,
		[DefaultLocalizeValue("Board input type")]
		BoardInputType,
		[DefaultLocalizeValue("Board input type main board")]
		BoardInputTypeMainBoard,
		[DefaultLocalizeValue("Board input type main board transform")]
		BoardInputTypeMainBoardTransform,
		[DefaultLocalizeValue("Board input type slave board")]
		BoardInputTypeSlaveBoard,
		[DefaultLocalizeValue("Board name")]
		BoardName,
		[DefaultLocalizeValue("Board section")]
		BoardSection,
		/// <summary>
		/// The upstream-board texts. Each "Board up" text keeps the words of its name.
		/// </summary>
		[DefaultLocalizeValue("Board up el transformer")]
		BoardUp_ElTransformer,
		[DefaultLocalizeValue("Board up three phase short circuit current")]
		BoardUp_ThreePhaseShortCircuitCurrent,
		[DefaultLocalizeValue("Board up three phase short circuit current desc")]
		BoardUp_ThreePhaseShortCircuitCurrentDesc,
		[DefaultLocalizeValue("Board up voltage of hv winding")]
		BoardUp_VoltageOfHvWinding,
		[DefaultLocalizeValue("Board up voltage of lv winding")]
		BoardUp_VoltageOfLvWinding,
		[DefaultLocalizeValue("Board up wires to transformer")]
		BoardUp_WiresToTransformer,
		[DefaultLocalizeValue("Box")]
		Box,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Box tooltip {0}")]
		BoxTooltip,
		[DefaultLocalizeValue("Box ugo")]
		BoxUgo,
		[DefaultLocalizeValue("Building number")]
		BuildingNumber,
		[DefaultLocalizeValue("Bus")]
		Bus,
		/// <summary>
		/// Both tooltips take one item.
		/// </summary>
		[DefaultLocalizeValue("Bus apr board tool tip {0}")]
		BusAprBoardToolTip,
		[DefaultLocalizeValue("Bus board")]
		BusBoard,
		[DefaultLocalizeValue("Bus board tool tip {0}")]
		BusBoardToolTip,
		[DefaultLocalizeValue("Bus label")]
		BusLabel,
		/// <summary>
		/// Two shell-type values, feeding and trunk.
		/// </summary>
		[DefaultLocalizeValue("Bus shell type enum feeding")]
		BusShellTypeEnumFeeding,
		[DefaultLocalizeValue("Bus shell type enum trunk")]
		BusShellTypeEnumTrunk,
		/// <summary>
		/// The two load-setting methods in English.
		/// </summary>
		[DefaultLocalizeValue("By installed power")]
		ByInstalledPower,
		[DefaultLocalizeValue("By technical equipment")]
		ByTechnicalEquipment,
		/// <summary>
		/// Two items after the number, separated by a space.
		/// </summary>
		[DefaultLocalizeValue("Circuit breaker specification 004778 {0} {1}")]
		CIRCUIT_BREAKER_SPECIFICATION_004778,
		[DefaultLocalizeValue("Circular dependence")]
		CIRCULAR_DEPENDENCE,
		[DefaultLocalizeValue("Control device 007778")]
		CONTROL_DEVICE_007778,
		[DefaultLocalizeValue("Control device 023921")]
		CONTROL_DEVICE_023921,
		[DefaultLocalizeValue("Counter")]
		COUNTER,
		/// <summary>
		/// One item after the number.
		/// </summary>
		[DefaultLocalizeValue("Counter block block 009256 {0}")]
		COUNTER_BLOCK_BLOCK_009256,
		/// <summary>
		/// Three texts that share the "CPO object SET" prefix.
		/// </summary>
		[DefaultLocalizeValue("CPO object SET")]
		CPO_OBJECT_SET,
		[DefaultLocalizeValue("CPO object SET note")]
		CPO_OBJECT_SET_NOTE,
		[DefaultLocalizeValue("CPO object SET UGO")]
		CPO_OBJECT_SET_UGO,
		[DefaultLocalizeValue("C switch")]
		CSwitch,
		[DefaultLocalizeValue("Current transformer 002016")]
		CURRENT_TRANSFORMER_002016,
		/// <summary>
		/// Only this current-transformer text takes items, two of them. The other two take none.
		/// </summary>
		[DefaultLocalizeValue("Current transformer 003485 {0} {1}")]
		CURRENT_TRANSFORMER_003485,
		[DefaultLocalizeValue("Current transformer 011278")]
		CURRENT_TRANSFORMER_011278,
		[DefaultLocalizeValue("Cable lines on input")]
		CableLinesOnInput,
		[DefaultLocalizeValue("Calculated current phase")]
		CalculatedCurrentPhase,
		[DefaultLocalizeValue("Calculation data")]
		CalculationData,
		[DefaultLocalizeValue("Cat db parameter")]
		CatDbParameter,
		[DefaultLocalizeValue("Catecory electrica")]
		CatecoryElectrica,
		[DefaultLocalizeValue("Category boards")]
		CategoryBoards,
		[DefaultLocalizeValue("Category information")]
		CategoryInformation,
		[DefaultLocalizeValue("Centerpult comment")]
		CenterpultComment,
		/// <summary>
		/// CharDevice takes one item and CharUzo two.
		/// </summary>
		[DefaultLocalizeValue("Char device {0}")]
		CharDevice,
		[DefaultLocalizeValue("Char uzo {0} {1}")]
		CharUzo,
		/// <summary>
		/// Both texts take three items separated by spaces, so fewer than three arguments throws
		/// FormatException.
		/// </summary>
		[DefaultLocalizeValue("Check horizontal symmetric kcc message XOY {0} {1} {2}")]
		CheckHorizontalSymmetricKccMessageXOY,
		[DefaultLocalizeValue("Check horizontal symmetric kcc message zero {0} {1} {2}")]
		CheckHorizontalSymmetricKccMessageZero,
		/// <summary>
		/// Unlike the symmetry messages around it, this one takes no items.
		/// </summary>
		[DefaultLocalizeValue("Check symmetric kcc ARS 418 595 1 message zero O ym")]
		CheckSymmetricKccARS418_595_1MessageZeroOYm,
		[DefaultLocalizeValue("Check symmetric kcc message 5 x OY {0} {1} {2}")]
		CheckSymmetricKccMessage5xOY,
		[DefaultLocalizeValue("Check symmetric kcc message 5 x OY 2 {0} {1} {2}")]
		CheckSymmetricKccMessage5xOY2,
		[DefaultLocalizeValue("Check symmetric kcc message lambda {0} {1} {2}")]
		CheckSymmetricKccMessageLambda,
		[DefaultLocalizeValue("Check symmetric kcc message XO ym {0} {1} {2}")]
		CheckSymmetricKccMessageXOYm,
		/// <summary>
		/// The no-elements message takes no items, and the success text after it takes one.
		/// </summary>
		[DefaultLocalizeValue("Check symmetric kcc no elements")]
		CheckSymmetricKccNoElements,
		[DefaultLocalizeValue("Check symmetric kcc success format of ligting {0}")]
		CheckSymmetricKccSuccessFormatOfLigting,
		[DefaultLocalizeValue("Children for information")]
		ChildrenForInformation,
		[DefaultLocalizeValue("Children for order")]
		ChildrenForOrder,
		[DefaultLocalizeValue("Circuit breaker")]
		CircuitBreaker,
		[DefaultLocalizeValue("Circuit connection")]
		CircuitConnection,
		[DefaultLocalizeValue("Column line")]
		ColumnLine,
		[DefaultLocalizeValue("Combustible")]
		Combustible,
		[DefaultLocalizeValue("Comp system side reactive resis")]
		CompSystemSideReactiveResis,
		/// <summary>
		/// The compensator text takes one item, the complex-lighting text two.
		/// </summary>
		[DefaultLocalizeValue("Compensator reactive power format {0}")]
		CompensatorReactivePowerFormat,
		[DefaultLocalizeValue("Compl lighting one of {0} {1}")]
		ComplLightingOneOf,
		[DefaultLocalizeValue("Complex")]
		Complex,
		[DefaultLocalizeValue("Complex consumer")]
		ComplexConsumer,
		[DefaultLocalizeValue("Composite")]
		Composite,
		[DefaultLocalizeValue("Connect all switches")]
		Connect_all_switches,
		[DefaultLocalizeValue("Connection simple")]
		ConnectionSimple,
		[DefaultLocalizeValue("Consumer name")]
		ConsumerName,
		[DefaultLocalizeValue("Consumer prp sel descr")]
		ConsumerPrpSelDescr,
		[DefaultLocalizeValue("Consumers of power")]
		ConsumersOfPower,
		[DefaultLocalizeValue("Copy device")]
		CopyDevice,
		/// <summary>
		/// Three power-factor keys with slightly different texts: Cos fi, Cos phi and Cos phi prop.
		/// </summary>
		[DefaultLocalizeValue("Cos fi")]
		CosFi,
		[DefaultLocalizeValue("Cos phi")]
		CosPhi,
		[DefaultLocalizeValue("Cos phi prop")]
		CosPhiProp,
		[DefaultLocalizeValue("Create schema")]
		CreateSchema,
		[DefaultLocalizeValue("Cs additional cable length")]
		CsAdditionalCableLength,
		[DefaultLocalizeValue("Cs define optic axe lighting")]
		CsDefineOpticAxeLighting,
		[DefaultLocalizeValue("Cs define optic axe lighting 1")]
		CsDefineOpticAxeLighting1,
		[DefaultLocalizeValue("Cs group")]
		CsGroup,
		[DefaultLocalizeValue("Cs grouping")]
		CsGrouping,
		[DefaultLocalizeValue("Cs tequip")]
		CsTequip,
		/// <summary>
		/// The alternating and direct current types.
		/// </summary>
		[DefaultLocalizeValue("Current type enum alternating")]
		CurrentTypeEnumAlternating,
		[DefaultLocalizeValue("Current type enum direct")]
		CurrentTypeEnumDirect,
		[DefaultLocalizeValue("Description device model")]
		DESCRIPTION_DEVICE_MODEL,
		[DefaultLocalizeValue("Description work mode")]
		DESCRIPTION_WORK_MODE,
		[DefaultLocalizeValue("Distribution board main group")]
		DISTRIBUTION_BOARD_MAIN_GROUP,
		/// <summary>
		/// The numbers appear in both the names and the texts.
		/// </summary>
		[DefaultLocalizeValue("Db name 112")]
		DbName112,
		[DefaultLocalizeValue("Db name 155")]
		DbName155,
		[DefaultLocalizeValue("Db properties")]
		DbProperties,
		[DefaultLocalizeValue("Default label")]
		DefaultLabel,
		/// <summary>
		/// The voltage-drop property texts in English.
		/// </summary>
		[DefaultLocalizeValue("Delta U additional")]
		DeltaUAdditional,
		[DefaultLocalizeValue("Delta U up calculated prp")]
		DeltaUUpCalculatedPrp,
		[DefaultLocalizeValue("Delta U up prp")]
		DeltaUUpPrp,
		[DefaultLocalizeValue("Description uzo")]
		DescriptionUzo,
		[DefaultLocalizeValue("Dev outputs power")]
		DevOutputsPower,
		[DefaultLocalizeValue("Diogonal labels")]
		DiogonalLabels,
		/// <summary>
		/// Each resistance quantity has a caption and a desc text, listed caption first.
		/// </summary>
		[DefaultLocalizeValue("Direct reactance")]
		DirectReactance,
		[DefaultLocalizeValue("Direct reactance desc")]
		DirectReactanceDesc,
		[DefaultLocalizeValue("Direct sequence active resistance")]
		DirectSequenceActiveResistance,
		[DefaultLocalizeValue("Direct sequence active resistance desc")]
		DirectSequenceActiveResistanceDesc,
		[DefaultLocalizeValue("Displayed reserve")]
		DisplayedReserve,
		[DefaultLocalizeValue("Documentations")]
		Documentations,
		[DefaultLocalizeValue("Dot field type")]
		DotFieldType,
		[DefaultLocalizeValue("Dyn safe resistance")]
		DynSafeResistance,
		[DefaultLocalizeValue("Electrical panels")]
		ELECTRICAL_PANELS,
		[DefaultLocalizeValue("Electric block board")]
		ELECTRIC_BLOCK_BOARD,
		[DefaultLocalizeValue("Electric board")]
		ELECTRIC_BOARD,
		[DefaultLocalizeValue("Electro category")]
		ELECTRO_CATEGORY,
		[DefaultLocalizeValue("Electro consumers")]
		ELECTRO_CONSUMERS,
		[DefaultLocalizeValue("Electro lighting")]
		ELECTRO_LIGHTING,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("ELR {0}")]
		ELR,
		[DefaultLocalizeValue("Enclosure")]
		ENCLOSURE,
		[DefaultLocalizeValue("ESN")]
		ESN,
		[DefaultLocalizeValue("El 3030")]
		El3030,
		[DefaultLocalizeValue("El amperemeter")]
		ElAmperemeter,
		[DefaultLocalizeValue("El base board")]
		ElBaseBoard,
		[DefaultLocalizeValue("El block purpose distr block")]
		ElBlockPurposeDistrBlock,
		[DefaultLocalizeValue("El block purpose input block")]
		ElBlockPurposeInputBlock,
		[DefaultLocalizeValue("El block purpose output block")]
		ElBlockPurposeOutputBlock,
		/// <summary>
		/// Nine board utility types, sorted by name.
		/// </summary>
		[DefaultLocalizeValue("El board utility type enum cokol")]
		ElBoardUtilityTypeEnumCokol,
		[DefaultLocalizeValue("El board utility type enum condition")]
		ElBoardUtilityTypeEnumCondition,
		[DefaultLocalizeValue("El board utility type enum door")]
		ElBoardUtilityTypeEnumDoor,
		[DefaultLocalizeValue("El board utility type enum inner door")]
		ElBoardUtilityTypeEnumInnerDoor,
		[DefaultLocalizeValue("El board utility type enum rail")]
		ElBoardUtilityTypeEnumRail,
		[DefaultLocalizeValue("El board utility type enum roof")]
		ElBoardUtilityTypeEnumRoof,
		[DefaultLocalizeValue("El board utility type enum shassi")]
		ElBoardUtilityTypeEnumShassi,
		[DefaultLocalizeValue("El board utility type enum slab")]
		ElBoardUtilityTypeEnumSlab,
		[DefaultLocalizeValue("El board utility type enum stable")]
		ElBoardUtilityTypeEnumStable,
		[DefaultLocalizeValue("El box")]
		ElBox,
		[DefaultLocalizeValue("El C switch")]
		ElCSwitch,
		/// <summary>
		/// The two conductor designs, monolithic and stranded.
		/// </summary>
		[DefaultLocalizeValue("El cable cord constr monolithic wire")]
		ElCableCordConstrMonolithicWire,
		[DefaultLocalizeValue("El cable cord constr stranded wire")]
		ElCableCordConstrStrandedWire,
		[DefaultLocalizeValue("El central control station")]
		ElCentralControlStation,
		[DefaultLocalizeValue("El compensator reactive power")]
		ElCompensatorReactivePower,
		[DefaultLocalizeValue("El complex consumer")]
		ElComplexConsumer,
		[DefaultLocalizeValue("El current mag")]
		ElCurrentMag,
		[DefaultLocalizeValue("El dd consumer")]
		ElDdConsumer,
		[DefaultLocalizeValue("El dot field")]
		ElDotField,
		[DefaultLocalizeValue("El engine")]
		ElEngine,
		/// <summary>
		/// Three consumer categories: apartment, lighting consumer and power consumer.
		/// </summary>
		[DefaultLocalizeValue("El ex consumer category apartment")]
		ElExConsumerCategoryApartment,
		[DefaultLocalizeValue("El ex consumer category lighting consumer")]
		ElExConsumerCategoryLightingConsumer,
		[DefaultLocalizeValue("El ex consumer category power consumer")]
		ElExConsumerCategoryPowerConsumer,
		[DefaultLocalizeValue("El fider utility")]
		ElFiderUtility,
		[DefaultLocalizeValue("El fider utility set")]
		ElFiderUtilitySet,
		[DefaultLocalizeValue("El frequence transformer")]
		ElFrequenceTransformer,
		[DefaultLocalizeValue("El frequence transformer box")]
		ElFrequenceTransformerBox,
		[DefaultLocalizeValue("El gadget layer")]
		ElGadgetLayer,
		[DefaultLocalizeValue("El heater")]
		ElHeater,
		[DefaultLocalizeValue("El high load current mag")]
		ElHighLoadCurrentMag,
		[DefaultLocalizeValue("El knife switch")]
		ElKnifeSwitch,
		[DefaultLocalizeValue("El light utility set")]
		ElLightUtilitySet,
		[DefaultLocalizeValue("El load current mag")]
		ElLoadCurrentMag,
		[DefaultLocalizeValue("El local control station")]
		ElLocalControlStation,
		/// <summary>
		/// Three lighting work modes: backup, emergency and repair.
		/// </summary>
		[DefaultLocalizeValue("El lt work mode backup mode")]
		ElLtWorkModeBackupMode,
		[DefaultLocalizeValue("El lt work mode emergency mode")]
		ElLtWorkModeEmergencyMode,
		[DefaultLocalizeValue("El lt work mode repair mode")]
		ElLtWorkModeRepairMode,
		[DefaultLocalizeValue("El over voltage")]
		ElOverVoltage,
		[DefaultLocalizeValue("El panel")]
		ElPanel,
		/// <summary>
		/// ElPanelInputFiderName takes three items and ElPanelTitleTempl one.
		/// </summary>
		[DefaultLocalizeValue("El panel input fider name {0} {1} {2}")]
		ElPanelInputFiderName,
		[DefaultLocalizeValue("El panel title templ {0}")]
		ElPanelTitleTempl,
		[DefaultLocalizeValue("El push button station")]
		ElPushButtonStation,
		[DefaultLocalizeValue("El push button station block L")]
		ElPushButtonStationBlockL,
		[DefaultLocalizeValue("El push button station comment")]
		ElPushButtonStationComment,
		[DefaultLocalizeValue("El push button station ugo")]
		ElPushButtonStationUgo,
		[DefaultLocalizeValue("El refire switch")]
		ElRefireSwitch,
		[DefaultLocalizeValue("El resist reactor")]
		ElResistReactor,
		[DefaultLocalizeValue("El rtm complex")]
		ElRtmComplex,
		[DefaultLocalizeValue("El scs trace")]
		ElScsTrace,
		[DefaultLocalizeValue("El shielding unit")]
		ElShieldingUnit,
		[DefaultLocalizeValue("El shielding unit basic")]
		ElShieldingUnitBasic,
		[DefaultLocalizeValue("El single box")]
		ElSingleBox,
		[DefaultLocalizeValue("El socket")]
		ElSocket,
		[DefaultLocalizeValue("El socket section master name")]
		ElSocketSectionMasterName,
		[DefaultLocalizeValue("El socket section text")]
		ElSocketSectionText,
		[DefaultLocalizeValue("El socket utility set text")]
		ElSocketUtilitySetText,
		[DefaultLocalizeValue("El socket utility text")]
		ElSocketUtilityText,
		[DefaultLocalizeValue("El switch")]
		ElSwitch,
		/// <summary>
		/// One item appended after "template".
		/// </summary>
		[DefaultLocalizeValue("El switch name template {0}")]
		ElSwitchNameTemplate,
		[DefaultLocalizeValue("El transformer")]
		ElTransformer,
		[DefaultLocalizeValue("Electric power plan contour columns and beams force lines")]
		ElectricPowerPlanContourColumnsAndBeamsForceLines,
		[DefaultLocalizeValue("Electrical board utility name")]
		ElectricalBoardUtilityName,
		[DefaultLocalizeValue("Electrical cabinet")]
		ElectricalCabinet,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Electrical panel name with par {0}")]
		ElectricalPanelNameWithPar,
		[DefaultLocalizeValue("Electrical switch")]
		ElectricalSwitch,
		[DefaultLocalizeValue("Electricity")]
		Electricity,
		[DefaultLocalizeValue("Electrics")]
		Electrics,
		[DefaultLocalizeValue("Els board")]
		ElsBoard,
		[DefaultLocalizeValue("Els cable wire")]
		ElsCableWire,
		[DefaultLocalizeValue("Els count")]
		ElsCount,
		[DefaultLocalizeValue("Els length")]
		ElsLength,
		[DefaultLocalizeValue("Els panel")]
		ElsPanel,
		[DefaultLocalizeValue("Els rail")]
		ElsRail,
		[DefaultLocalizeValue("Els recursion")]
		ElsRecursion,
		[DefaultLocalizeValue("Els room extension")]
		ElsRoomExtension,
		[DefaultLocalizeValue("Emergy stop")]
		EmergyStop,
		[DefaultLocalizeValue("Empty board non manual")]
		EmptyBoardNonManual,
		[DefaultLocalizeValue("Entrance from building")]
		EntranceFromBuilding,
		[DefaultLocalizeValue("Entrance from floor")]
		EntranceFromFloor,
		[DefaultLocalizeValue("Env light look category")]
		EnvLightLookCategory,
		[DefaultLocalizeValue("Env lum ll")]
		EnvLumLl,
		/// <summary>
		/// Both texts take one item.
		/// </summary>
		[DefaultLocalizeValue("Env tooltip descr temperature {0}")]
		EnvTooltipDescrTemperature,
		[DefaultLocalizeValue("Environment light look category {0}")]
		EnvironmentLightLookCategory,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Facility mounting height {0}")]
		FACILITY_MOUNTING_HEIGHT,
		/// <summary>
		/// Each text takes one item.
		/// </summary>
		[DefaultLocalizeValue("FR 1 P 1 {0}")]
		FR1_P1,
		[DefaultLocalizeValue("FR 3 P 1 {0}")]
		FR3_P1,
		[DefaultLocalizeValue("Fider")]
		Fider,
		[DefaultLocalizeValue("Fider board mark")]
		FiderBoardMark,
		[DefaultLocalizeValue("Fider delta up de")]
		FiderDeltaUpDe,
		[DefaultLocalizeValue("Fider filling inst current")]
		FiderFilling_InstCurrent,
		/// <summary>
		/// Each fider type caption has a plain key and an NCU key.
		/// </summary>
		[DefaultLocalizeValue("Fider full type")]
		FiderFullType,
		[DefaultLocalizeValue("Fider full type NCU")]
		FiderFullTypeNCU,
		[DefaultLocalizeValue("Fider out num")]
		FiderOutNum,
		[DefaultLocalizeValue("Fider type")]
		FiderType,
		[DefaultLocalizeValue("Fider type NCU")]
		FiderTypeNCU,
		[DefaultLocalizeValue("Frequence transformer")]
		FrequenceTransformer,
		[DefaultLocalizeValue("Frequency count str")]
		FrequencyCountStr,
		[DefaultLocalizeValue("Full specific resistance")]
		FullSpecificResistance,
		[DefaultLocalizeValue("Fuse description")]
		FuseDescription,
		[DefaultLocalizeValue("Gamma angle")]
		GAMMA_ANGLE,
		[DefaultLocalizeValue("Gamma angle description")]
		GAMMA_ANGLE_DESCRIPTION,
		[DefaultLocalizeValue("Geche")]
		Geche,
		[DefaultLocalizeValue("General P")]
		GeneralP,
		[DefaultLocalizeValue("Group in spec")]
		GroupInSpec,
		[DefaultLocalizeValue("Group property main")]
		GroupPropertyMain,
		[DefaultLocalizeValue("Group property marks")]
		GroupPropertyMarks,
		[DefaultLocalizeValue("Group property raschet")]
		GroupPropertyRaschet,
		[DefaultLocalizeValue("Group property specification")]
		GroupPropertySpecification,
		[DefaultLocalizeValue("Gx kind")]
		GxKind,
		[DefaultLocalizeValue("Gx L")]
		GxL,
		[DefaultLocalizeValue("Gx prop")]
		GxProp,
		[DefaultLocalizeValue("Height PRP M")]
		HEIGHT_PRP_M,
		/// <summary>
		/// Yes/no captions, each beginning with "Has".
		/// </summary>
		[DefaultLocalizeValue("Has current release scale")]
		HasCurrentReleaseScale,
		[DefaultLocalizeValue("Has heat safe element")]
		HasHeatSafeElement,
		[DefaultLocalizeValue("Has openning lock")]
		HasOpenningLock,
		[DefaultLocalizeValue("Has safe element")]
		HasSafeElement,
		[DefaultLocalizeValue("Has uzo element")]
		HasUzoElement,
		/// <summary>
		/// Yes/no captions, each beginning with "Have".
		/// </summary>
		[DefaultLocalizeValue("Have central control")]
		HaveCentralControl,
		[DefaultLocalizeValue("Have local board")]
		HaveLocalBoard,
		[DefaultLocalizeValue("Have local control")]
		HaveLocalControl,
		[DefaultLocalizeValue("Have switchgear")]
		HaveSwitchgear,
		[DefaultLocalizeValue("Heater")]
		Heater,
		[DefaultLocalizeValue("IN fider")]
		IN_fider,
		/// <summary>
		/// Underscores in the name stand where the text has a space.
		/// </summary>
		[DefaultLocalizeValue("Ics kz")]
		Ics___Kz_,
		[DefaultLocalizeValue("Illumination legend layer")]
		IlluminationLegendLayer,
		[DefaultLocalizeValue("In fider name")]
		InFiderName,
		[DefaultLocalizeValue("Incombustible")]
		Incombustible,
		/// <summary>
		/// Each of the three Info texts takes one item.
		/// </summary>
		[DefaultLocalizeValue("Info {0}")]
		Info,
		[DefaultLocalizeValue("Info rail {0}")]
		InfoRail,
		[DefaultLocalizeValue("Info standart {0}")]
		InfoStandart,
		[DefaultLocalizeValue("Input")]
		Input,
		[DefaultLocalizeValue("Input fider calc")]
		InputFiderCalc,
		[DefaultLocalizeValue("Inputs apr fider board")]
		InputsAprFiderBoard,
		[DefaultLocalizeValue("Inputs bus board")]
		InputsBusBoard,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Inst cur {0}")]
		InstCur,
		[DefaultLocalizeValue("Is deleted")]
		IsDeleted,
		[DefaultLocalizeValue("Is flat real mode")]
		IsFlatRealMode,
		[DefaultLocalizeValue("Is release breaker")]
		IsReleaseBreaker,
		[DefaultLocalizeValue("Is rtm")]
		IsRtm,
		[DefaultLocalizeValue("Isoline complex layer")]
		IsolineComplexLayer,
		[DefaultLocalizeValue("Isoline emergency complex layer")]
		IsolineEmergencyComplexLayer,
		[DefaultLocalizeValue("Iкз {0}")]
		Iкз,
		/// <summary>
		/// No format item here.
		/// </summary>
		[DefaultLocalizeValue("Iр А")]
		Iр_А,
		[DefaultLocalizeValue("K itest")]
		KItest,
		[DefaultLocalizeValue("KPD")]
		KPD,
		[DefaultLocalizeValue("K start")]
		KStart,
		[DefaultLocalizeValue("Ki")]
		Ki,
		[DefaultLocalizeValue("Ki prop")]
		KiProp,
		[DefaultLocalizeValue("Kind of light local")]
		KindOfLightLocal,
		[DefaultLocalizeValue("Kst prp")]
		KstPrp,
		/// <summary>
		/// Two keys that differ only by the trailing 1.
		/// </summary>
		[DefaultLocalizeValue("Kz result KF")]
		KzResult_KF,
		[DefaultLocalizeValue("Kz result KF 1")]
		KzResult_KF1,
		/// <summary>
		/// Only the OBJECT_NOTE_STANDARD text and LR take an item.
		/// </summary>
		[DefaultLocalizeValue("Lighting count IN room")]
		LIGHTING_COUNT_IN_ROOM,
		[DefaultLocalizeValue("Lighting instance object note standard {0}")]
		LIGHTING_INSTANCE_OBJECT_NOTE_STANDARD,
		[DefaultLocalizeValue("LR {0}")]
		LR,
		[DefaultLocalizeValue("Label prop")]
		LabelProp,
		[DefaultLocalizeValue("Lc prop work mode")]
		LcPropWorkMode,
		[DefaultLocalizeValue("Lc prop work mode description")]
		LcPropWorkModeDescription,
		[DefaultLocalizeValue("Light look")]
		LightLook,
		[DefaultLocalizeValue("Lighting area contour layer")]
		LightingAreaContourLayer,
		[DefaultLocalizeValue("Lighting installation")]
		LightingInstallation,
		[DefaultLocalizeValue("Lighting level")]
		LightingLevel,
		[DefaultLocalizeValue("Lighting params")]
		LightingParams,
		[DefaultLocalizeValue("Line")]
		Line,
		[DefaultLocalizeValue("List switch sections")]
		ListSwitchSections,
		[DefaultLocalizeValue("Ll additional cable length")]
		LlAdditionalCableLength,
		[DefaultLocalizeValue("Ll frequence transformer")]
		LlFrequenceTransformer,
		[DefaultLocalizeValue("Ll frequence transformer box")]
		LlFrequenceTransformerBox,
		[DefaultLocalizeValue("Ll knife box")]
		LlKnifeBox,
		[DefaultLocalizeValue("Ll knife switch")]
		LlKnifeSwitch,
		[DefaultLocalizeValue("Ll safe device")]
		LlSafeDevice,
		[DefaultLocalizeValue("Ll safe device box")]
		LlSafeDeviceBox,
		/// <summary>
		/// The load-category captions and their options.
		/// </summary>
		[DefaultLocalizeValue("Load category")]
		LoadCategory,
		[DefaultLocalizeValue("Load category is board")]
		LoadCategoryIsBoard,
		[DefaultLocalizeValue("Loading category board")]
		LoadingCategoryBoard,
		[DefaultLocalizeValue("Loading category complex")]
		LoadingCategoryComplex,
		[DefaultLocalizeValue("Loading category engine")]
		LoadingCategoryEngine,
		[DefaultLocalizeValue("Loading category heating")]
		LoadingCategoryHeating,
		[DefaultLocalizeValue("Lowe delata up de")]
		LoweDelataUpDe,
		[DefaultLocalizeValue("Lpm grid complex")]
		LpmGridComplex,
		[DefaultLocalizeValue("Lum room work surface height mm")]
		LumRoomWorkSurfaceHeightMm,
		[DefaultLocalizeValue("Lux")]
		Lux,
		[DefaultLocalizeValue("Management category")]
		MANAGEMENT_CATEGORY,
		[DefaultLocalizeValue("Marking switches")]
		MARKING_SWITCHES,
		[DefaultLocalizeValue("Marking switches note")]
		MARKING_SWITCHES_NOTE,
		/// <summary>
		/// MOUNT_PLACE and MountPlace further down both read "Mount place" and are separate keys.
		/// </summary>
		[DefaultLocalizeValue("Mount place")]
		MOUNT_PLACE,
		[DefaultLocalizeValue("Mark type")]
		MarkType,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Master BP help tip header {0}")]
		MasterBPHelpTipHeader,
		[DefaultLocalizeValue("Measure and accoun device object")]
		MeasureAndAccounDeviceObject,
		[DefaultLocalizeValue("Min lum lights discharge prsb")]
		MinLumLightsDischargePrsb,
		[DefaultLocalizeValue("Min time of emergency lighting")]
		MinTimeOfEmergencyLighting,
		[DefaultLocalizeValue("Min unlink current")]
		MinUnlinkCurrent,
		[DefaultLocalizeValue("Module board")]
		ModuleBoard,
		[DefaultLocalizeValue("Mount place")]
		MountPlace,
		[DefaultLocalizeValue("Mounting board")]
		MountingBoard,
		/// <summary>
		/// Each of the three mounting texts takes one item.
		/// </summary>
		[DefaultLocalizeValue("Mounting board tool tip {0}")]
		MountingBoardToolTip,
		[DefaultLocalizeValue("Mounting heigh localization string {0}")]
		MountingHeighLocalizationString,
		[DefaultLocalizeValue("Mounting height {0}")]
		MountingHeight,
		[DefaultLocalizeValue("Mst dev comment")]
		MstDevComment,
		[DefaultLocalizeValue("Mst dev label")]
		MstDevLabel,
		[DefaultLocalizeValue("My consumers count")]
		MyConsumersCount,
		[DefaultLocalizeValue("N phase prop")]
		NPhaseProp,
		[DefaultLocalizeValue("NTP KC text")]
		NTP_KC_TEXT,
		[DefaultLocalizeValue("Name")]
		Name,
		/// <summary>
		/// Numbered keys whose texts repeat the number. Only 10155 to 10157 and 12251 to 12253 take
		/// an item.
		/// </summary>
		[DefaultLocalizeValue("Name 10037")]
		Name10037,
		[DefaultLocalizeValue("Name 10040")]
		Name10040,
		[DefaultLocalizeValue("Name 10046")]
		Name10046,
		[DefaultLocalizeValue("Name 10054")]
		Name10054,
		[DefaultLocalizeValue("Name 10055")]
		Name10055,
		[DefaultLocalizeValue("Name 10056")]
		Name10056,
		[DefaultLocalizeValue("Name 10057")]
		Name10057,
		[DefaultLocalizeValue("Name 10059")]
		Name10059,
		[DefaultLocalizeValue("Name 10080")]
		Name10080,
		[DefaultLocalizeValue("Name 10155 {0}")]
		Name10155,
		[DefaultLocalizeValue("Name 10156 {0}")]
		Name10156,
		[DefaultLocalizeValue("Name 10157 {0}")]
		Name10157,
		[DefaultLocalizeValue("Name 10347")]
		Name10347,
		[DefaultLocalizeValue("Name 12250")]
		Name12250,
		[DefaultLocalizeValue("Name 12251 {0}")]
		Name12251,
		[DefaultLocalizeValue("Name 12252 {0}")]
		Name12252,
		[DefaultLocalizeValue("Name 12253 {0}")]
		Name12253,
		[DefaultLocalizeValue("Name 12259")]
		Name12259,
		[DefaultLocalizeValue("Name 5024")]
		Name5024,
		[DefaultLocalizeValue("Name electrical panel")]
		NameElectricalPanel,
		[DefaultLocalizeValue("Name spec category 1073")]
		NameSpecCategory1073,
		[DefaultLocalizeValue("Needed lux PM")]
		NeededLuxPM,
		[DefaultLocalizeValue("New file")]
		NewFile,
		/// <summary>
		/// A message text with no items.
		/// </summary>
		[DefaultLocalizeValue("No objects selected message")]
		NoObjectsSelectedMessage,
		[DefaultLocalizeValue("Note")]
		Note,
		[DefaultLocalizeValue("Ntp")]
		Ntp,
		[DefaultLocalizeValue("Ntp kc")]
		NtpKc,
		[DefaultLocalizeValue("Ntp kc descr")]
		NtpKcDescr,
		/// <summary>
		/// The zero-sequence captions, each followed by its desc text.
		/// </summary>
		[DefaultLocalizeValue("Null sequence active resistance")]
		NullSequenceActiveResistance,
		[DefaultLocalizeValue("Null sequence active resistance desc")]
		NullSequenceActiveResistanceDesc,
		[DefaultLocalizeValue("Null sequence reactance")]
		NullSequenceReactance,
		[DefaultLocalizeValue("Null sequence reactance desc")]
		NullSequenceReactanceDesc,
		[DefaultLocalizeValue("OBJ elec engine")]
		OBJ_ELEC_ENGINE,
		[DefaultLocalizeValue("OBJ elec heater")]
		OBJ_ELEC_HEATER,
		[DefaultLocalizeValue("Other consumer category")]
		OtherConsumerCategory,
		/// <summary>
		/// The outgoing feeder name and the two outgoing-feeders captions.
		/// </summary>
		[DefaultLocalizeValue("Out fider name")]
		OutFiderName,
		[DefaultLocalizeValue("Out fiders")]
		OutFiders,
		[DefaultLocalizeValue("Out fiders t")]
		OutFiders_t,
		[DefaultLocalizeValue("Phases")]
		PHASES,
		[DefaultLocalizeValue("Povering mode category")]
		POVERING_MODE_CATEGORY,
		[DefaultLocalizeValue("Primary inom")]
		PRIMARY_INOM,
		[DefaultLocalizeValue("Product name")]
		PRODUCT_NAME,
		[DefaultLocalizeValue("Product name 22")]
		PRODUCT_NAME22,
		/// <summary>
		/// These Latin P keys are separate from the Cyrillic П7_5_1_ and П7_5_2__ further down.
		/// </summary>
		[DefaultLocalizeValue("P 7 5 1")]
		P_7_5_1,
		[DefaultLocalizeValue("P 7 5 2")]
		P_7_5_2,
		[DefaultLocalizeValue("P 7 5 3")]
		P_7_5_3,
		[DefaultLocalizeValue("Path position title regular expression pattern cord")]
		PathPositionTitleRegularExpressionPatternCord,
		[DefaultLocalizeValue("Pdbhn")]
		Pdbhn,
		[DefaultLocalizeValue("Phase")]
		Phase,
		[DefaultLocalizeValue("Phase 1")]
		Phase1,
		[DefaultLocalizeValue("Phase 2")]
		Phase2,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Phase t {0}")]
		Phase_t,
		[DefaultLocalizeValue("Plat selector table cwt caption")]
		PlatSelectorTableCwtCaption,
		[DefaultLocalizeValue("Pnom")]
		Pnom,
		[DefaultLocalizeValue("Pnom board")]
		PnomBoard,
		[DefaultLocalizeValue("Poles")]
		Poles,
		[DefaultLocalizeValue("Power")]
		Power,
		/// <summary>
		/// Power results for the normal and emergency modes.
		/// </summary>
		[DefaultLocalizeValue("Power calc result")]
		PowerCalcResult,
		[DefaultLocalizeValue("Power result emergency mode")]
		PowerResultEmergencyMode,
		[DefaultLocalizeValue("Power result normal mode")]
		PowerResultNormalMode,
		/// <summary>
		/// Property captions for where cosφ, Kc and the building input are used.
		/// </summary>
		[DefaultLocalizeValue("Prop location use cos phi")]
		PropLocationUseCosPhi,
		[DefaultLocalizeValue("Prop location use kc")]
		PropLocationUseKc,
		[DefaultLocalizeValue("Prop location use on input to building")]
		PropLocationUseOnInputToBuilding,
		[DefaultLocalizeValue("Prop location use on input to building tooltip")]
		PropLocationUseOnInputToBuildingTooltip,
		[DefaultLocalizeValue("Prop nominal current")]
		PropNominalCurrent,
		[DefaultLocalizeValue("Prop row number")]
		PropRowNumber,
		[DefaultLocalizeValue("Prop use add cable")]
		PropUseAddCable,
		[DefaultLocalizeValue("Prop Z")]
		PropZ,
		[DefaultLocalizeValue("Property board expand in spec")]
		PropertyBoardExpandInSpec,
		[DefaultLocalizeValue("Protection device")]
		ProtectionDevice,
		[DefaultLocalizeValue("Protection device uzo")]
		ProtectionDeviceUzo,
		/// <summary>
		/// The purpose options of a fixture or feeder in English.
		/// </summary>
		[DefaultLocalizeValue("Purpose emergency")]
		PurposeEmergency,
		[DefaultLocalizeValue("Purpose expand FOR INFORMATION")]
		PurposeExpandFOR_INFORMATION,
		[DefaultLocalizeValue("Purpose expand FOR ORDER")]
		PurposeExpandFOR_ORDER,
		[DefaultLocalizeValue("Purpose expand in spec")]
		PurposeExpandInSpec,
		[DefaultLocalizeValue("Purpose reserve")]
		PurposeReserve,
		[DefaultLocalizeValue("Purpose work")]
		PurposeWork,
		[DefaultLocalizeValue("Purpose work only normal")]
		PurposeWorkOnlyNormal,
		/// <summary>
		/// Calculation captions without items.
		/// </summary>
		[DefaultLocalizeValue("Q calc var 1")]
		QCalcVar1,
		[DefaultLocalizeValue("Qclnb")]
		Qclnb,
		[DefaultLocalizeValue("Qhbma")]
		Qhbma,
		/// <summary>
		/// The text takes two items separated by a space.
		/// </summary>
		[DefaultLocalizeValue("Rect property grid title {0} {1}")]
		RectPropertyGridTitle,
		[DefaultLocalizeValue("Release current")]
		ReleaseCurrent,
		/// <summary>
		/// Report column captions, each beginning with "Rep".
		/// </summary>
		[DefaultLocalizeValue("Rep board")]
		RepBoard,
		[DefaultLocalizeValue("Rep cable inom")]
		RepCableInom,
		[DefaultLocalizeValue("Rep cable mark")]
		RepCableMark,
		[DefaultLocalizeValue("Rep cable section")]
		RepCableSection,
		[DefaultLocalizeValue("Rep cable th")]
		RepCableTh,
		[DefaultLocalizeValue("Rep cable tkz max")]
		RepCableTkzMax,
		[DefaultLocalizeValue("Rep designation")]
		RepDesignation,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Resist reactor header {0}")]
		ResistReactorHeader,
		[DefaultLocalizeValue("Rknka")]
		Rknka,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("SCSMV line tooltip {0}")]
		SCSMVLineTooltip,
		[DefaultLocalizeValue("S calc va 1")]
		SCalcVa1,
		[DefaultLocalizeValue("Secondary inom")]
		SECONDARY_INOM,
		[DefaultLocalizeValue("SEC fider")]
		SEC_fider,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("SHELL NAME t {0}")]
		SHELL_NAME_t,
		[DefaultLocalizeValue("Show optic AXE")]
		SHOW_OPTIC_AXE,
		[DefaultLocalizeValue("SP 31 110")]
		SP_31_110,
		[DefaultLocalizeValue("System PRP onto buss OF TP text")]
		SYSTEM_PRP_ONTO_BUSS_OF_TP_TEXT,
		/// <summary>
		/// Safe-device captions.
		/// </summary>
		[DefaultLocalizeValue("Safe automat")]
		SafeAutomat,
		[DefaultLocalizeValue("Safe device")]
		SafeDevice,
		[DefaultLocalizeValue("Safe el max commutation")]
		SafeElMaxCommutation,
		[DefaultLocalizeValue("Schema specification standart board title")]
		SchemaSpecificationStandartBoardTitle,
		[DefaultLocalizeValue("Sec fider name")]
		SecFiderName,
		[DefaultLocalizeValue("Segment")]
		Segment,
		[DefaultLocalizeValue("Segment of bus line")]
		SegmentOfBusLine,
		[DefaultLocalizeValue("Select illuminated")]
		SelectIlluminated,
		[DefaultLocalizeValue("Self start time")]
		SelfStartTime,
		[DefaultLocalizeValue("Shell")]
		Shell,
		[DefaultLocalizeValue("Sheme element")]
		ShemeElement,
		[DefaultLocalizeValue("Shielding unit")]
		ShieldingUnit,
		/// <summary>
		/// Both texts take one item.
		/// </summary>
		[DefaultLocalizeValue("Soc upper measure bound {0}")]
		SocUpperMeasureBound,
		[DefaultLocalizeValue("Socket {0}")]
		Socket,
		[DefaultLocalizeValue("Sp building T 11")]
		SpBuildingT11,
		[DefaultLocalizeValue("Sp calculation")]
		SpCalculation,
		[DefaultLocalizeValue("Spec category board utility")]
		SpecCategoryBoardUtility,
		/// <summary>
		/// SpecInstCur and SpecRatedCur take one item each, and SpecReleaseRange two.
		/// </summary>
		[DefaultLocalizeValue("Spec inst cur {0}")]
		SpecInstCur,
		[DefaultLocalizeValue("Spec name board utility")]
		SpecNameBoardUtility,
		[DefaultLocalizeValue("Spec rated cur {0}")]
		SpecRatedCur,
		[DefaultLocalizeValue("Spec release range {0} {1}")]
		SpecReleaseRange,
		[DefaultLocalizeValue("Spec tables")]
		SpecTables,
		[DefaultLocalizeValue("Spec main")]
		Spec_Main,
		[DefaultLocalizeValue("Specification string")]
		SpecificationString,
		[DefaultLocalizeValue("Specification type")]
		SpecificationType,
		[DefaultLocalizeValue("Start current and nominal current ratio")]
		StartCurrentAndNominalCurrentRatio,
		[DefaultLocalizeValue("Start current and nominal current ratio prop")]
		StartCurrentAndNominalCurrentRatioProp,
		[DefaultLocalizeValue("Start time")]
		StartTime,
		[DefaultLocalizeValue("Starter automatic switch")]
		StarterAutomaticSwitch,
		[DefaultLocalizeValue("Starter description")]
		StarterDescription,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Station tree element {0}")]
		StationTreeElement,
		[DefaultLocalizeValue("Supply serve category")]
		SupplyServeCategory,
		[DefaultLocalizeValue("Supply serve category first exp")]
		SupplyServeCategoryFirstExp,
		[DefaultLocalizeValue("Svg objects missed header")]
		SvgObjectsMissedHeader,
		[DefaultLocalizeValue("Switch")]
		Switch,
		[DefaultLocalizeValue("Switch category")]
		SwitchCategory,
		[DefaultLocalizeValue("Switch sections abbr note field")]
		SwitchSectionsAbbrNoteField,
		[DefaultLocalizeValue("Switch sections list")]
		SwitchSectionsList,
		[DefaultLocalizeValue("Switch unit")]
		SwitchUnit,
		[DefaultLocalizeValue("T 11")]
		T11,
		[DefaultLocalizeValue("TA phase")]
		TA_PHASE,
		[DefaultLocalizeValue("TA phase note")]
		TA_PHASE_NOTE,
		[DefaultLocalizeValue("Table name")]
		TableName,
		[DefaultLocalizeValue("Table type 3102")]
		TableType_3102,
		/// <summary>
		/// The TeAddProp texts share that prefix.
		/// </summary>
		[DefaultLocalizeValue("Te add prop 2 equip list to boards")]
		TeAddProp2_EquipListToBoards,
		[DefaultLocalizeValue("Te add prop eempty label te")]
		TeAddProp_EemptyLabelTe,
		[DefaultLocalizeValue("Te add prop empty cos phi")]
		TeAddProp_EmptyCosPhi,
		[DefaultLocalizeValue("Te add prop empty gxl group")]
		TeAddProp_EmptyGxlGroup,
		[DefaultLocalizeValue("Te add prop empty ki")]
		TeAddProp_EmptyKi,
		[DefaultLocalizeValue("Te add prop first nec property")]
		TeAddProp_FirstNecProperty,
		[DefaultLocalizeValue("Te add prop get ki params from base")]
		TeAddProp_GetKiParamsFromBase,
		[DefaultLocalizeValue("Te add prop get reciever params from base")]
		TeAddProp_GetRecieverParamsFromBase,
		[DefaultLocalizeValue("Te folder negative translation")]
		TeFolder_NegativeTranslation,
		[DefaultLocalizeValue("Te position loop")]
		TePositionLoop,
		[DefaultLocalizeValue("Tech equip")]
		TechEquip,
		[DefaultLocalizeValue("Tech equip location")]
		TechEquipLocation,
		[DefaultLocalizeValue("Technical consumers list form")]
		TechnicalConsumersListForm,
		[DefaultLocalizeValue("Technological")]
		Technological,
		[DefaultLocalizeValue("Tep category")]
		TepCategory,
		[DefaultLocalizeValue("Test box path")]
		TestBoxPath,
		[DefaultLocalizeValue("Time allow errpr sec")]
		TimeAllowErrprSec,
		[DefaultLocalizeValue("Title status")]
		TitleStatus,
		[DefaultLocalizeValue("Title board none")]
		Title_BoardNone,
		/// <summary>
		/// TooltipSlaveMaster takes one item, TotalResultMessage two, and the suffix none.
		/// </summary>
		[DefaultLocalizeValue("Tooltip slave master {0}")]
		TooltipSlaveMaster,
		[DefaultLocalizeValue("Total result message {0} {1}")]
		TotalResultMessage,
		[DefaultLocalizeValue("Total result message suffix")]
		TotalResultMessageSuffix,
		/// <summary>
		/// The transformer-winding texts.
		/// </summary>
		[DefaultLocalizeValue("Tr winding hv voltage")]
		Tr_WindingHv_Voltage,
		[DefaultLocalizeValue("Tr winding lv short circuit current")]
		Tr_WindingLv_ShortCircuitCurrent,
		[DefaultLocalizeValue("Tr winding lv short circuit current ds")]
		Tr_WindingLv_ShortCircuitCurrent_Ds,
		[DefaultLocalizeValue("Tr winding lv voltage")]
		Tr_WindingLv_Voltage,
		[DefaultLocalizeValue("Transformer")]
		Transformer,
		[DefaultLocalizeValue("Transformer unit")]
		TransformerUnit,
		/// <summary>
		/// Of the Transformer_ keys, only Transformer_Tooltip takes an item.
		/// </summary>
		[DefaultLocalizeValue("Transformer cat identification")]
		Transformer_CatIdentification,
		[DefaultLocalizeValue("Transformer name")]
		Transformer_Name,
		[DefaultLocalizeValue("Transformer prop comment")]
		Transformer_Prop_Comment,
		[DefaultLocalizeValue("Transformer tooltip {0}")]
		Transformer_Tooltip,
		[DefaultLocalizeValue("Transformer ugo name")]
		Transformer_UgoName,
		/// <summary>
		/// Four items separated by single spaces, so fewer than four arguments throws
		/// FormatException.
		/// </summary>
		[DefaultLocalizeValue("Ts tool tip el equip {0} {1} {2} {3}")]
		TsToolTipElEquip,
		[DefaultLocalizeValue("Type el power consumer")]
		TypeElPowerConsumer,
		[DefaultLocalizeValue("User optic AXE")]
		USER_OPTIC_AXE,
		[DefaultLocalizeValue("Ugo category hardware")]
		UgoCategoryHardware,
		[DefaultLocalizeValue("Unlink current")]
		UnlinkCurrent,
		[DefaultLocalizeValue("Upper measure bound")]
		UpperMeasureBound,
		[DefaultLocalizeValue("Using casing")]
		UsingCasing,
		[DefaultLocalizeValue("Using casing tooltip {0}")]
		UsingCasingTooltip,
		[DefaultLocalizeValue("Utility")]
		Utility,
		[DefaultLocalizeValue("Uzdp desc table")]
		UzdpDescTable,
		[DefaultLocalizeValue("Uzo description")]
		UzoDescription,
		/// <summary>
		/// Both texts take one item. The names mix a Latin U with Cyrillic letters.
		/// </summary>
		[DefaultLocalizeValue("Uзамыкания {0}")]
		Uзамыкания,
		[DefaultLocalizeValue("Uкз {0}")]
		Uкз,
		[DefaultLocalizeValue("Viewing device")]
		ViewingDevice,
		[DefaultLocalizeValue("Vkiwc")]
		Vkiwc,
		[DefaultLocalizeValue("Voltmeter desc")]
		VoltmeterDesc,
		/// <summary>
		/// WORK_MODE and WorkMode after it both read "Work mode" and are separate keys.
		/// </summary>
		[DefaultLocalizeValue("Work mode")]
		WORK_MODE,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Wattmeter {0}")]
		Wattmeter,
		[DefaultLocalizeValue("Work mode")]
		WorkMode,
		[DefaultLocalizeValue("Work surface height mm")]
		WorkSurfaceHeightMm,
		[DefaultLocalizeValue("Working height")]
		WorkingHeight,
		[DefaultLocalizeValue("Wrmck")]
		Wrmck,
		/// <summary>
		/// The text takes one format item.
		/// </summary>
		[DefaultLocalizeValue("Xdmpf {0}")]
		Xdmpf,
		[DefaultLocalizeValue("Xiams")]
		Xiams,
		/// <summary>
		/// Names starting in lower case sort after all the upper-case ones.
		/// </summary>
		[DefaultLocalizeValue("Connected to the network Y with phase")]
		connectedToTheNetworkYWithPhase,
		[DefaultLocalizeValue("Lbl light look")]
		lblLightLook,
		[DefaultLocalizeValue("Lbl lum ll")]
		lblLumLl,
		[DefaultLocalizeValue("Sys mount height")]
		sysMountHeight,
		/// <summary>
		/// The Cyrillic names come after the Latin ones in the same sort order.
		/// </summary>
		[DefaultLocalizeValue("Аварийные светильники")]
		АварийныеСветильники___,
		[DefaultLocalizeValue("Выбранный норматив yatl")]
		ВыбранныйНормативYatl,
		[DefaultLocalizeValue("Группа расчёта осветительной сети")]
		ГруппаРасчётаОсветительнойСети,
		[DefaultLocalizeValue("Группа расчёта силовой сети")]
		ГруппаРасчётаСиловойСети,
		[DefaultLocalizeValue("Индивидуальные параметры продукта")]
		ИндивидуальныеПараметрыПродукта,
		/// <summary>
		/// The text is Ки with the о.е. suffix written without periods.
		/// </summary>
		[DefaultLocalizeValue("Ки о е")]
		Ки_о_е_,
		[DefaultLocalizeValue("Коэф спроса")]
		КоэфСпроса,
		[DefaultLocalizeValue("Коэффициент срабатывания электромагнитного расцепителя")]
		КоэффициентСрабатыванияЭлектромагнитногоРасцепителя,
		/// <summary>
		/// Eight size-mark captions, one for each device kind.
		/// </summary>
		[DefaultLocalizeValue("Марка выключателя для выключателя нагрузки")]
		МаркаВыключателя_для_выключателя_нагрузки,
		[DefaultLocalizeValue("Марка размера для АВ")]
		МаркаРазмера_для_АВ,
		[DefaultLocalizeValue("Марка размера для блока защиты")]
		МаркаРазмера_для_блока_защиты,
		[DefaultLocalizeValue("Марка размера для компенсатора")]
		МаркаРазмера_для_компенсатора,
		[DefaultLocalizeValue("Марка размера для поста управления")]
		МаркаРазмера_для_поста_управления,
		[DefaultLocalizeValue("Марка размера для преобразователя частоты")]
		МаркаРазмера_для_преобразователя_частоты,
		[DefaultLocalizeValue("Марка размера для пускателя")]
		МаркаРазмера_для_пускателя,
		[DefaultLocalizeValue("Марка размера для щита")]
		МаркаРазмера_для_щита,
		[DefaultLocalizeValue("Марка размера для ящика с рубильником")]
		МаркаРазмера_для_ящика_с_рубильником,
		/// <summary>
		/// Marking captions for outputs, switches, sockets and cable routes.
		/// </summary>
		[DefaultLocalizeValue("Маркировка")]
		Маркировка,
		[DefaultLocalizeValue("Маркировка вывода ШУ")]
		МаркировкаВыводаШУ,
		[DefaultLocalizeValue("Маркировка выключателя")]
		МаркировкаВыключателя,
		[DefaultLocalizeValue("Маркировка выключателя автоматический")]
		МаркировкаВыключателяАвтоматический,
		[DefaultLocalizeValue("Маркировка розеток")]
		МаркировкаРозеток,
		[DefaultLocalizeValue("Маркировка секций выключателей")]
		МаркировкаСекцийВыключателей,
		[DefaultLocalizeValue("Маркировка трассы кабеля")]
		МаркировкаТрассыКабеля,
		[DefaultLocalizeValue("Маркировка трассы сопрягаемых групп")]
		МаркировкаТрассыСопрягаемыхГрупп,
		[DefaultLocalizeValue("Маркировка трассы электроснабжения")]
		МаркировкаТрассыЭлектроснабжения,
		/// <summary>
		/// The lighting equipment groups and the captions for lighting kinds.
		/// </summary>
		[DefaultLocalizeValue("Оборудование квартирного освещения")]
		Оборудование_квартирного_освещения,
		[DefaultLocalizeValue("Осветительное оборудование")]
		Осветительное_оборудование,
		[DefaultLocalizeValue("Освещение ОБЩ")]
		ОсвещениеОБЩ,
		[DefaultLocalizeValue("Освещение рабочее")]
		ОсвещениеРабочее,
		/// <summary>
		/// The room illuminance in лк, calculated and actual.
		/// </summary>
		[DefaultLocalizeValue("Освещенность комнаты лк")]
		ОсвещенностьКомнаты_Лк,
		[DefaultLocalizeValue("Освещенность комнаты фактическая лк")]
		ОсвещенностьКомнатыФактическаяЛк,
		[DefaultLocalizeValue("Особенности работы")]
		ОсобенностиРаботы,
		/// <summary>
		/// Cyrillic П keys, separate from P_7_5_1 and P_7_5_2.
		/// </summary>
		[DefaultLocalizeValue("П 7 5 1")]
		П7_5_1_,
		[DefaultLocalizeValue("П 7 5 2")]
		П7_5_2__,
		[DefaultLocalizeValue("Правила электробезопасности")]
		ПравилаЭлектробезопасности,
		[DefaultLocalizeValue("Рассчитанное количество светильников")]
		РассчитанноеКоличествоСветильников,
		[DefaultLocalizeValue("Расчёт")]
		Расчёт,
		[DefaultLocalizeValue("Результат")]
		Результат,
		[DefaultLocalizeValue("Техническое задание")]
		ТехническоеЗадание,
		[DefaultLocalizeValue("Тип начинки")]
		ТипНачинки,
		[DefaultLocalizeValue("Тип установки")]
		ТипУстановки,
		[DefaultLocalizeValue("Ток нагрузки A")]
		ТокНагрузки_A,
		[DefaultLocalizeValue("Ток нагрузки потребляемый ЭЛ установок ток")]
		ТокНагрузки_ПотребляемыйЭЛУстановокТок,
		[DefaultLocalizeValue("Фактическое количество светильников")]
		ФактическоеКоличествоСветильников,
		[DefaultLocalizeValue("Шаг регулировки")]
		ШагРегулировки,
		/// <summary>
		/// The last member of the sorted run. The members after it are not in name order.
		/// </summary>
		[DefaultLocalizeValue("ЭСН 10 001 90")]
		ЭСН_10_001_90,
		/// <summary>
		/// The branch box, then three mounting kinds: ceiling, recessed and wall.
		/// </summary>
		[DefaultLocalizeValue("Ответвительный ящик")]
		ОтветвительныйЯщик,
		[DefaultLocalizeValue("Потолочный")]
		Потолочный,
		[DefaultLocalizeValue("Встраиваемый")]
		Встраиваемый,
		[DefaultLocalizeValue("Настенный")]
		Настенный,
		/// <summary>
		/// English member names with Russian texts again.
		/// </summary>
		[DefaultLocalizeValue("Комплексный светильник")]
		ComplLighting,
		[DefaultLocalizeValue("Компенсатор")]
		Compensator,
		[DefaultLocalizeValue("Установка компенсации реактивной мощности")]
		CompensatorReactivePower,
		[DefaultLocalizeValue("Тип установки компенсации реактивной мощности")]
		TypeReactivePowerCompensator,
		[DefaultLocalizeValue("Дополнительная длина кабеля")]
		AddCabelLength,
		/// <summary>
		/// The same text as КомплексныйЭлектроприемник, as a separate key.
		/// </summary>
		[DefaultLocalizeValue("Комплексный электроприемник")]
		AggregatedConsumer,
		/// <summary>
		/// The distribution type and the composition of a group line.
		/// </summary>
		[DefaultLocalizeValue("Тип распределения")]
		BDistrType,
		[DefaultLocalizeValue("Состав групповой линии")]
		CfGrCalc,
		/// <summary>
		/// Four yes/no captions: knife switch, circuit breaker, fuse and starter.
		/// </summary>
		[DefaultLocalizeValue("Есть рубильник")]
		CfIsKsProp,
		[DefaultLocalizeValue("Есть автоматический выключатель")]
		CfIsSafeAutoProp,
		[DefaultLocalizeValue("Есть предохранитель")]
		CfIsSafeFuseProp,
		[DefaultLocalizeValue("Есть пускатель")]
		CfIsStarterProp,
		/// <summary>
		/// SafeAuto reads the same as АвтоматическийВыключатель, and StarterProp the same as
		/// Starter. Each key is translated on its own.
		/// </summary>
		[DefaultLocalizeValue("Автоматический выключатель")]
		SafeAuto,
		[DefaultLocalizeValue("Пускатель")]
		StarterProp,
		/// <summary>
		/// Two category names: "Основные" and ТЭП.
		/// </summary>
		[DefaultLocalizeValue("Основные")]
		ElsCategory,
		[DefaultLocalizeValue("ТЭП")]
		TEP,
		/// <summary>
		/// The _t members run from here to NewEndpointPosition_t and have English texts. Several
		/// repeat texts of earlier keys, as AdditionalCableLength_t does with
		/// AdditionalCableLength.
		/// </summary>
		[DefaultLocalizeValue("Additional cable length")]
		AdditionalCableLength_t,
		[DefaultLocalizeValue("Ai fider name prp")]
		AiFiderNamePrp_t,
		[DefaultLocalizeValue("Board power supply")]
		BOARD_POWER_SUPPLY_t,
		[DefaultLocalizeValue("Board input destination")]
		BoardInputDestination_t,
		[DefaultLocalizeValue("Building t11")]
		BuildingT11_t,
		/// <summary>
		/// Calculated values, with the words of each name written as the text.
		/// </summary>
		[DefaultLocalizeValue("Calculated delta u")]
		CALCULATED_DELTA_U_t,
		[DefaultLocalizeValue("Calculated reactive system up resistance")]
		CALCULATED_REACTIVE_SYSTEM_UP_RESISTANCE_t,
		[DefaultLocalizeValue("Delta uadditional")]
		DeltaUAdditional_t,
		[DefaultLocalizeValue("Delta u")]
		DeltaU_t,
		/// <summary>
		/// The same text as FullSpecificResistance.
		/// </summary>
		[DefaultLocalizeValue("Full specific resistance")]
		FULL_SPECIFIC_RESISTANCE_t,
		/// <summary>
		/// A long caption written out as the whole name.
		/// </summary>
		[DefaultLocalizeValue("Initial value of the periodic component of current during three phase short circuit")]
		INITIAL_VALUE_OF_THE_PERIODIC_COMPONENT_OF_CURRENT_DURING_THREE_PHASE_SHORT_CIRCUIT_t,
		[DefaultLocalizeValue("Input the value of the initial pvz current")]
		INPUT_THE_VALUE_OF_THE_INITIAL_PVZ_CURRENT_t,
		[DefaultLocalizeValue("In fider name prp")]
		InFiderNamePrp_t,
		[DefaultLocalizeValue("Out fider name prp")]
		OutFiderNamePrp_t,
		/// <summary>
		/// English texts, separate from the Russian-text RatedVoltageOfHVWinding_V group.
		/// </summary>
		[DefaultLocalizeValue("Rated voltage of hv winding")]
		RatedVoltageOfHvWinding_t,
		[DefaultLocalizeValue("Rated voltage of lv winding")]
		RatedVoltageOfLvWinding_t,
		/// <summary>
		/// Each specific resistance or reactance has a description key and a caption key, listed
		/// description first.
		/// </summary>
		[DefaultLocalizeValue("Specific active resistance direct seq description")]
		SPECIFIC_ACTIVE_RESISTANCE_DIRECT_SEQ_DESCRIPTION_t,
		[DefaultLocalizeValue("Specific active resistance direct seq")]
		SPECIFIC_ACTIVE_RESISTANCE_DIRECT_SEQ_t,
		[DefaultLocalizeValue("Specific active resistance null seq description")]
		SPECIFIC_ACTIVE_RESISTANCE_NULL_SEQ_DESCRIPTION_t,
		[DefaultLocalizeValue("Specific active resistance null seq")]
		SPECIFIC_ACTIVE_RESISTANCE_NULL_SEQ_t,
		[DefaultLocalizeValue("Specific reactance direct seq description")]
		SPECIFIC_REACTANCE_DIRECT_SEQ_DESCRIPTION_t,
		[DefaultLocalizeValue("Specific reactance direct seq")]
		SPECIFIC_REACTANCE_DIRECT_SEQ_t,
		[DefaultLocalizeValue("Specific reactance null seq description")]
		SPECIFIC_REACTANCE_NULL_SEQ_DESCRIPTION_t,
		[DefaultLocalizeValue("Specific reactance null seq")]
		SPECIFIC_REACTANCE_NULL_SEQ_t,
		[DefaultLocalizeValue("Schema power supply")]
		SchemaPowerSupplyT,
		[DefaultLocalizeValue("Sec fider name prp")]
		SecFiderNamePrp_t,
		[DefaultLocalizeValue("Wires to transfomer")]
		WiresToTransfomer_t,
		/// <summary>
		/// Three mask captions without items.
		/// </summary>
		[DefaultLocalizeValue("IN device mask")]
		InDeviceMask_t,
		[DefaultLocalizeValue("SEC fider mask")]
		SecFiderMask_t,
		[DefaultLocalizeValue("AI fider mask")]
		AiFiderMask_t,
		/// <summary>
		/// A yes/no question about applying changed parameters to the feeders.
		/// </summary>
		[DefaultLocalizeValue("Apply the changed parameters to the feeders of the device?")]
		CHANGE_PARAMS_TEXT,
		/// <summary>
		/// 2 gives "Connect to switch section 2". The disconnect text works the same way.
		/// </summary>
		[DefaultLocalizeValue("Connect to switch section {0}")]
		ConnectToSwitchSection_t,
		[DefaultLocalizeValue("Disconnect from switch section {0}")]
		DisconnectFromSwitchSection_t,
		/// <summary>
		/// The caption of the new endpoint position.
		/// </summary>
		[DefaultLocalizeValue("New endpoint position")]
		NewEndpointPosition_t,
		/// <summary>
		/// Category names for technical equipment, electrical equipment and the mechanical part.
		/// </summary>
		[DefaultLocalizeValue("Технические средства")]
		ТехническиеСредства,
		[DefaultLocalizeValue("Электрооборудование")]
		Электрооборудование,
		[DefaultLocalizeValue("Механическая и транспортная часть")]
		МеханическаяИТранспортнаяЧасть,
		/// <summary>
		/// A one-word caption, "Привод".
		/// </summary>
		[DefaultLocalizeValue("Привод")]
		Привод,
		/// <summary>
		/// The device name follows a colon and a space. The last member ends with a comma, which C#
		/// accepts, so a member added below needs no change to that line.
		/// </summary>
		[DefaultLocalizeValue("Подстановка значений: рубильник")]
		ПодстановкаЗначенийРубильник,
		[DefaultLocalizeValue("Подстановка значений: трансформатор")]
		ПодстановкаЗначенийТрансформатор,
	}
}
