namespace Prisarix.ObjectLib.ASU.Db.Marking;

/// <summary>
/// A project row with a designation that may be made by a marking mask: the number given by the mask and the
/// designation it made are stored, so a designation edited by hand afterwards is told apart.
/// </summary>
public interface IMarkedRow
{
    /// <summary>
    /// The row's designation.
    /// </summary>
    string Designation { get; set; }

    /// <summary>
    /// The number the mask gave the row; 0 when the row was not marked by a mask.
    /// </summary>
    int MarkNumber { get; set; }

    /// <summary>
    /// The designation the mask made.
    /// </summary>
    string MarkedAs { get; set; }
}
