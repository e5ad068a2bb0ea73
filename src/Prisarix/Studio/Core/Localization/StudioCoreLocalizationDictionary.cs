/*
 * Declares the studio core's text keys as a single enum. Each member is paired, through
 * DefaultLocalizeValue, with its default Russian or English text, and the enum as a whole is
 * tagged with LocalizationEnum under its own type name. The members fall into groups: startup and
 * backup settings, main-menu and toolbar paths written as backslash-separated segments, Solution
 * Explorer commands, dialog labels, and error or progress messages, some of which take {0}-style
 * placeholders. No logic runs here; the attributes only carry data for whatever reads them.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.Core.Localization
{
	/// <summary>
	/// Each member's name is the lookup key for its text, and the attribute value is the Russian
	/// text used when no translation is supplied, so renaming a member changes its key.
	/// </summary>
	[LocalizationEnum("StudioCoreLocalizationDictionary")]
	public enum StudioCoreLocalizationDictionary
	{
		/// <summary>
		/// No member has an explicit value, so numbering starts here at 0 and goes up by one per
		/// member, which makes Ничего equal to default(StudioCoreLocalizationDictionary); inserting
		/// a member anywhere renumbers every member after it.
		/// </summary>
		[DefaultLocalizeValue("Ничего")]
		Ничего,

		/// <summary>
		/// This text and the two window texts below, together with Ничего, describe choices of what
		/// happens at startup.
		/// </summary>
		[DefaultLocalizeValue("Загрузить последний проект")] 
		ЗагрузитьПоследнийПроект,

		/// <summary>
		/// Characters that cannot appear in an identifier become underscores in the member name, so
		/// the quotes and trailing space of "Показать окно "Открыть проект" " turn into
		/// ПоказатьОкно_ОткрытьПроект_.
		/// </summary>
		[DefaultLocalizeValue("Показать окно \"Открыть проект\" ")]
		ПоказатьОкно_ОткрытьПроект_,

		/// <summary>
		/// Like the previous entry, the escaped quotes put literal quotation marks into the text.
		/// </summary>
		[DefaultLocalizeValue("Показать окно \"Создать новый проект\" ")]
		ПоказатьОкно_СоздатьНовыйПроект_,

		/// <summary>
		/// A short caption that sits alongside the longer ДействиеПриЗапускеПрограммы wording
		/// below.
		/// </summary>
		[DefaultLocalizeValue("При старте")] 
		ПриСтарте,

		/// <summary>
		/// A fixed message with no placeholder, so it is used without formatting arguments.
		/// </summary>
		[DefaultLocalizeValue("Имеется активная команда. Завершите команду!")]
		ИмеетсяАктивнаяКоманда_ЗавершитеКоманду_,

		/// <summary>
		/// The full caption for the startup choices listed above.
		/// </summary>
		[DefaultLocalizeValue("Действие при запуске программы")]
		ДействиеПриЗапускеПрограммы,

		/// <summary>
		/// The trailing space inside the quotes is part of the default text, as it is in the other
		/// window captions.
		/// </summary>
		[DefaultLocalizeValue("Количество проектов в меню \"Файл\\Проекты\" ")]
		КоличествоПроектовВМеню_Файл_Проекты_,

		/// <summary>
		/// The verbatim string doubles the quotes and keeps the backslash literal; this message and
		/// the next state the 1 to 100 range the project count setting accepts.
		/// </summary>
		[DefaultLocalizeValue(@"Количество отображаемых проектов в меню ""Файл\Проекты"" . Значение должно быть в пределах от 1 до 100")]
		КоличествоОтображаемыхПроектовВМеню_Файл_Проекты__ЗначениеДолжноБытьВПределахОт1До100,

		/// <summary>
		/// Restates the same 1 to 100 bound in a shorter input prompt.
		/// </summary>
		[DefaultLocalizeValue("Введите целое число от 1 до 100")]
		ВведитеЦелоеЧислоОт1До100,

		/// <summary>
		/// This entry and the next describe the two backup modes, and РезервноеКопирование below is
		/// their group caption.
		/// </summary>
		[DefaultLocalizeValue("Не выполнять резервное копирование")]
		НеВыполнятьРезервноеКопирование,

		[DefaultLocalizeValue("Выполнить резервное копирование при открытии проекта")]
		ВыполнитьРезервноеКопированиеПриОткрытииПроекта,

		/// <summary>
		/// Serves as the caption for the backup entries around it.
		/// </summary>
		[DefaultLocalizeValue("Резервное копирование")]
		РезервноеКопирование,

		/// <summary>
		/// A short label paired with the longer explanatory text that follows.
		/// </summary>
		[DefaultLocalizeValue("Удалять резервные копии автоматически")]
		УдалятьРезервныеКопииАвтоматически,

		[DefaultLocalizeValue("Удалять резервные копии автоматически если количество копий превышает допустимое")]
		УдалятьРезервныеКопииАвтоматическиЕслиКоличествоКопийПревышаетДопустимое,

		/// <summary>
		/// Names the backup count that the automatic deletion text above compares against.
		/// </summary>
		[DefaultLocalizeValue("Количество резервных копий")]
		КоличествоРезервныхКопий,

		/// <summary>
		/// Menu texts are backslash-separated paths from the root menu down to the item, and the
		/// ampersand marks the access key letter, so "&amp;Файл" underlines the first letter.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\&Файл")]
		MainMenu__Файл,

		/// <summary>
		/// The ampersand comes before "п", so that letter becomes the access key, and the member
		/// name shows it as the underscore in Создать_проект.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\Создать &проект")]
		MainMenu_Файл_Создать_проект,

		/// <summary>
		/// The double underscore in Файл__ОткрытьПроект comes from one underscore for the backslash
		/// and one for the ampersand.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\&Открыть проект")]
		MainMenu_Файл__ОткрытьПроект,

		/// <summary>
		/// Follows the same pattern, with the access key on the first letter of the item.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\&Закрыть проект")]
		MainMenu_Файл__ЗакрытьПроект,

		/// <summary>
		/// A final "-" segment denotes a separator within the File menu rather than a clickable
		/// item.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\-")]
		MainMenu_Файл__,

		/// <summary>
		/// Here the access key is the first letter of "все".
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\Сохранить &все")]
		MainMenu_Файл_Сохранить_все,

		/// <summary>
		/// The trailing ellipsis is dropped from the member name.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\&Сохранить проект как...")]
		MainMenu_Файл__СохранитьПроектКак,

		/// <summary>
		/// The ampersand splits the word, which is why the name reads Про_екты.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\Про&екты")]
		MainMenu_Файл_Про_екты,



		/// <summary>
		/// A top-level menu; it is a single segment below MainMenu.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\&Вид")]
		MainMenu__Вид,

		/// <summary>
		/// Another top-level menu, parent of the three Сервис items that follow.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\&Сервис")]
		MainMenu__Сервис,

		/// <summary>
		/// The items below share the Сервис segment, which places them under that menu.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Сервис\&Проверка наличия обновлений")]
		MainMenu_Сервис__ПроверкаНаличияОбновлений,

		[DefaultLocalizeValue(@"MainMenu\Сервис\&Регистрация продукта")]
		MainMenu_Сервис__РегистрацияПродукта,

		[DefaultLocalizeValue(@"MainMenu\Сервис\&Отправить отзыв разработчикам")]
		MainMenu_Сервис__ОтправитьОтзывРазработчикам,

		/// <summary>
		/// A top-level menu, parent of the items that follow.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\&Справка")]
		MainMenu__Справка,

		[DefaultLocalizeValue(@"MainMenu\Справка\&Техническая поддержка")]
		MainMenu_Справка__ТехническаяПоддержка,

		/// <summary>
		/// This entry has no ampersand, so it has no access key letter, and its parentheses become
		/// underscores in the name.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Справка\Руководство пользователя (Офлайн)")]
		MainMenu_Справка__РуководствоПользователя_Офлайн_,

		[DefaultLocalizeValue(@"MainMenu\Справка\Руководство пользователя (Онлайн)")]
		MainMenu_Справка__РуководствоПользователя_Онлайн_,


		/// <summary>
		/// Toolbar paths use an English File segment and contain no ampersands, unlike the
		/// main-menu texts for the same commands.
		/// </summary>
		[DefaultLocalizeValue(@"ToolBar\File\Создать проект")] 
		ToolBar_File_СоздатьПроект,

		[DefaultLocalizeValue(@"ToolBar\File\Открыть проект")] 
		ToolBar_File_ОткрытьПроект,

		[DefaultLocalizeValue(@"ToolBar\File\Закрыть проект")] 
		ToolBar_File_ЗакрытьПроект,

		[DefaultLocalizeValue(@"ToolBar\File\Сохранить все")] 
		ToolBar_File_СохранитьВсе,

		/// <summary>
		/// A plain caption with no path segments.
		/// </summary>
		[DefaultLocalizeValue("Проводник")] 
		Проводник,

		/// <summary>
		/// The escaped backslash gives the same path form as the verbatim menu strings above.
		/// </summary>
		[DefaultLocalizeValue("Solution Explorer\\Открыть")] 
		SolutionExplorer_Открыть,

		/// <summary>
		/// Each Solution Explorer entry uses the same single backslash form as the first one.
		/// </summary>
		[DefaultLocalizeValue("Solution Explorer\\Исключить из проекта")] 
		SolutionExplorer_ИсключитьИзПроекта,

		[DefaultLocalizeValue("Solution Explorer\\Открыть место хранения файла")] 
		SolutionExplorer_ОткрытьМестоХраненияФайла,

		[DefaultLocalizeValue("Solution Explorer\\Создать новый документ")] 
		SolutionExplorer_СоздатьНовыйДокумент,

		[DefaultLocalizeValue("Solution Explorer\\Подключить существующий документ")] 
		SolutionExplorer_ПодключитьСуществующийДокумент,

		[DefaultLocalizeValue("Solution Explorer\\Свойства")] 
		SolutionExplorer_Свойства,

		/// <summary>
		/// A plain caption like Проводник.
		/// </summary>
		[DefaultLocalizeValue("Лог")] 
		Лог,



		/// <summary>
		/// This entry and the next differ only in scope, project versus folder.
		/// </summary>
		[DefaultLocalizeValue("Документ с указаным именем уже существует в проекте.")] 
		ДокументСУказанымИменемУжеСуществуетВПроекте_,

		[DefaultLocalizeValue("Документ с указаным именем уже существует в папке.")] 
		ДокументСУказанымИменемУжеСуществуетВПапке_,

		/// <summary>
		/// A general caption that can accompany the more specific messages above.
		/// </summary>
		[DefaultLocalizeValue("Ошибка добавления документа")] 
		ОшибкаДобавленияДокумента,

		/// <summary>
		/// Placeholders such as {0} are filled by string formatting, so the texts and the callers
		/// must agree on the argument count.
		/// </summary>
		[DefaultLocalizeValue("Открытие {0}")] 
		Открытие_0_,


		/// <summary>
		/// Written as a verbatim string although it contains no backslash, and it has no
		/// placeholder, unlike Сохранение_0_.
		/// </summary>
		[DefaultLocalizeValue(@"Сохранение проекта...")]
		Сохранение_проекта,

		/// <summary>
		/// Shares its path with the Про&amp;екты entry but has no ampersand, and the two remain
		/// separate keys.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Файл\Проекты")]
		MainMenu_Файл_Проекты,

		/// <summary>
		/// {0} sits inside quotes, and the two spaces before the question mark are part of the
		/// default text.
		/// </summary>
		[DefaultLocalizeValue("Вы действительно хотите удалить файл \"{0}\"  ?")]
		ВыДействительноХотитеУдалитьФайл__0___,

		/// <summary>
		/// A confirmation caption that fits alongside the delete question above.
		/// </summary>
		[DefaultLocalizeValue("Подтверждение удаления файла")] 
		ПодтверждениеУдаленияФайла,

		[DefaultLocalizeValue("Папка с проектом не найдена. Не удалось сохранить проект.")]
		ПапкаСПроектомНеНайдена_НеУдалосьСохранитьПроект_,

		/// <summary>
		/// {0} is inside quotes followed by two spaces, the same layout as the delete question.
		/// </summary>
		[DefaultLocalizeValue("Документ \"{0}\"  не найден.")]
		Документ__0__НеНайден_,

		[DefaultLocalizeValue("Ошибка открытия документа")]
		ОшибкаОткрытияДокумента,

		/// <summary>
		/// The member name shows no placeholder, yet the text still needs one formatting argument.
		/// </summary>
		[DefaultLocalizeValue("Файл {0} поврежден")] 
		ФайлПоврежден,

		/// <summary>
		/// A plain label with no placeholder.
		/// </summary>
		[DefaultLocalizeValue("Все файлы")]
		ВсеФайлы,

		/// <summary>
		/// The \n in this regular string is a real newline, so the formatted {0} appears on its own
		/// line.
		/// </summary>
		[DefaultLocalizeValue("Файл не может быть удален:\n{0}")]
		ФайлНеМожетБытьУдален__0_,

		/// <summary>
		/// This entry and the next take one argument each, as Открытие_0_ does.
		/// </summary>
		[DefaultLocalizeValue("Сохранение {0}")]
		Сохранение_0_,

		[DefaultLocalizeValue("Загрузка {0}")]
		Загрузка_0_,

		/// <summary>
		/// {0} is inside quotes, and the rest of the text is fixed.
		/// </summary>
		[DefaultLocalizeValue("Документ типа \"{0}\"  не найден. Возможно этот документ был переименован в новой версии приложения.")]
		ДокументТипа__0__НеНайден_ВозможноЭтотДокументБылПереименованВНовойВерсииПриложения_,

		/// <summary>
		/// This entry and the next are short group names without placeholders.
		/// </summary>
		[DefaultLocalizeValue("Чертежи")] 
		Чертежи,

		[DefaultLocalizeValue("Документация")] 
		Документация,

		/// <summary>
		/// A fixed validation message with no argument.
		/// </summary>
		[DefaultLocalizeValue("Значение не должно быть пустым")]
		ЗначениеНеДолжноБытьПустым,

		[DefaultLocalizeValue("Введите имя файла")]
		ВведитеИмяФайла,

		[DefaultLocalizeValue("Выберите тип документа")]
		ВыберитеТипДокумента,

		/// <summary>
		/// This entry and the next differ only by the word "нового".
		/// </summary>
		[DefaultLocalizeValue("Ошибка создания нового документа")]
		ОшибкаСозданияНовогоДокумента,

		[DefaultLocalizeValue("Ошибка создания документа")]
		ОшибкаСозданияДокумента,

		[DefaultLocalizeValue("Имя файла документа")]
		ИмяФайлаДокумента,

		/// <summary>
		/// A caption-style title with no placeholder.
		/// </summary>
		[DefaultLocalizeValue("Создание нового документа")]
		СозданиеНовогоДокумента,

		[DefaultLocalizeValue("Указанный файл не найден")]
		УказанныйФайлНеНайден,

		/// <summary>
		/// Takes two arguments, the project name and the target folder, in that order.
		/// </summary>
		[DefaultLocalizeValue("Проект \"{0}\"  будет создан в папке: {1}")]
		Проект__0__БудетСозданВПапке__1_,

		/// <summary>
		/// A general caption like ОшибкаДобавленияДокумента.
		/// </summary>
		[DefaultLocalizeValue("Ошибка создания проекта")]
		ОшибкаСозданияПроекта,



		/// <summary>
		/// Field labels end with a colon, and the colon becomes the trailing underscore in the
		/// name.
		/// </summary>
		[DefaultLocalizeValue("Название:")]
		Название_,

		[DefaultLocalizeValue("Папка:")]
		Папка_,

		[DefaultLocalizeValue("Рабочая область:")]
		РабочаяОбласть_,



		/// <summary>
		/// The three dots become three underscores in Обзор___.
		/// </summary>
		[DefaultLocalizeValue("Обзор...")]
		Обзор___,

		/// <summary>
		/// This entry and the three below are option labels without placeholders.
		/// </summary>
		[DefaultLocalizeValue("Создать папку для рабочей области")]
		СоздатьПапкуДляРабочейОбласти,

		[DefaultLocalizeValue("Создать новую рабочую область")]
		СоздатьНовуюРабочуюОбласть,

		[DefaultLocalizeValue("Добавить в текущую рабочую область")]
		ДобавитьВТекущуюРабочуюОбласть,

		/// <summary>
		/// The colon-labelled БазаДанных_ below is the field that goes with this option.
		/// </summary>
		[DefaultLocalizeValue("Использовать базу данных по умолчанию")]
		ИспользоватьБазуДанныхПоУмолчанию,

		[DefaultLocalizeValue("База данных:")]
		БазаДанных_,

		/// <summary>
		/// The same title pattern as СозданиеНовогоДокумента.
		/// </summary>
		[DefaultLocalizeValue("Создание нового проекта")]
		СозданиеНовогоПроекта,





		/// <summary>
		/// Project-opening failures below are plain texts, except the long-path one.
		/// </summary>
		[DefaultLocalizeValue("Отсутствуют права на запись в директорию или поддиректории проекта.")]
		ОтсутствуютПраваНаЗаписьВДиректориюИлиПоддиректорииПроекта_,

		[DefaultLocalizeValue("Данный тип проекта не поддерживается программным комплексом.")]
		ДанныйТипПроектаНеПоддерживаетсяПрограммнымКомплексом_,

		/// <summary>
		/// The \n\n pairs surround the formatted {0} with blank lines.
		/// </summary>
		[DefaultLocalizeValue("Слишком длинный путь до файла проекта.\n\n{0}\n\nПереместите проект ближе к корню диска.")]
		СлишкомДлинныйПутьДоФайлаПроекта__0_ПереместитеПроектБлижеККорнюДиска_,

		[DefaultLocalizeValue("Ошибка открытия проекта")]
		ОшибкаОткрытияПроекта,

		[DefaultLocalizeValue("Не удалось открыть проект.")]
		НеУдалосьОткрытьПроект_,

		[DefaultLocalizeValue("Проект был открыт в более новой версии приложения.")]
		ПроектБылОткрытВБолееНовойВерсииПриложения_,

		[DefaultLocalizeValue("Файл проекта испорчен.")]
		ФайлПроектаИспорчен_,

		/// <summary>
		/// Takes two arguments: {0} is shown in single quotes and {1} comes before the English word
		/// "projects".
		/// </summary>
		[DefaultLocalizeValue("Рабочая область: '{0}' ({1} projects)")]
		РабочаяОбласть___0____1_Projects_,

		[DefaultLocalizeValue("Рабочая область")]
		РабочаяОбласть,

		[DefaultLocalizeValue("Пустая рабочая область")]
		ПустаяРабочаяОбласть,

		/// <summary>
		/// A question with no placeholder.
		/// </summary>
		[DefaultLocalizeValue("Сохранить выбранные файлы?")]
		СохранитьВыбранныеФайлы_,

		[DefaultLocalizeValue("Приложение не может автоматически перейти по ссылке")]
		ПриложениеНеМожетАвтоматическиПерейтиПоСсылке,

		[DefaultLocalizeValue("Ошибка перехода")]
		ОшибкаПерехода,



		/// <summary>
		/// This entry and the next are colon-terminated labels, like the project dialog fields.
		/// </summary>
		[DefaultLocalizeValue("Интернет:")]
		Интернет_,

		[DefaultLocalizeValue("Электронная почта:")]
		ЭлектроннаяПочта_,

		/// <summary>
		/// A long title, with the short ТехническаяПоддержка caption below.
		/// </summary>
		[DefaultLocalizeValue("Заявка на техническую поддержку по программному обеспечению")]
		ЗаявкаНаТехническуюПоддержкуПоПрограммномуОбеспечению,

		[DefaultLocalizeValue("Техническая поддержка")]
		ТехническаяПоддержка,

		/// <summary>
		/// The last path segment is a placeholder, so the path is complete only after {0} is
		/// formatted in.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Вид\{0}")]
		MainMenu_Вид__0_,

		/// <summary>
		/// A verbatim string that contains no backslash.
		/// </summary>
		[DefaultLocalizeValue(@"Не удалось сохранить проект по указанному пути")]
		НеУдалосьСохранитьПроектПоУказанномуПути,

		[DefaultLocalizeValue("Настройки")]
		Настройки,

		/// <summary>
		/// From here on, member names are English while their defaults stay Russian.
		/// </summary>
		[DefaultLocalizeValue("Выберите папку для резервной копии")]
		SelectFolderForCopy,

		[DefaultLocalizeValue("Не удалось скопировать проект")]
		FailedToCopyProject,

		/// <summary>
		/// {1} appears three times and every occurrence gets the same version argument; {0} is the
		/// version the project was last edited in.
		/// </summary>
		[DefaultLocalizeValue("В последний раз проект редактировался в версии {0}.\nПри открытии он будет обновлён до версии {1}.\nПосле обновления проект нельзя будет открыть в версиях ниже {1}.\n\nРекомендуется создать резервную копию проекта перед обновлением.")]
		ProjectWillBeUpdated,

		/// <summary>
		/// This entry and the next three are short texts placed next to ProjectWillBeUpdated.
		/// </summary>
		[DefaultLocalizeValue("Продолжить")]
		Continue,

		[DefaultLocalizeValue("Отмена")]
		Cancel,

		[DefaultLocalizeValue("Создать копию")]
		MakeCopy,

		[DefaultLocalizeValue("Обновление проекта")]
		ProjectUpdate,

		/// <summary>
		/// A single fixed text.
		/// </summary>
		[DefaultLocalizeValue("Вид не определен")]
		ViewUndefined,

		/// <summary>
		/// A separator within the Вид menu, in the same form as the File-menu "-" entry.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Вид\-")]
		MainMenu_Вид__,

		/// <summary>
		/// A Вид menu item without an ampersand, so it has no access key.
		/// </summary>
		[DefaultLocalizeValue(@"MainMenu\Вид\Сбросить расположение панелей")]
		MainMenu_Вид_СброситьРасположениеПанелей,
		/// <summary>
		/// Defaults from here through XmlFileIsNotValid are English phrases built from the member
		/// names, and the members are in ordinal order of their names.
		/// </summary>
		[DefaultLocalizeValue("Access denied")]
		AccessDenied,
		[DefaultLocalizeValue("Add new file caption")]
		AddNewFileCaption,
		[DefaultLocalizeValue("Add to workspace")]
		AddToWorkspace,
		[DefaultLocalizeValue("Browse")]
		Browse,
		/// <summary>
		/// The space stands in place of an apostrophe, and the name shows it as an underscore.
		/// </summary>
		[DefaultLocalizeValue("Can t find document type {0}")]
		Can_t_find_document_type___0_,
		[DefaultLocalizeValue("Cannot create file")]
		CannotCreateFile,
		[DefaultLocalizeValue("Common")]
		Common,
		[DefaultLocalizeValue("Create new workspace")]
		CreateNewWorkspace,
		[DefaultLocalizeValue("Create project preview")]
		CreateProjectPreview,
		[DefaultLocalizeValue("Create workspace directory")]
		CreateWorkspaceDirectory,
		[DefaultLocalizeValue("Data base file not found")]
		DataBaseFileNotFound,
		[DefaultLocalizeValue("Data base path")]
		DataBasePath,
		[DefaultLocalizeValue("Directory not found message")]
		DirectoryNotFoundMessage,
		[DefaultLocalizeValue("Empty file name error")]
		EmptyFileNameError,
		[DefaultLocalizeValue("Empty path")]
		EmptyPath,
		[DefaultLocalizeValue("Error")]
		Error,
		[DefaultLocalizeValue("Error caption")]
		ErrorCaption,
		[DefaultLocalizeValue("Error open project failed to copy project")]
		ErrorOpenProjectFailedToCopyProject,
		[DefaultLocalizeValue("Error with open project cause")]
		ErrorWithOpenProjectCause,
		[DefaultLocalizeValue("File name label")]
		FileNameLabel,
		/// <summary>
		/// Like Can_t_find_document_type___0_, the name shows its single placeholder.
		/// </summary>
		[DefaultLocalizeValue("File not found {0}")]
		File_not_found___0_,
		[DefaultLocalizeValue("Impossible to open document with such extension")]
		ImpossibleToOpenDocumentWithSuchExtension,
		[DefaultLocalizeValue("Input file name")]
		InputFileName,
		[DefaultLocalizeValue("Make project file {0}")]
		Make_project_file___0_,
		[DefaultLocalizeValue("New project")]
		NewProject,
		/// <summary>
		/// The text has two placeholders that the member name does not show, so callers must pass
		/// two arguments.
		/// </summary>
		[DefaultLocalizeValue("New version notification message {0} {1}")]
		NewVersionNotificationMessage,
		[DefaultLocalizeValue("Please select A folder to put A copy")]
		PleaseSelectAFolderToPutACopy,
		[DefaultLocalizeValue("Project includes file caption")]
		ProjectIncludesFileCaption,
		[DefaultLocalizeValue("Project includes file message")]
		ProjectIncludesFileMessage,
		[DefaultLocalizeValue("Project location")]
		ProjectLocation,
		[DefaultLocalizeValue("Project name")]
		ProjectName,
		/// <summary>
		/// One argument, as Make_project_file___0_ takes.
		/// </summary>
		[DefaultLocalizeValue("Read project file {0}")]
		Read_project_file___0_,
		[DefaultLocalizeValue("Recently bar caption")]
		RecentlyBarCaption,
		[DefaultLocalizeValue("Saving")]
		Saving,
		[DefaultLocalizeValue("Select file type")]
		SelectFileType,
		[DefaultLocalizeValue("Solution is active message")]
		SolutionIsActiveMessage,
		/// <summary>
		/// This entry and the next each expect one argument that their names do not reveal.
		/// </summary>
		[DefaultLocalizeValue("Solution opening {0}")]
		SolutionOpening,
		[DefaultLocalizeValue("Solution saving {0}")]
		SolutionSaving,
		[DefaultLocalizeValue("Studio core default view")]
		StudioCoreDefaultView,
		[DefaultLocalizeValue("The following error occurred")]
		TheFollowingErrorOccurred,
		[DefaultLocalizeValue("UI create new workspace")]
		UICreateNewWorkspace,
		/// <summary>
		/// One placeholder, not shown in the name.
		/// </summary>
		[DefaultLocalizeValue("UI path too long {0}")]
		UIPathTooLong,
		/// <summary>
		/// Two placeholders, as in NewVersionNotificationMessage.
		/// </summary>
		[DefaultLocalizeValue("UI workspace {0} {1}")]
		UIWorkspace,
		[DefaultLocalizeValue("Unable to open")]
		UnableToOpen,
		[DefaultLocalizeValue("Unable to save")]
		UnableToSave,
		/// <summary>
		/// This entry and the next differ only by "on disk".
		/// </summary>
		[DefaultLocalizeValue("Unique file name")]
		UniqueFileName,
		[DefaultLocalizeValue("Unique file name on disk")]
		UniqueFileNameOnDisk,
		[DefaultLocalizeValue("Use default data base")]
		UseDefaultDataBase,
		[DefaultLocalizeValue("Workspace")]
		Workspace,
		[DefaultLocalizeValue("Xml file is not valid")]
		XmlFileIsNotValid,
		[DefaultLocalizeValue("К Ц")]
		_К_Ц,
		/// <summary>
		/// These Russian-default entries are again in ordinal order of their names.
		/// </summary>
		[DefaultLocalizeValue("Бекап")]
		Бекап,
		[DefaultLocalizeValue("Действие при запуске")]
		ДействиеПриЗапуске,
		/// <summary>
		/// A label with no placeholder.
		/// </summary>
		[DefaultLocalizeValue("Количество версий В резервной копии")]
		КоличествоВерсийВРезервнойКопии,
		[DefaultLocalizeValue("Открывается окно списка последних проектов или создается новый проект")]
		ОткрываетсяОкноСпискаПоследнихПроектовИлиСоздаетсяНовыйПроект,
		[DefaultLocalizeValue("Отчет")]
		Отчет,
		[DefaultLocalizeValue("Отчеты")]
		Отчеты,
		/// <summary>
		/// A short label followed by a longer description of the same option.
		/// </summary>
		[DefaultLocalizeValue("Очищать папку резервной копии")]
		ОчищатьПапкуРезервнойКопии,
		[DefaultLocalizeValue("Очищать папку резервной копии перед открытием проекта")]
		ОчищатьПапкуРезервнойКопииПередОткрытиемПроекта,
		[DefaultLocalizeValue("По спору 3")]
		ПоСпору3,
		[DefaultLocalizeValue("Проектные документы")]
		ПроектныеДокументы,
		[DefaultLocalizeValue("Прочее")]
		Прочее,
		[DefaultLocalizeValue("Тип документа")]
		ТипДокумента,
		/// <summary>
		/// A last group of English defaults, ordered among themselves by name; the comma after the
		/// final member is valid C#.
		/// </summary>
		[DefaultLocalizeValue("File")]
		File,
		[DefaultLocalizeValue("Folder not found")]
		FolderNotFound,
		[DefaultLocalizeValue("Image")]
		Image,
		/// <summary>
		/// The final member, so its value is one greater than the member before it.
		/// </summary>
		[DefaultLocalizeValue("Question save")]
		QuestionSave,
	}
}
