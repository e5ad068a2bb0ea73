/*
 * Extends ISocleProvider with the lamp type, held as free text.
 */
namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IElLamp : ISocleProvider
    {
        string LampsType { get; }
    }
}
