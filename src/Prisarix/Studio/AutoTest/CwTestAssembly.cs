/*
 * A data-free marker applied at most once to an assembly.
 */
using System;

namespace Prisarix.Studio.AutoTest
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class CwTestAssembly : Attribute
    {
    }
}
