namespace Prisarix.Piping.Common.Fitting
{
    /// <summary>
    /// Тип элемента фитинга
    /// </summary>
    public enum TbFittingElementType
    {
        /// <summary>
        /// None is 0 and is the default value. Unlike TbFittingType, this list also has Gag and
        /// Reducer.
        /// </summary>
        None,
        Elbow,
        Tee,
        Cross,
        CrossBiplanar,
        Gag,
        Reducer
    }
}
