namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    using Reflection;

    /// <summary>
    ///     Категории и группы взрывоопасных смесей
    /// </summary>
    [EnumAttribute(EnvExplosionMixtureGroupEnum.T1, "T1", EnvExplosionMixtureGroupEnum.T2, "T2", EnvExplosionMixtureGroupEnum.T3, "T3", EnvExplosionMixtureGroupEnum.T4, "T4", EnvExplosionMixtureGroupEnum.T5, "T5", EnvExplosionMixtureGroupEnum.T6, "T6")]
    public enum EnvExplosionMixtureGroupEnum
    {
        /// <summary>
        ///     "T1"
        /// </summary>
        T1,

        /// <summary>
        ///     "T2"
        /// </summary>
        T2,

        /// <summary>
        ///     "T3"
        /// </summary>
        T3,

        /// <summary>
        ///     "T4"
        /// </summary>
        T4,

        /// <summary>
        ///     "T5"
        /// </summary>
        T5,

        /// <summary>
        ///     "T6"
        /// </summary>
        T6
    }
}
