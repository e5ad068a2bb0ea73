namespace Prisarix.Electrica
{
    /// <summary>
    /// Members are named as they stand, including the lowercase list.
    /// </summary>
    public enum Images
    {
        RtmCalc,
        Check,
        list
    }
}
