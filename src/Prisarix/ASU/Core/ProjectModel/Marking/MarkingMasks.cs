using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking.Fields;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.Core.ProjectModel.Marking
{
	/// <summary>
	/// Маски полей маркировки
	/// </summary>
	public sealed partial class MarkingMasks
	{
		#region Маркировка объектов

		// Свойства - статические //

		/// <summary>
		/// Маски полей маркировки по умолчанию
		/// </summary>
		public static MarkingMasks Default { get; } = Of(category => category.DefaultMask, _ => true);

		// Свойства //

		/// <summary>
		/// Разобранные маски <see cref="MarkingCategories.All">категорий</see>
		/// </summary>
		private readonly ConstantDictionary<MarkingCategory, object> _parsed;

		/// <summary>
		/// Хранимые категории, маски которых задаются вручную
		/// </summary>
		private readonly ConstantSet<MarkingCategory> _byHand;

		// Конструкторы //

		/// <summary>
		/// Инициализирует параметры
		/// </summary>
		/// <param name="maskOf">
		/// Маска категории поля маркировки
		/// </param>
		/// <param name="isAutomatic">
		/// Формируется ли маска хранимой категории автоматически
		/// </param>
		private MarkingMasks(Func<MarkingCategory, string> maskOf, Func<MarkingCategory, bool> isAutomatic)
		{
			// Every category in MarkingCategories.All is parsed once here, and maskOf is not kept,
			// so the formatting methods only look up parsed masks. Default passes each category's
			// DefaultMask and treats every category as automatic, so its by-hand set is empty.
			_parsed = MarkingCategories.All.ToConstantDictionary
			(
				category => category,
				category => category.ParsedBy(maskOf)
			);

			// Only stored categories can be set by hand. The && skips isAutomatic for the rest, so
			// it is never called for a category whose IsStored is false.
			_byHand = MarkingCategories.All
				.Where(category => category.IsStored && !isAutomatic(category))
				.ToConstantSet();
		}

		// Методы - статические //

		/// <summary>
		/// Представляет маски полей маркировки
		/// </summary>
		/// <param name="maskOf">
		/// <inheritdoc cref="MarkingMasks(Func{MarkingCategory, string}, Func{MarkingCategory, bool})" path="/param[@name='maskOf']"/>
		/// </param>
		/// <param name="isAutomatic">
		/// <inheritdoc cref="MarkingMasks(Func{MarkingCategory, string}, Func{MarkingCategory, bool})" path="/param[@name='isAutomatic']"/>
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="maskOf"/> или <paramref name="isAutomatic"/> — <see langword="null"/>
		/// </exception>
		public static MarkingMasks Of(Func<MarkingCategory, string> maskOf, Func<MarkingCategory, bool> isAutomatic)
		{
			Guard.ThrowIf.Argument.IsNull(maskOf, nameof(maskOf));
			Guard.ThrowIf.Argument.IsNull(isAutomatic, nameof(isAutomatic));

			// The constructor is private and reached only through Of, so these guards cover every
			// instance, Default included.
			return new(maskOf, isAutomatic);
		}

		// Методы //

		/// <summary>
		/// Генерирует маркировку шкафа
		/// </summary>
		/// <param name="code">
		/// <inheritdoc cref="MarkingMasks.ElementCode(string)" path="/param[@name='code']"/>
		/// </param>
		/// <param name="system">
		/// Система объекта
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="code"/> или <paramref name="system"/> — <see langword="null"/>
		/// </exception>
		public NumberedMark Cabinet(string code, string system)
		{
			Guard.ThrowIf.Argument.IsNull(code, nameof(code));
			Guard.ThrowIf.Argument.IsNull(system, nameof(system));

			// Cabinets, Nodes, Devices and CabinetDevices share NumberedFields and differ only by
			// category, so each can carry its own project mask.
			return Numbered(MarkingCategories.Cabinets, code, system);
		}

		// Методы //

		/// <summary>
		/// Генерирует маркировку ветви в <paramref name="system"/>
		/// </summary>
		/// <param name="code">
		/// <inheritdoc cref="MarkingMasks.ElementCode(string)" path="/param[@name='code']"/>
		/// </param>
		/// <param name="system">
		/// Система объекта
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="code"/> или <paramref name="system"/> — <see langword="null"/>
		/// </exception>
		public NumberedMark Node(string code, string system)
		{
			Guard.ThrowIf.Argument.IsNull(code, nameof(code));
			Guard.ThrowIf.Argument.IsNull(system, nameof(system));

			return Numbered(MarkingCategories.Nodes, code, system);
		}

		// Методы //

		/// <summary>
		/// Генерирует маркировку устройства в системе <paramref name="system"/>
		/// </summary>
		/// <param name="code">
		/// <inheritdoc cref="MarkingMasks.ElementCode(string)" path="/param[@name='code']"/>
		/// </param>
		/// <param name="system">
		/// Система объекта
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="code"/> или <paramref name="system"/> — <see langword="null"/>
		/// </exception>
		public NumberedMark Device(string code, string system)
		{
			Guard.ThrowIf.Argument.IsNull(code, nameof(code));
			Guard.ThrowIf.Argument.IsNull(system, nameof(system));

			return Numbered(MarkingCategories.Devices, code, system);
		}

		/// <summary>
		/// Генерирует маркировку устройства на шкафу в системе <paramref name="system"/>
		/// </summary>
		/// <param name="code">
		/// <inheritdoc cref="MarkingMasks.ElementCode(string)" path="/param[@name='code']"/>
		/// </param>
		/// <param name="system">
		/// Система объекта
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="code"/> или <paramref name="system"/> — <see langword="null"/>
		/// </exception>
		public NumberedMark CabinetDevice(string code, string system)
		{
			Guard.ThrowIf.Argument.IsNull(code, nameof(code));
			Guard.ThrowIf.Argument.IsNull(system, nameof(system));

			return Numbered(MarkingCategories.CabinetDevices, code, system);
		}

		// Методы //

		/// <summary>
		/// The mask parsed for <paramref name="category"/> when the masks were made.
		/// </summary>
		private MarkingMask<TFields> MaskOf<TFields>(MarkingCategory<TFields> category)
			where TFields : class
			=> (MarkingMask<TFields>)_parsed[category];

		/// <summary>
		/// Генерирует <see cref="DefaultMarkingSettings.LetterCodes">буквенный код элемента проекта</see>
		/// </summary>
		/// <param name="code">
		/// Код элемента
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="code"/> — <see langword="null"/>
		/// </exception>
		public NumberedMark ElementCode(string code)
		{
			Guard.ThrowIf.Argument.IsNull(code, nameof(code));

			var mask = MaskOf(MarkingCategories.ElementCodes);

			// The mask is resolved now, but formatting waits until a number is given.
			// ElementCodeFields gets no system. Under the default mask, code TT and number 3 give
			// "TT_3", and an empty number leaves "TT".
			return new(number => mask.Format(new() { Code = code, Number = number }));
		}

		// Методы //

		/// <summary>
		/// Генерирует номер для <paramref name="code"/> в контексте вышестоящего элемента <paramref name="parent"/>
		/// </summary>
		/// <param name="parent">
		/// Вышестоящий элемент
		/// </param>
		/// <param name="code">
		/// <inheritdoc cref="MarkingMasks.ElementCode(string)" path="/param[@name='code']"/>
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="parent"/> или <paramref name="code"/> — <see langword="null"/>
		/// </exception>
		public string ElementNumber(string parent, string code)
		{
			Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
			Guard.ThrowIf.Argument.IsNull(code, nameof(code));

			var mask = MaskOf(MarkingCategories.ElementNumbers);

			// The default mask joins parent and code with ".". An empty parent yields the code
			// alone, because no separator is written before the first non-empty field.
			return mask.Format(new() { Parent = parent, Code = code });
		}

		// Методы //

		/// <summary>
		/// Генерирует <see cref="MarkingCategories.DeviceTags">позицию устройства</see>
		/// </summary>
		/// <param name="node">
		/// Код ветви
		/// </param>
		/// <param name="position">
		/// Позиция в ветви
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="node"/> или <paramref name="position"/> — <see langword="null"/>
		/// </exception>
		public string DeviceTag(string node, string position)
		{
			Guard.ThrowIf.Argument.IsNull(node, nameof(node));
			Guard.ThrowIf.Argument.IsNull(position, nameof(position));

			var mask = MaskOf(MarkingCategories.DeviceTags);

			// This has the same fields as NodeDevice but a separate category. The default here
			// joins with "-" and there with ".", and a project can change each one on its own.
			return mask.Format(new() { Node = node, Position = position });
		}

		// Методы //

		/// <summary>
		/// Генерирует <see cref="MarkingCategories.SignalTags">отметку устройства</see>
		/// </summary>
		/// <param name="device">
		/// <inheritdoc cref="SignalTagFields.Device" path="/summary"/>
		/// </param>
		/// <param name="connection">
		/// <inheritdoc cref="SignalTagFields.Connection" path="/summary"/>
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="device"/> или <paramref name="connection"/> — <see langword="null"/>
		/// </exception>
		public string SignalTag(string device, string connection)
		{
			Guard.ThrowIf.Argument.IsNull(device, nameof(device));
			Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

			var mask = MaskOf(MarkingCategories.SignalTags);

			return mask.Format(new() { Device = device, Connection = connection });
		}
		#endregion

		#region Маркировка проводов

		// Методы //

		/// <summary>
		/// Генерирует название размещения устройства
		/// </summary>
		/// <param name="node">
		/// Код ветви
		/// </param>
		/// <param name="position">
		/// Позиция в ветви
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="node"/> или <paramref name="position"/> — <see langword="null"/>
		/// </exception>
		public string NodeDevice(string node, string position)
		{
			Guard.ThrowIf.Argument.IsNull(node, nameof(node));
			Guard.ThrowIf.Argument.IsNull(position, nameof(position));

			var mask = MaskOf(MarkingCategories.NodeDevices);

			return mask.Format(new() { Node = node, Position = position });
		}

		/// <summary>
		/// Генерирует маркировку устройства
		/// </summary>
		/// <param name="cabinet">
		/// <inheritdoc cref="DeviceMarkingFields.Cabinet" path="/summary"/>
		/// </param>
		/// <param name="device">
		/// <inheritdoc cref="DeviceMarkingFields.Device" path="/summary"/>
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="cabinet"/> или <paramref name="device"/> — <see langword="null"/>
		/// </exception>
		public string DeviceMarking(string cabinet, string device)
		{
			Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
			Guard.ThrowIf.Argument.IsNull(device, nameof(device));

			var mask = MaskOf(MarkingCategories.DeviceMarkings);

			return mask.Format(new() { Cabinet = cabinet, Device = device });
		}

		/// <summary>
		/// Генерирует маркировку устройства
		/// </summary>
		/// <inheritdoc cref="DeviceMarking(string, string)" path="/param | /exception"/>
		public DeviceMarking MarkingOf(string cabinet, string device)
		{
			Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
			Guard.ThrowIf.Argument.IsNull(device, nameof(device));

			// The device label is formatted once here. The returned object keeps these masks, so
			// its port labels follow the same project settings.
			return new(DeviceMarking(cabinet, device), this);
		}

		/// <summary>
		/// Генерирует маркировку сигнала
		/// </summary>
		/// <param name="device">
		/// <inheritdoc cref="SignalMarkingFields.Device" path="/summary"/>
		/// </param>
		/// <param name="port">
		/// <inheritdoc cref="SignalMarkingFields.Port" path="/summary"/>
		/// </param>
		/// <param name="address">
		/// <inheritdoc cref="SignalMarkingFields.Address" path="/summary"/>
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="device"/> или <paramref name="port"/> или <paramref name="address"/> — <see langword="null"/>
		/// </exception>
		public string SignalMarking(string device, string port, string address)
		{
			Guard.ThrowIf.Argument.IsNull(device, nameof(device));
			Guard.ThrowIf.Argument.IsNull(port, nameof(port));
			Guard.ThrowIf.Argument.IsNull(address, nameof(address));

			var mask = MaskOf(MarkingCategories.SignalMarkings);

			// An empty port or address is dropped together with the separator before it.
			// DeviceMarking.OfPort relies on this by passing an empty address.
			return mask.Format(new() { Device = device, Port = port, Address = address });
		}

		/// <summary>
		/// Генерирует маркировку линии связи
		/// </summary>
		/// <param name="port">
		/// <inheritdoc cref="CableLineFields.Port" path="/summary"/>
		/// </param>
		/// <param name="device">
		/// <inheritdoc cref="CableLineFields.Device" path="/summary"/>
		/// </param>
		/// <param name="portLabel">
		/// <inheritdoc cref="CableLineFields.PortLabel" path="/summary"/>
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="port"/> или <paramref name="device"/> или <paramref name="portLabel"/> — <see langword="null"/>
		/// </exception>
		public string CableLine(string port, string device, string portLabel)
		{
			Guard.ThrowIf.Argument.IsNull(port, nameof(port));
			Guard.ThrowIf.Argument.IsNull(device, nameof(device));
			Guard.ThrowIf.Argument.IsNull(portLabel, nameof(portLabel));

			var mask = MaskOf(MarkingCategories.CableLines);

			// All three inputs are set whatever the mask says, so a project mask can refer to any
			// of them.
			return mask.Format(new() { Port = port, Device = device, PortLabel = portLabel });
		}

		/// <summary>
		/// Генерирует маркировку <see cref="CableLine">линии связи</see>
		/// </summary>
		/// <param name="line">
		/// Линия связи
		/// </param>
		/// <param name="span">
		/// Участок линии связи
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="line"/> — <see langword="null"/>
		/// </exception>
		public string CableNumber(string line, int span)
		{
			Guard.ThrowIf.Argument.IsNull(line, nameof(line));

			var mask = MaskOf(MarkingCategories.CableNumbers);

			// Invariant culture keeps the digits and the minus sign the same in every UI culture.
			// Under the default mask, line L1 and span 2 give "L1.2".
			return mask.Format(new() { Line = line, Span = span.ToString(CultureInfo.InvariantCulture) });
		}

		#endregion

		#region Маркировка объектов

		/// <summary>
		/// Формирование маркировки-нумератора
		/// </summary>
		/// <param name="category">
		/// Категория поля маркировки
		/// </param>
		/// <param name="code">
		/// <inheritdoc cref="MarkingMasks.ElementCode(string)" path="/param[@name='code']"/>
		/// </param>
		/// <param name="system">
		/// Система объекта
		/// </param>
		private NumberedMark Numbered(MarkingCategory<NumberedFields> category, string code, string system)
		{
			// The mask is looked up once, when the mark is created.
			var mask = MaskOf(category);

			// Code and system are captured now. Each call of the NumberedMark formats again with
			// the number it is given, so one mark serves any number of values.
			return new(number => mask.Format(new() { Code = code, Number = number, System = system}));
		}

		#endregion
	}
}
