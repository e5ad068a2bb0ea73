namespace Prisarix.Acad.Ifaces
{
    /// <summary>Высота монтажа</summary>
    public interface IMountingHeightProvider
    {
        /// <summary>Высота монтажа в милиметрах. Высота от пола до точки привязки объекта</summary>
        double MountingHeightMm { get; set; }
    }
}
