using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>Один параметр инструмента — строка его схемы входа.</summary>
/// <remarks>
/// Сказать, что параметр обязателен, может только сервер: клиент не обязан понимать
/// схему.
/// </remarks>
internal sealed record ToolParameter
{
	/// <summary>Создаёт параметр инструмента.</summary>
	/// <param name="name">Имя параметра.</param>
	/// <param name="depth">Глубина в схеме: параметры объекта вложенного аргумента.</param>
	/// <param name="isRequired">
	///     Требует ли схема входа этого параметра.
	/// </param>
	/// <param name="type">Тип параметра, готовый к показу.</param>
	/// <param name="description">
	///     Описание, данное создателем инструмента; может быть пустым.
	/// </param>
	/// <param name="details">
	///     Ограничения параметра, запись схемы одной строкой; может быть пустой.
	/// </param>
	public ToolParameter(string name, int depth, bool isRequired, string type,
		string description, string details)
	{
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(type);
		Guard.ThrowIf.Argument.IsNull(description);
		Guard.ThrowIf.Argument.IsNull(details);
		Name = name;
		Depth = depth;
		IsRequired = isRequired;
		Type = type;
		Description = description;
		Details = details;
	}

	/// <summary>Имя параметра.</summary>
	public string Name { get; }

	/// <summary>Глубина в схеме входа; 0 — параметр верхнего уровня.</summary>
	public int Depth { get; }

	/// <summary>Требует ли схема входа этого параметра.</summary>
	public bool IsRequired { get; }

	/// <summary>Тип параметра, готовый к показу.</summary>
	public string Type { get; }

	/// <summary>Описание, данное создателем инструмента; может быть пустым.</summary>
	public string Description { get; }

	/// <summary>
	///     Ограничения параметра, запись схемы одной строкой; может быть пустой.
	/// </summary>
	public string Details { get; }

	/// <summary>Параметры схемы входа.</summary>
	/// <param name="inputSchema">
	///     Схема входа инструмента; может быть пустой или нечитаемой.
	/// </param>
	/// <returns>
	///     Параметры по порядку: у объекта — сначала его собственные, затем вложенных
	///     аргументов, каждого своим рядом. Пусто, если схема нечитаема или не описывает
	///     аргументов.
	/// </returns>
	public static ImmutableArray<ToolParameter> Read(string inputSchema)
	{
		Guard.ThrowIf.Argument.IsNull(inputSchema);
		JsonDocument document;
		try
		{
			// A body that is not valid JSON yields an empty list instead of an exception, so a
			// tool with a broken schema still shows its name, hints and JSON.
			document = JsonDocument.Parse(inputSchema);
		}
		catch (JsonException)
		{
			return ImmutableArray<ToolParameter>.Empty;
		}
		// The document is disposed on return; every string a ToolParameter holds is copied out of
		// it first, so nothing outlives the parsed buffer.
		using (document)
		{
			ImmutableArray<ToolParameter>.Builder parameters = ImmutableArray.CreateBuilder<ToolParameter>();
			AddProperties(document.RootElement, 0, parameters);
			return parameters.ToImmutable();
		}
	}

	static void AddProperties(JsonElement schema, int depth,
		ImmutableArray<ToolParameter>.Builder parameters)
	{
		// A schema that is not an object, has no "properties", or has a non-object "properties"
		// contributes no rows and stops the recursion at this level.
		if (schema.ValueKind != JsonValueKind.Object
				|| !schema.TryGetProperty("properties", out JsonElement properties)
				|| properties.ValueKind != JsonValueKind.Object)
		{
			return;
		}
		foreach (JsonProperty property in properties.EnumerateObject())
		{
			JsonElement argument = property.Value;
			// Each property row is added before its nested rows, so a parent always precedes its
			// children and the depth rises by one per nesting level.
			parameters.Add(new ToolParameter(property.Name, depth,
				Requires(schema, property.Name), TypeOf(argument),
				DescriptionOf(argument), DetailsOf(argument)));
			// Object arguments are walked in place; for example, an argument "filter" with
			// property "name" gives "filter" at depth 0 and then "name" at depth 1.
			AddProperties(argument, depth + 1, parameters);
			// Arguments of an array type are walked through their "items" schema at the same depth
			// as object arguments, so element fields appear right under the array.
			if (argument.ValueKind == JsonValueKind.Object
				&& argument.TryGetProperty("items", out JsonElement item))
			{
				AddProperties(item, depth + 1, parameters);
			}
		}
	}

	static bool Requires(JsonElement schema, string name)
	{
		// Only string entries of the parent's "required" array count; a missing, non-array or
		// non-string entry leaves the parameter optional.
		return schema.TryGetProperty("required", out JsonElement required)
			&& required.ValueKind == JsonValueKind.Array
			&& required.EnumerateArray().Any(
				item => item.ValueKind == JsonValueKind.String && item.ValueEquals(name));
	}

	static string TypeOf(JsonElement schema)
	{
		if (schema.ValueKind != JsonValueKind.Object
			|| !schema.TryGetProperty("type", out JsonElement type))
		{
			return "";
		}
		// A union type such as ["string","null"] joins its parts with " | "; non-string parts and
		// non-string, non-array types are shown as raw JSON.
		return type.ValueKind switch
		{
			JsonValueKind.String => WordOf(type.GetString() ?? "", schema),
			JsonValueKind.Array => string.Join(
				" | ", type.EnumerateArray().Select(item => item.ValueKind == JsonValueKind.String
					? WordOf(item.GetString() ?? "", schema) : item.GetRawText())),
			_ => type.GetRawText()
		};
	}

	static string WordOf(string type, JsonElement schema) => type switch
	{
		"string" => Strings.SchemaString,
		"integer" => Strings.SchemaInteger,
		"number" => Strings.SchemaNumber,
		"boolean" => Strings.SchemaBoolean,
		"object" => Strings.SchemaObject,
		"array" => ArrayWordOf(schema),
		// Неизвестные слова протокола остаются как есть: его язык не сузить.
		_ => type
	};

	static string ArrayWordOf(JsonElement schema)
	{
		// An array without "items", or with items of no readable type, falls back to the plain
		// array word instead of an empty "array of" text.
		string of = schema.TryGetProperty("items", out JsonElement items) ? TypeOf(items) : "";
		return of.Length > 0 ? Fill(Strings.SchemaArrayOf, of) : Strings.SchemaArray;
	}

	static string DescriptionOf(JsonElement schema)
	{
		return schema.ValueKind == JsonValueKind.Object
				&& schema.TryGetProperty("description", out JsonElement description)
				&& description.ValueKind == JsonValueKind.String
			? description.GetString() ?? "" : "";
	}

	// Записи в порядке показа: значение по умолчанию, перечень значений, пределы.
	static string DetailsOf(JsonElement schema)
	{
		if (schema.ValueKind != JsonValueKind.Object)
		{
			return "";
		}
		// Each record is added only when its keyword is present, so a schema with none of them
		// gives an empty string.
		List<string> records = [];
		if (schema.TryGetProperty("default", out JsonElement value))
		{
			records.Add(Fill(Strings.SchemaDefault, TextOf(value)));
		}
		// A non-array "enum" is ignored rather than shown.
		if (schema.TryGetProperty("enum", out JsonElement values)
			&& values.ValueKind == JsonValueKind.Array)
		{
			records.Add(Fill(Strings.SchemaEnum,
				string.Join(", ", values.EnumerateArray().Select(TextOf))));
		}
		if (schema.TryGetProperty("minimum", out JsonElement minimum))
		{
			records.Add(Fill(Strings.SchemaMinimum, TextOf(minimum)));
		}
		if (schema.TryGetProperty("maximum", out JsonElement maximum))
		{
			records.Add(Fill(Strings.SchemaMaximum, TextOf(maximum)));
		}
		return string.Join("; ", records);
	}

	// Строка схемы — текст; любое другое значение показывается как есть, без кавычек.
	static string TextOf(JsonElement value)
	{
		// A JSON null default therefore shows as the raw text of null, while a string default
		// shows without quotes.
		return value.ValueKind == JsonValueKind.String
			? value.GetString() ?? "" : value.GetRawText();
	}

	// Вставляет значение в собственную запись языка — вид записи принадлежит языку.
	static string Fill(string format, string value) =>
		string.Format(System.Globalization.CultureInfo.CurrentCulture, format, value);
}

/// <summary>Блок инструментов страницы настроек — сервис или встроенный журнал.</summary>
/// <remarks>
///     <para>
///         Поиск по строке запроса состоит из
///         <see cref="System.String.Contains(System.String,System.StringComparison)" />
///         с <see cref="System.StringComparison.OrdinalIgnoreCase" />
///         по имени, надписи или описанию инструмента.
///     </para>
///     <para>
///         Блок владеет своими инструментами и освобождает их вместе с собой.
///     </para>
/// </remarks>
internal sealed class ToolSourceViewModel : ViewModel
{
	readonly string _title;
	ImmutableArray<ToolViewModel> _visibleTools;
	string _header;

	/// <summary>Создаёт блок инструментов.</summary>
	/// <param name="title">Надпись блока, готовая к показу; не пустая.</param>
	/// <param name="tools">Инструменты по порядку; не равно <c>default</c>.</param>
	public ToolSourceViewModel(string title, ImmutableArray<ToolViewModel> tools)
	{
		Guard.ThrowIf.Argument.IsNull(title);
		// A default array would make Length and iteration throw, so it is rejected here.
		Guard.ThrowIf.Argument.IsStructNotInitialized(!tools.IsDefault);
		_title = title;
		Tools = tools;
		_visibleTools = tools;
		_header = string.Format(System.Globalization.CultureInfo.CurrentCulture,
			Strings.ToolSourceHeader, title, tools.Length);
	}

	/// <summary>Все инструменты блока.</summary>
	public ImmutableArray<ToolViewModel> Tools { get; }

	/// <summary>Инструменты, отвечающие поиску.</summary>
	public ImmutableArray<ToolViewModel> VisibleTools
	{
		get => _visibleTools;
		private set => SetProperty(ref _visibleTools, value);
	}

	/// <summary>Надпись блока с числом инструментов, готовая к показу.</summary>
	public string Header
	{
		get => _header;
		private set => SetProperty(ref _header, value);
	}

	/// <summary>Ограничивает видимые инструменты строкой запроса.</summary>
	/// <param name="query">Строка запроса; эквивалентная пустой показывает все.</param>
	public void Filter(string query)
	{
		Guard.ThrowIf.Argument.IsNull(query);
		// The filter is always applied to the full Tools list, so narrowing and widening the query
		// both work from the same source.
		VisibleTools = Tools.Where(tool => tool.Matches(query)).ToImmutableArray();
		// An empty query restores the plain header with the total count; any other query shows
		// visible out of total.
		Header = query.Length > 0
			? string.Format(System.Globalization.CultureInfo.CurrentCulture,
				Strings.ToolSourceFiltered, _title, VisibleTools.Length, Tools.Length)
			: string.Format(System.Globalization.CultureInfo.CurrentCulture,
				Strings.ToolSourceHeader, _title, Tools.Length);
	}

	/// <inheritdoc />
	protected override void FreeManagedResources()
	{
		// Only the tools are disposed; the arrays themselves hold no resources.
		foreach (ToolViewModel tool in Tools)
		{
			tool.Dispose();
		}
	}
}

/// <summary>Страница настроек «Инструменты» — инструменты DLL и встроенного журнала.</summary>
/// <remarks>
///     <para>Панель страницы с собственным жизненным циклом.</para>
///     <para>
///         Описание перечитывается при смене каталога лишь пока страница показана.
///     </para>
/// </remarks>
internal sealed class ToolsPageViewModel : SettingsPageViewModel
{
	readonly ToolCatalog _catalog;
	readonly IClipboardWriter _clipboard;
	readonly ChatHost _host;
	/// <summary>
	/// Captured at construction so catalog changes raised on another thread can be marshalled back;
	/// null means no context and the reload runs on the raising thread.
	/// </summary>
	readonly SynchronizationContext? _context = SynchronizationContext.Current;
	bool _isShown;
	bool _isLoading;
	string _search = "";
	string? _failure;
	string? _problems;
	string _instructions = "";
	ImmutableArray<ToolSourceViewModel> _sources = ImmutableArray<ToolSourceViewModel>.Empty;
	bool _isNothingFound;
	// Номер чтения: история результата, не число чтений. См. IsLoading.
	int _lastLoad;

	/// <summary>Создаёт страницу настроек «Инструменты».</summary>
	/// <param name="catalog">Каталог инструментов; не равен null.</param>
	/// <param name="clipboard">Буфер обмена окна; не равен null.</param>
	/// <param name="host">Сессия чата; не равна null.</param>
	public ToolsPageViewModel(ToolCatalog catalog, IClipboardWriter clipboard, ChatHost host)
	{
		Guard.ThrowIf.Argument.IsNull(catalog);
		Guard.ThrowIf.Argument.IsNull(clipboard);
		Guard.ThrowIf.Argument.IsNull(host);
		_catalog = catalog;
		_clipboard = clipboard;
		_host = host;
		CopyJsonCommand = new RelayCommand<ToolViewModel>(
			CopyJson, _ => true, OnCommandFailed);
		// Unsubscribed in FreeManagedResources, so a disposed page no longer reacts to catalog
		// changes.
		_catalog.Changed += OnCatalogChanged;
	}

	/// <inheritdoc />
	public override string Title => Strings.ToolsPage;

	/// <summary>Строка поиска по инструментам.</summary>
	public string Search
	{
		get => _search;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);
			if (SetProperty(ref _search, value))
			{
				Filter();
			}
		}
	}

	/// <summary>Выполняется ли чтение каталога.</summary>
	public bool IsLoading
	{
		get => _isLoading;
		private set => SetProperty(ref _isLoading, value);
	}

	/// <summary>Причина отказа чтения, готовая к показу; пусто — чтение состоялось.</summary>
	public string? Failure
	{
		get => _failure;
		private set => SetProperty(ref _failure, value);
	}

	/// <summary>Надпись о руках, от которых не удалось принять каталог, готовая к показу.</summary>
	public string? Problems
	{
		get => _problems;
		private set => SetProperty(ref _problems, value);
	}

	/// <summary>Инструкции создателей DLL одной строкой; могут быть пустыми.</summary>
	public string Instructions
	{
		get => _instructions;
		private set => SetProperty(ref _instructions, value);
	}

	/// <summary>Блоки инструментов — инструменты продукта и встроенные инструменты чата.</summary>
	public ImmutableArray<ToolSourceViewModel> Sources
	{
		get => _sources;
		private set => SetProperty(ref _sources, value);
	}

	/// <summary>Есть ли инструменты, но ни один не отвечает поиску.</summary>
	public bool IsNothingFound
	{
		get => _isNothingFound;
		private set => SetProperty(ref _isNothingFound, value);
	}

	/// <summary>Располагает JSON инструмента, готовый к показу, в буфере обмена.</summary>
	public ICommand CopyJsonCommand { get; }

	/// <summary>Показывает страницу: свежее чтение каталога инструментов.</summary>
	public void Show()
	{
		_isShown = true;
		Load();
	}

	/// <summary>Скрывает страницу: больше не ведётся чтений к смене каталога.</summary>
	public void Hide() => _isShown = false;

	/// <summary>Сворачивает все инструменты страницы и стирает поиск.</summary>
	public void Reset()
	{
		// Clearing the search goes through the setter so every block refilters and IsNothingFound
		// updates.
		Search = "";
		foreach (ToolViewModel tool in Sources.SelectMany(source => source.Tools))
		{
			tool.IsExpanded = false;
		}
	}

	/// <inheritdoc />
	protected override void FreeManagedResources()
	{
		// Cleared before unsubscribing so a reload already posted to the context finds the page
		// hidden and does nothing.
		_isShown = false;
		_catalog.Changed -= OnCatalogChanged;
		// Bumping the load number makes any read still in flight skip Apply and Fail after
		// disposal.
		DiscardPendingLoads();
		Free(Sources);
	}

	static void Free(ImmutableArray<ToolSourceViewModel> sources)
	{
		foreach (ToolSourceViewModel source in sources)
		{
			source.Dispose();
		}
	}

	// Вставляет значение в собственную запись языка — вид записи принадлежит языку.
	static string Fill(string format, string value) =>
		string.Format(System.Globalization.CultureInfo.CurrentCulture, format, value);

	void OnCatalogChanged(object? sender, EventArgs e)
	{
		if (!_isShown)
		{
			// Невидимая страница перечитает каталог при следующем показе.
			return;
		}
		// Invalidated at once, not only when the posted reload runs, so a read finishing in
		// between does not show the old catalog.
		DiscardPendingLoads();
		if (_context is null)
		{
			Load();
			return;
		}
		// The posted callback checks _isShown again because the page may have been hidden or
		// disposed by the time it runs.
		_context.Post(ReloadIfShown, null);
	}

	void ReloadIfShown(object? state)
	{
		if (_isShown)
		{
			Load();
		}
	}

	// Намерение, не обязательство: чтение завершается своим ходом (см. LoadAsync).
	void Load() => LoadAsync();

	void DiscardPendingLoads() => _lastLoad++;

	// Сбои чтения не уходят наружу: они идут в запись сессии и на страницу.
	async Task LoadAsync()
	{
		// Свежее чтение делает любое ожидавшее устаревшим.
		DiscardPendingLoads();
		// Each read keeps its own number and compares it after awaiting; only a read whose number
		// is still current may change the page.
		int load = _lastLoad;
		IsLoading = true;
		try
		{
			ToolCatalogContents contents =
				await _catalog.DescribeAsync().ConfigureAwait(true);
			if (load == _lastLoad)
			{
				Apply(contents);
			}
		}
		catch (Exception exception) when (exception is not OperationCanceledException
				|| !_host.Shutdown.IsCancellationRequested)
		{
			// Отмена при остановке программы — не сбой чтения.
			if (load == _lastLoad)
			{
				_host.Log.Write($"The tools were not described: {exception}");
				Fail(exception.Message);
			}
		}
		finally
		{
			if (load == _lastLoad)
			{
				// Устаревшее чтение не снимает показ: его снимет последнее.
				IsLoading = false;
			}
		}
	}

	void Apply(ToolCatalogContents contents)
	{
		// The old blocks stay in Sources until the new ones are assigned, so the view never binds
		// to disposed objects.
		ImmutableArray<ToolSourceViewModel> previous = Sources;
		// Набор пересобирается с нуля, и выбор семейств стирался бы вместе с удалением
		// показа устаревшего набора: помнится до удаления.
		HashSet<string> expanded = previous
			.SelectMany(source => source.Tools)
			.Where(tool => tool.IsExpanded)
			.Select(tool => tool.Name)
			.ToHashSet(StringComparer.Ordinal);
		IEnumerable<ToolViewModel> product = contents.ProductTools.Select(
			tool => new ToolViewModel(tool, tool.Title.Length > 0 ? tool.Title : tool.Name, null));
		IEnumerable<ToolViewModel> chat = contents.ChatTools.Select(
			tool => new ToolViewModel(tool,
				ChatToolTexts.FindTitle(tool.Name) ?? tool.Name,
				ChatToolTexts.FindCondition(tool.Name)));
		ImmutableArray<ToolSourceViewModel> sources = new[]
		{
			CreateSource(contents.ProductTitle, product.ToImmutableArray()),
			CreateSource(Strings.ChatToolsSource, chat.ToImmutableArray())
		}.ToImmutableArray();
		// Набор прият полностью или нет: приходящий с ним Problems — его вывод, не
		// дополнение прежнего: прежний набор мог дать свои заметки, устаревшие ровно
		// как и он.
		foreach (ToolViewModel tool in sources.SelectMany(source => source.Tools))
		{
			// Expansion is carried over by tool name with ordinal comparison; a tool that is new
			// or renamed starts collapsed.
			tool.IsExpanded = expanded.Contains(tool.Name);
		}
		Failure = null;
		Problems = contents.Problems.IsEmpty
			? null : Fill(Strings.ToolsProblems, string.Join(" ", contents.Problems));
		Instructions = contents.Instructions;
		Sources = sources;
		UpdateNothingFound();
		// Freed last, after Sources points at the new set.
		Free(previous);
	}

	ToolSourceViewModel CreateSource(string title, ImmutableArray<ToolViewModel> tools)
	{
		ToolSourceViewModel source = new(title, tools);
		// A new block starts filtered by the current search so a reload keeps the user's query
		// applied.
		source.Filter(Search);
		return source;
	}

	void Fail(string message)
	{
		// Прежний набор уступает сообщению об отказе и освобождается после замены.
		ImmutableArray<ToolSourceViewModel> previous = Sources;
		Failure = Fill(Strings.ToolsFailed, message);
		Problems = null;
		Instructions = "";
		Sources = ImmutableArray<ToolSourceViewModel>.Empty;
		UpdateNothingFound();
		Free(previous);
	}

	void Filter()
	{
		foreach (ToolSourceViewModel source in Sources)
		{
			source.Filter(Search);
		}
		UpdateNothingFound();
	}

	void UpdateNothingFound()
	{
		// An empty query or no blocks at all never counts as nothing found; only a non-empty query
		// that hides every tool does.
		IsNothingFound = Search.Length > 0 && !Sources.IsEmpty
			&& Sources.All(source => source.VisibleTools.IsEmpty);
	}

	void CopyJson(ToolViewModel tool)
	{
		try
		{
			_clipboard.WriteText(tool.Json);
			// A successful copy clears an error left by an earlier failed attempt.
			tool.CopyError = null;
		}
		catch (Win32Exception exception)
		{
			// Отказ буфера обмена — не сбой страницы. Причина уходит в запись сессии.
			_host.Log.Write($"The tool JSON was not copied: {exception.Message}");
			tool.CopyError = Fill(Strings.CopyFailed, exception.Message);
		}
	}

	void OnCommandFailed(Exception exception) =>
		_host.Log.Write($"The tools page command failed: {exception}");
}

/// <summary>Один инструмент продукта или встроенного журнала — строка блока страницы.</summary>
internal sealed class ToolViewModel : ViewModel
{
	bool _isExpanded;
	string? _copyError;

	/// <summary>Создаёт инструмент.</summary>
	/// <param name="tool">Инструмент продукта или встроенного журнала; не равен null.</param>
	/// <param name="title">
	///     Название инструмента, готовое к показу: подпись продукта, узнанная по имени
	///     встроенного инструмента, либо запасное название, если надпись не узнана.
	/// </param>
	/// <param name="condition">
	///     Условие участия встроенного инструмента, готовое к показу; null — инструменту
	///     условие не положено.
	/// </param>
	public ToolViewModel(ToolDescription tool, string title, string? condition)
	{
		Guard.ThrowIf.Argument.IsNull(tool);
		Guard.ThrowIf.Argument.IsNull(title);
		Name = tool.Name;
		Title = title;
		Hints = HintsOf(tool);
		Description = tool.Description;
		Condition = condition;
		Parameters = ToolParameter.Read(tool.InputSchema);
		Json = ToolJson.Format(tool);
	}

	/// <summary>Имя инструмента — его идентификатор в протоколе.</summary>
	public string Name { get; }

	/// <summary>Название инструмента, готовое к показу.</summary>
	public string Title { get; }

	/// <summary>
	///     Подсказки поведения протокола инструмента одной строкой, готовой к показу;
	///     пусто, если ни одной не объявлено.
	/// </summary>
	public string Hints { get; }

	/// <summary>Описание инструмента, данное продуктом; может быть пустым.</summary>
	public string Description { get; }

	/// <summary>
	///     Условие участия встроенного инструмента, готовое к показу; null — инструменту
	///     условие не положено.
	/// </summary>
	public string? Condition { get; }

	/// <summary>Параметры схемы входа по порядку; пусты, если схема нечитаема или пуста.</summary>
	public ImmutableArray<ToolParameter> Parameters { get; }

	/// <summary>Описаны ли параметры схемы.</summary>
	public bool HasParameters => !Parameters.IsEmpty;

	/// <summary>JSON описания инструмента, готовый к показу; не пустая строка.</summary>
	public string Json { get; }

	/// <summary>Раскрыт ли инструмент, открыты ли его детали.</summary>
	public bool IsExpanded
	{
		get => _isExpanded;
		set => SetProperty(ref _isExpanded, value);
	}

	/// <summary>
	///     Причина, по которой последнее копирование JSON в буфер обмена не удалось,
	///     готовая к показу; null — копирование удалось.
	/// </summary>
	public string? CopyError
	{
		get => _copyError;
		set => SetProperty(ref _copyError, value);
	}

	/// <summary>Отвечает ли инструмент строке запроса поиска.</summary>
	/// <param name="query">Строка запроса; эквивалентная пустой отвечает всем инструментам.</param>
	/// <returns>
	///     true — запрос пуст или входит в имя, название или описание инструмента;
	///     иначе false.
	/// </returns>
	public bool Matches(string query)
	{
		Guard.ThrowIf.Argument.IsNull(query);
		// An empty query is contained in every string, so it matches every tool.
		return Title.Contains(query, StringComparison.OrdinalIgnoreCase)
			|| Name.Contains(query, StringComparison.OrdinalIgnoreCase)
			|| Description.Contains(query, StringComparison.OrdinalIgnoreCase);
	}

	// Подсказки поведения протокола — его правда, не обязательства клиента.
	static string HintsOf(ToolDescription tool)
	{
		ToolAnnotations annotations = tool.Annotations;
		List<string> hints = [];
		// Only an explicit true adds a hint; a false or absent value adds nothing.
		if (annotations.ReadOnlyHint == true)
		{
			hints.Add(Strings.ToolHintReadOnly);
		}

		if (annotations.DestructiveHint == true)
		{
			hints.Add(Strings.ToolHintDestructive);
		}

		if (annotations.IdempotentHint == true)
		{
			hints.Add(Strings.ToolHintIdempotent);
		}

		if (annotations.OpenWorldHint == true)
		{
			hints.Add(Strings.ToolHintOpenWorld);
		}

		if (tool.RequiresConfirmation)
		{
			hints.Add(Strings.ToolHintAsks);
		}

		// For example, a read-only idempotent tool gives the two hint words joined by " · ".
		return string.Join(" · ", hints);
	}
}
