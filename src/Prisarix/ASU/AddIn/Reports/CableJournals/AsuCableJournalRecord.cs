using System.Globalization;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>Строка кабельного журнала проекта АСУ-2: заголовок линии или окончательный кабельный участок</summary>
/// <param name="line">Кабельная линия</param>
/// <param name="index">Индекс окончательного кабельного участка; <see langword="null"/>, когда запись описывает заголовок линии</param>
/// <param name="length">Общая длина окончательного кабеля; задаётся вместе с индексом</param>
[AsuCableJournalTable(Text = WireCommonLocalizationDictionary.Кабель)]
public sealed class AsuCableJournalRecord
{
	/// <summary>Поле, не заполняемое для отложенных кабелей</summary>
	private const string NoCable = "-";

	/// <summary>Инициализирует экземпляр класса</summary>
	private AsuCableJournalRecord(CableLine line, int? index, SpanLength? length)
	{
		_line = line;
		_index = index;
		_length = length;
	}

	/// <summary>Кабельная линия</summary>
	private readonly CableLine _line;

	/// <summary>Индекс окончательного кабельного участка; <see langword="null"/>, когда запись описывает заголовок линии</summary>
	private readonly int? _index;

	/// <summary>Общая длина окончательного кабеля</summary>
	private readonly SpanLength? _length;

	/// <summary>Номер кабеля окончательного участка внутри линии</summary>
	[AsuCableJournalField(Text = WireCommonLocalizationDictionary.НомерКабеля)]
	public string CableNumber => _index is int index ? _line.NumberOf(index) : string.Empty;

	/// <summary>Тип кабеля окончательного участка; <see cref="NoCable"/> у отложенных участков, заголовок линии у первой записи</summary>
	[AsuCableJournalField(Text = WireCommonLocalizationDictionary.ТипКабеля)]
	public string CableType => IsTitle ? _line.Head.Title : _line.Cable?.DbName ?? NoCable;

	/// <summary>Наименование начального выводного узла</summary>
	[AsuCableJournalField(Text = AsuAddinLocalizationDictionary.Начало)]
	public string Start => Span?.From.Title ?? string.Empty;

	/// <summary>Наименование конечного выводного узла</summary>
	[AsuCableJournalField(Text = AsuAddinLocalizationDictionary.Конец)]
	public string End => Span?.To.Title ?? string.Empty;

	/// <summary>Общая длина окончательного кабеля, м; пусто у участков одиночного кабеля</summary>
	[AsuCableJournalField(Text = AsuAddinLocalizationDictionary.ОбщаяДлина_М_)]
	public string GeneralLength => _length is SpanLength length ? Text(length.Metres) : string.Empty;

	/// <summary>Общая длина окончательного кабеля с запасом, м; пусто у участков одиночного кабеля</summary>
	[AsuCableJournalField(Text = AsuAddinLocalizationDictionary.ОбщаяДлинаСУчетомЗапаса_М_)]
	public string GeneralLengthWithSafe => _length is SpanLength length ? Text(length.WithReserveMetres) : string.Empty;

	/// <summary>Запись заголовка линии</summary>
	public bool IsTitle => _index is null;

	/// <summary>Окончательный кабельный участок записи; <see langword="null"/> у заголовка линии и отсутствующего индекса</summary>
	private CableSpan? Span => _index is int index ? _line.Spans[index] : null;

	/// <summary>Создаёт запись, описывающую заголовок кабельной линии</summary>
	/// <param name="line">Кабельная линия</param>
	public static AsuCableJournalRecord Title(CableLine line)
	{
		line.ThrowIf().IsNull();

		return new AsuCableJournalRecord(line, null, null);
	}

	/// <summary>Создаёт запись окончательного кабельного участка линии</summary>
	/// <param name="line">Кабельная линия</param>
	/// <param name="index">Индекс окончательного кабельного участка</param>
	/// <param name="length">Общая длина окончательного кабеля</param>
	public static AsuCableJournalRecord Cable(CableLine line, int index, SpanLength? length)
	{
		line.ThrowIf().IsNull();

		return new AsuCableJournalRecord(line, index, length);
	}

	/// <summary>Представляет длину строкой в текущей культуре</summary>
	private static string Text(double metres) => metres.ToString(CultureInfo.CurrentCulture);
}
