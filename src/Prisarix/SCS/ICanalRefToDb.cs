namespace Prisarix.SCS
{
    /// <summary>
    /// A canal row of the specification that refers to a database item: its counted quantity and
    /// the heights of the canal's upper and lower edges.
    /// </summary>
    public interface ICanalRefToDb : Prisarix.CAE.Model.BoM.IDbSpecificationObject
    {
        /// <summary>
        /// The quantity the specification counts for this canal.
        /// </summary>
        double SpecCount { get; }

        /// <summary>
        /// Height of the upper edge of the canal, in millimetres.
        /// </summary>
        double UpHeightInMm { get; set; }

        /// <summary>
        /// Height of the lower edge of the canal, in millimetres.
        /// </summary>
        double DownHeightInMm { get; set; }
    }
}
