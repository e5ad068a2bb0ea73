namespace Prisarix.CAE
{
   /// <summary>
    /// Interface for cad drving options.
    /// </summary>
    public interface ICadDwgPattern
    {
        /// <summary>
        ///  Gets or sets value which indicates the cad block name for first drawing page.
        /// </summary>
        string CadDocFirstPage { get; set; }

        /// <summary>
        ///  Gets or sets value which indicates the cad block name for not-first  drawing  pages. 
        /// </summary>
        string CadDocSecondPage { get; set; }

        /// <summary>
        /// Gets or sets value which indicates page format.
        /// </summary>
        string PageFormat { get; set; }

        /// <summary>
        /// Gets or sets value which indicates folder with page templates.
        /// </summary>
        string CadDocBlocks { get; set; }

        /// <summary>
        /// Gets or sets value which indicates the number  of first  page.
        /// </summary>
        int PerStartPage { get; set; }
        
        /// <summary>
        /// Gets or sets value which indicates the step of a next page.
        /// </summary>
        int PerNextPage { get; set; }
    }
}
