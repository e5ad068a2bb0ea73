namespace Prisarix.CAE.Db.DbDevice.Opening;

/// <summary>
/// A database object that can be an element of an opening kit (an opening, an opening element, a
/// material set of an opening).
/// </summary>
public interface IDbOpeningElement
{
}
