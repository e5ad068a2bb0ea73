using System.Collections.Immutable;

using Prisarix.ObjectLib.Spatial;

#nullable enable

namespace Prisarix.ASU.ProjectEditor.Shell
{
    /// <summary>
    /// Вспомогательный интерфейс -- что должны уметь делать проекты чертежей, чтобы синхронизироваться с другими
    /// частями редактора.
    /// </summary>
    public interface IProjectPlans
    {
        /// <summary>
        /// Номер активного чертежа в Prisarix CAD.
        /// </summary>
        int? ActivePlanPaper { get; }

        /// <summary>
        /// Имя чертежного листа.
        /// </summary>
        string PaperName(int paperId);

        /// <summary>
        /// Размещает один или несколько объектов БД на указанном чертеже.
        /// </summary>
        void Place(ImmutableArray<SpatialKey> keys, int paperId);

        /// <summary>
        /// Размещает один или несколько объектов БД внутри комнаты, если такая имеется
        /// на указанном чертеже.
        /// </summary>
        void PlaceInRoom(ImmutableArray<SpatialKey> keys, int paperId);

        /// <summary>
        /// Проявляет элемент на карте в области Prisarix CAD.
        /// </summary>
        void Show(SpatialKey key);

        /// <summary>
        /// Открывает указанный чертеж.
        /// </summary>
        void OpenPlan(int paperId);

        /// <summary>
        /// Перестроить модель для кабелей
        /// </summary>
        void BuildModel();

        /// <summary>
        /// Возвращает листы чертежей данного уровня, которые не прикреплены к этажам.
        /// </summary>
        ImmutableArray<string> SheetsWithoutFloor();

        /// <summary>
        /// У выделенных чертежей автоматически заполняет карточки помещений из <see cref="SkeletonRooms"/>.
        /// </summary>
        void AddRooms(int paperId);

        /// <summary>
        /// Создает новый чертеж на указанном уровне.
        /// </summary>
        void CreatePlan(int levelId);

        /// <summary>
        /// Добавляет в чертежи этажей добавить чертежи, чтобы было на чем размещать оборудование.
        /// </summary>
        void AttachPlans(int levelId);
    }
}
