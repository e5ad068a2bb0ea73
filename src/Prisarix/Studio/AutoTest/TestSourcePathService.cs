/*
 * Resolves placeholder text to parsers. On first use, it reads every public constant of
 * TestSourcePathConstants, creates the parser named by the ParserAttribute on each, and caches the
 * parsers in a dictionary keyed by the constant's value. GetParser returns null for text with no
 * matching constant, and TestSourcePathFormater turns that null into an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Studio.AutoTest
{
    [Component]
    internal sealed class TestSourcePathService : ITestSourcePathService
    {
        private readonly IContainer _container;

        private Dictionary<string, IParser> _parsers;

        public TestSourcePathService(IContainer container)
        {
            _container = container;
        }

        public IParser GetParser(string val)
        {
            Parsers.TryGetValue(val, out IParser parser);
            return parser;
        }

        private Dictionary<string, IParser> GetParsers()
        {
            // IsLiteral keeps only const fields, so static readonly fields are not used.
            IEnumerable<FieldInfo> fi = typeof(TestSourcePathConstants).GetFields(BindingFlags.Static | BindingFlags.Public).Where(f => f.IsLiteral);
            var dic = new Dictionary<string, IParser>();
            foreach (FieldInfo fieldInfo in fi)
            {
                object val = fieldInfo.GetRawConstantValue();
                var attr = Attribute.GetCustomAttribute(fieldInfo, typeof(ParserAttribute)) as ParserAttribute;
                // Each constant must be a string and carry a ParserAttribute, and no two constants
                // may share a value; otherwise building throws. In that case _parsers stays null,
                // so the next lookup tries to build the dictionary again.
                dic.Add((string)val, CreateParser(attr.ParserType));
            }

            return dic;
        }

        /// <summary>
        /// Uses the first public constructor and resolves each of its parameters from the container
        /// by type. For example, LogDirParser receives the container's IAutoTestPathService. A
        /// parser type with no public constructor throws ArgumentNullException.
        /// </summary>
        private IParser CreateParser(Type parserType)
        {
            ConstructorInfo constructor = parserType.GetConstructors().FirstOrDefault();
            if (constructor == null)
            {
                throw new ArgumentNullException(nameof(constructor));
            }

            var args = new List<object>();
            foreach (ParameterInfo info in constructor.GetParameters())
            {
                Type t = info.ParameterType;
                object parser = _container.Resolve(t);
                args.Add(parser);
            }

            // If the created type does not implement IParser, null is stored, and GetParser then
            // returns null for that constant.
            return constructor.Invoke(args.ToArray()) as IParser;
        }

        /// <summary>
        /// The dictionary is built on the first lookup and reused after that.
        /// </summary>
        private Dictionary<string, IParser> Parsers => _parsers ?? (_parsers = GetParsers());
    }
}
