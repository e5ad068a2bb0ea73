namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Вид изделия в расстановке.</summary>
    public enum PartLook
    {
        /// <summary>Устройство.</summary>
        Device,

        /// <summary>Рейка.</summary>
        Rail,

        /// <summary>Короб.</summary>
        Duct,
    }
}
