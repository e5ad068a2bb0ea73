namespace Prisarix.ObjectLib.ESN.Db.PM
{
    /// <summary>
    /// Explicit values from 1; zero is not a member, so an unset value matches none.
    /// </summary>
    public enum LightSourceType
    {
        /// <summary>
        /// Cимметрией относительно вертикальной оси 
        /// </summary>
        PointSourceWithVerticalAxisSymmetry = 1,

        /// <summary>
        /// Линейный светильник
        /// </summary>
        LinearLuminaire = 2,

        /// <summary>
        /// любой симметрией, отличной от симметрии точечного источника света с вертикальной осью
        /// </summary>
        PointSourceWithAnyOtherSymmetry = 3
    }
}
