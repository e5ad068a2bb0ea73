namespace Prisarix.CAE.AttacherComponent;

/// <summary>
/// Marks a port that the attach (connection) view leaves out of the port tree together with its
/// sub-ports.
/// </summary>
public interface IAttacherViewDisableObj
{
}
