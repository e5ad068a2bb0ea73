/*
 * A page is a block that knows its document and its page number.
 */
namespace Prisarix.Acad;

public interface IRpPage: IRpBlock
{
    IRpDocument Document { get; set; }
    int Number { get; set; }
}
