namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    using Reflection;

    /// <summary>
    ///     Категории и группы взрывоопасных смесей
    /// </summary>
    [EnumAttribute(EnvExplosionMixtureCategoryEnum.I, "I", EnvExplosionMixtureCategoryEnum.II, "II", EnvExplosionMixtureCategoryEnum.IIA, "IIA", EnvExplosionMixtureCategoryEnum.IIB, "IIB", EnvExplosionMixtureCategoryEnum.IIC, "IIC")]    
    public enum EnvExplosionMixtureCategoryEnum
    {
        /// <summary>
        ///     "I"
        /// </summary>
        I,

        /// <summary>
        ///     "II"
        /// </summary>
        II,

        /// <summary>
        ///     "IIA"
        /// </summary>
        IIA,

        /// <summary>
        ///     "IIB"
        /// </summary>
        IIB,

        /// <summary>
        ///     "IIC"
        /// </summary>
        IIC
    }
}
