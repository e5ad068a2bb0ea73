namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Значки редактора расстановки.</summary>
    public enum ArrangementImages
    {
        /// <summary>Расстановка.</summary>
        Arrangement,
    }
}
