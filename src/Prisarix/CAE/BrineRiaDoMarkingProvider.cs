/*
 * Gives implementers one flag, IsDoMarking, that can be both read and written.
 */
namespace Prisarix.CAE;

public interface BrineRiaDoMarkingProvider
{
    bool IsDoMarking
    {
        get;
        set;
    }
}
