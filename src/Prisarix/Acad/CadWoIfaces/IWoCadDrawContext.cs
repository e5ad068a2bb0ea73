namespace Prisarix.Acad.CadWoIfaces
{
    /// <summary>
    /// Контекст для перерисовки элементов классов
    /// </summary>
    public interface IWoCadDrawContext
    {
        /// <summary>
        /// Режим обновления элементов классов
        /// </summary>
        void BeginUpdate(AcadNodeUpdateMode updateMode);

        /// <summary>
        /// Окончание обновления
        /// </summary>
        bool EndUpdate();

        /// <summary>
        /// Имеющийся графический контекст
        /// </summary>
        IWoCadGraphic WoGraphic { get; }

        /// <summary>
        /// Имеющий 3D контекст
        /// </summary>
        IWoCadView3DParts Wo3DParts { get; }
    }
}
