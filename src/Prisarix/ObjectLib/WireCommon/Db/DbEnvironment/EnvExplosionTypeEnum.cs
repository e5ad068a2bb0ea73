namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    /// <summary>
    /// Type of explosion protection of the equipment in an environment; EXPL_D is the flameproof
    /// enclosure (protection type "d").
    /// </summary>
    public enum EnvExplosionTypeEnum
    {
        EXPL_D
    }
}
