namespace Prisarix.SCS
{
    /// <summary>
    /// Member names are lower-case. Renaming one changes the text its ToString() returns.
    /// </summary>
    public enum Images
    {
        scsimportdata,
        scsaddwp,
        scsautotrace,
        scsmarkmng,
        wsprj,
        wsprj16,
        scsdb,
    }
}
