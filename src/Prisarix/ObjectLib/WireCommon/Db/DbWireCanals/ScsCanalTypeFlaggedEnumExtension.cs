namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals
{
    /// <summary>
    /// Расширение для ScsCanalTypeFlaggedEnum.
    /// </summary>
    public static class ScsCanalTypeFlaggedEnumExtension
    {
        /// <summary>
        /// Проверяет заданный тип кабельных каналов.
        /// </summary>
        /// <returns>true, если тип ScsCanalTypeEnum содержит тип ScsCanalTypeFlaggedEnum в параметре flaggedEnum.</returns>
        public static bool ContainsCanalType(this ScsCanalTypeFlaggedEnum flaggedEnum, ScsCanalTypeEnum canalType)
        {
            // Each enum is compared against its own member, so flag values never have to match the
            // ScsCanalTypeEnum numbers.
            if (flaggedEnum.HasFlag(ScsCanalTypeFlaggedEnum.TUBE) && canalType == ScsCanalTypeEnum.TUBE)
                return true;
            if (flaggedEnum.HasFlag(ScsCanalTypeFlaggedEnum.GUTTER) && canalType == ScsCanalTypeEnum.GUTTER)
                return true;
            if (flaggedEnum.HasFlag(ScsCanalTypeFlaggedEnum.CABLE) && canalType == ScsCanalTypeEnum.CABLE)
                return true;
            // HasFlag(NONE) is only meaningful if NONE is a nonzero bit; a zero flag would make
            // every set match NONE.
            if (flaggedEnum.HasFlag(ScsCanalTypeFlaggedEnum.NONE) && canalType == ScsCanalTypeEnum.NONE)
                return true;
            return false;
        }

        /// <summary>
        /// Возвращает значения кабельных каналов.
        /// </summary>
        public static ScsCanalTypeFlaggedEnum All()
        {
            // Includes NONE, so the result also accepts canals of type NONE.
            return ScsCanalTypeFlaggedEnum.GUTTER | ScsCanalTypeFlaggedEnum.CABLE | ScsCanalTypeFlaggedEnum.TUBE | ScsCanalTypeFlaggedEnum.NONE;
        }
    }
}
