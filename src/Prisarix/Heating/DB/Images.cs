namespace Prisarix.Heating.DB
{
    /// <summary>
    /// Icon keys of the heating catalogue; the names are the image names, so they are kept as the
    /// callers spell them.
    /// </summary>
    public enum Images
    {
        Heating_device,
        _04
    }
}
