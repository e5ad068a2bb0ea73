namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Что показывает редактор расстановки.</summary>
    public enum ArrangementMode
    {
        /// <summary>Панель.</summary>
        Plate,

        /// <summary>Дверь.</summary>
        Door,

        /// <summary>Объёмная сцена.</summary>
        Scene,
    }
}
