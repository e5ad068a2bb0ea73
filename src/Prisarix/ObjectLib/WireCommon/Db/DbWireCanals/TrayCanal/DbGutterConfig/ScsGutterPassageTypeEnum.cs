namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Values of <see cref="DbGcMsPassage.PassageType"/> (stored as an int): 0 is the horizontal
    /// passage section; any other value counts as the vertical one.
    /// </summary>
    public static class ScsGutterPassageTypeEnum
    {
        public const int HORIZONTAL = 0;
        public const int VERTICAL = 1;
    }

    /// <summary>
    /// The same passage values as the old-configuration converter names them: the model body
    /// passage is the horizontal one and the fitting body passage the vertical one.
    /// </summary>
    public static class GutterPassageType
    {
        public const int MODEL_BODY_PASSAGE = ScsGutterPassageTypeEnum.HORIZONTAL;
        public const int FITTING_BODY_PASSAGE = ScsGutterPassageTypeEnum.VERTICAL;
    }
}
