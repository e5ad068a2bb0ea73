namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    using Reflection;

    /// <summary>
    ///     Уровень взрывозащиты
    /// </summary>
    [EnumAttribute(EnvExplosionLevelEnum.L2, "2", EnvExplosionLevelEnum.L1, "1", EnvExplosionLevelEnum.L0, "0")]    
    public enum EnvExplosionLevelEnum
    {
        /// <summary>
        ///     "2"
        /// </summary>
        L2,

        /// <summary>
        ///     "1"
        /// </summary>
        L1,

        /// <summary>
        ///     "0"
        /// </summary>
        L0
    }
}
