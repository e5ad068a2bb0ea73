/*
 * A contract for an object that produces one string on demand through Parse, without taking any
 * input.
 */
using Prisarix.Utils;

namespace Prisarix.Studio.AutoTest
{
    internal interface IParser
    {
        string Parse();
    }
}
