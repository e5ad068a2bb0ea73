using System.Collections.Generic;
using System.Reflection;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Ifaces
{
  /// <summary>
  /// Позволяет создавать пояснения, для объектов, выполнять замену, управлять осуществлением пояснения и проч
  /// </summary>
  public interface INoteService
  {
    /// <summary>
    /// Выполняет пояснение к ранее созданным объектам
    /// </summary>
    void OnSpecNote(GlobalId[] objIds, object mode = null);

    /// <summary>
    /// Returns nothing and takes no position, unlike MakeNote, so where the notes go and which
    /// objects count as next is left to the implementation.
    /// </summary>
    void MakeNotesForNextObjects(IAcadObject obj, INotePatternItem patternItem);
    /// <summary>
    /// Формирует пояснение для объекта
    /// </summary>
    /// <param name="obj">Объект, для которого формируется пояснение</param>
    /// <param name="notePattern">Описывает пояснение - формат, масштаб, положение по отношению к объекту и проч </param>
    /// <param name="position">Позиция пояснения</param>
    IAcadObject MakeNote(IAcadObject obj, INotePatternItem notePattern, Point3d? position = null);
    /// <summary>
    /// Путь до файла настроек пояснений 
    /// </summary>
    string ConfigPath { get; set; }
    /// <summary>
    /// Доп. смещение пояснений
    /// </summary>
    double NoteShift { get; set; }
    /// <summary>
    /// Проверяет, можно ли наносить пояснения.
    /// true - пояснения можно наносить,
    /// false - иначе.
    /// </summary>
    bool CheckNoteCountIfNotLcm();
    /// <summary>
    /// Выполняет загрузку пояснений
    /// </summary>
    void InstallNotes(IEnumerable<Assembly> assemblies, IEnumerable<System.Type> attrList);

    /// <summary>
    /// Удаляет примечания
    /// </summary>
    void RemoveNotes();
    /// <summary>
    /// Создание примечания для объекта
    /// </summary>
    void CreateNote(IAcadNode obj, ICaeNotePatternItem patternItem, bool doRotation, Point3d shiftVec);
    /// <summary>
    /// Конвертация объектов
    /// </summary>
    /// <typeparam name="T">Тип конвертируемых объектов</typeparam>
    void ConvertObjects<T>();
    /// <summary>
    /// Получает шаблон для пояснений.
    /// </summary>
    NotePattern GetPattern();
    /// <summary>
    /// Получает путь к активному шаблону пояснений.
    /// </summary>
    string GetActivePatternPath();
    /// <summary>
    /// Вызывает конфигурацию пояснений
    /// </summary>
    void ShowConfig();
    /// <summary>
    /// Получает коллекцию групп пояснений. Группы хранят пояснения.
    /// </summary>
    NotePatternsSettingsItem GetNotePatternSettingsItem();
    /// <summary>
    /// Получает выбранное пользователем пояснение.
    /// </summary>
    INotePatternItem UserSelect();
    /// <summary>
    /// Получает выбранное пользователем пояснение, которое может применяться для указанного типа.
    /// </summary>    
    INotePatternItem UserSelect(System.Type type);
    /// <summary>
    /// Обновление примечания объекта
    /// </summary>
    void UpdateNotes(IAcadNode obj, NotePattern pattern);
    /// <summary>
    /// Получает пояснение к указанному типу и режиму.
    /// </summary>
    INotePatternItem GetPattern(System.Type objType, object mode = null);
    /// <summary>
    /// Получает описание пояснения, соответствующего указанному объекту и шаблону.
    /// </summary>
    /// <param name="obj">Объект, определяющий пояснение</param>
    /// <param name="pattern">Шаблон</param>
    /// <param name="id">Номер пояснения</param>
    /// <param name="fileName">Имя файла</param>
    ICaeNotePatternItem GetPatternItem(IAcadObject obj, INotePattern pattern, GlobalId id, string fileName);
  }
}
