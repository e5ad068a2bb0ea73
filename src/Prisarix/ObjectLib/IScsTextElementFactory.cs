/*
 * Creates a text element; AddTextElement calls it and ignores the returned element.
 */
using Prisarix.SCS;

namespace Prisarix.ObjectLib;

public interface IScsTextElementFactory
{
    IScsTextElement Create();
}
