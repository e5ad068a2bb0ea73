/*
 * A field attribute that names the parser type TestSourcePathService creates for the marked
 * constant field.
 */
using System;

namespace Prisarix.Studio.AutoTest
{
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class ParserAttribute : Attribute
    {
        public Type ParserType { get; private set; }

        public ParserAttribute(Type parserType)
        {
            ParserType = parserType;
        }
    }
}
