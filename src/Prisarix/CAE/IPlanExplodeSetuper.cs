namespace Prisarix.CAE
{
    /// <summary>
    /// Определяет объект для настройки взрыва файла.
    /// </summary>
    public interface IPlanExplodeSetuper
    {
        /// <summary>
        /// Выполняет настройку взрыва файла.
        /// </summary>
        /// <param name="explodeParameters">Параметры взрыва.</param>
        bool SetupExplode(Module.DwgExploder.ExplodeParameters explodeParameters);
    }
}
