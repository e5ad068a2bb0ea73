namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    /// <summary>
    ///     Признак взрывоопасности
    /// </summary>
    public interface BrineRiaExplosionSafeProvider
    {
        /// <summary>
        ///     Признак со взрывозащитой
        /// </summary>
        EnvExplSafeBoolEnum IsExplosionSafe { get; set; }
    }
}
