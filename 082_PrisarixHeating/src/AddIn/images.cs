namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Keys for the add-in's icons.
    /// </summary>
    public enum Images
    {
        Heat,
        HeatPrj,
        Calculator,
        HeatPrj16
    }
}
