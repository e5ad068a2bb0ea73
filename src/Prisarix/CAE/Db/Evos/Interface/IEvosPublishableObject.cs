namespace Prisarix.CAE.Db.Evos.Interface;

/// <summary>
/// The properties object of a building model object that is published to Evos under its own type,
/// not under the type of the CAD object that carries it.
/// </summary>
public interface IEvosPublishableObject
{
}
