/*
 * Exposes a settable safety coefficient Ksafe that visibility filters compare with 1.
 */
namespace Prisarix.Electrica
{
    public interface IElWireIlongCheck
    {
        double Ksafe { get; set; }
    }
}
