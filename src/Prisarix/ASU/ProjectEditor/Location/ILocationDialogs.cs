using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Те же окна, что просит <see cref="IEditorDialogs"/>, плюс окна этапа «Расположение»:
/// высота и отметка этажа, выбор плана, импорт помещений из строительной модели.
/// </summary>
public interface ILocationDialogs : IEditorDialogs
{
    /// <summary>
    /// Спрашивает имя этажа, его отметку и высоту.
    /// Возвращает null, если пользователь отменил окно.
    /// <paramref name="title"/> — заголовок окна.
    /// </summary>
    LevelChoice? AskLevel(AsuProjectEditorLocalizationDictionary title, string name, double elevation, double height);

    /// <summary>
    /// Спрашивает, какой план взять из набора <paramref name="plans"/>.
    /// Возвращает код выбранного плана или null, если пользователь отменил окно.
    /// </summary>
    int? ChoosePlan(ImmutableArray<(int PlanId, string Name)> plans);

    /// <summary>
    /// Спрашивает, брать ли помещения из строительной модели.
    /// Возвращает true, если помещения брать.
    /// </summary>
    bool AskRoomImport(RoomImportQuestion question);
}
