/*
 * Base for parsed expressions. Create turns source text into an Expression through the Scanner and
 * Parser, seeds the parser's symbol table with caller symbols, and attaches the parser's errors
 * and table to the result. Execute evaluates the expression, and ResultType maps the declared
 * ReturnValueType to a CLR type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Prisarix.Studio.Expressions
{
    public abstract class Expression
    {
        /// <summary>
        /// Shared placeholder whose Execute returns null.
        /// </summary>
        public static Expression UndefExpression { get; } = new UndefinedExpression();

        public abstract object Execute();

        public ExpressionReturnValueType ReturnValueType { get; protected set; }

        public Type ResultType
        {
            get
            {
                Type type = null;

                switch (ReturnValueType)
                {
                    case ExpressionReturnValueType.@int:
                        type = typeof(int);
                        break;
                    case ExpressionReturnValueType.@bool:
                        type = typeof(bool);
                        break;
                    case ExpressionReturnValueType.@string:
                        type = typeof(string);
                        break;
                    case ExpressionReturnValueType.@double:
                        type = typeof(double);
                        break;
                    case ExpressionReturnValueType.undef:
                        // undef has no CLR type, so null is returned; a value outside the enum
                        // throws.
                        return null;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return type;
            }
        }

        public static Expression Create(string str, List<SymbolTableObject> symbols, TextWriter errorStream)
        {
            var memoryStream = new MemoryStream();
            // The writer emits UTF-8 with a byte order mark, so the scanner reads the text as UTF-8.
            var writer = new StreamWriter(memoryStream, new UTF8Encoding(true));
            writer.Write(str);
            // Flush pushes the buffered text into the stream and Seek rewinds it; without them the
            // scanner would read nothing.
            writer.Flush();
            memoryStream.Seek(0, SeekOrigin.Begin);
            var scanner = new Scanner(memoryStream);
            var parser = new Parser(scanner) { Errors = { ErrorStream = errorStream } };

            // Caller symbols are added before Parse, so they are already in the table while the
            // text is parsed.
            if (symbols != null)
                parser.Table.AddRange(symbols);

            Expression expr = parser.Parse();
            expr.Errors = parser.Errors;
            expr.SymbolTable = parser.Table.SymbolTableObjects;

            return expr;
        }

        public List<SymbolTableObject> SymbolTable { get; private set; }

        public Errors Errors { get; private set; }

        private class UndefinedExpression : Expression
        {
            public override object Execute()
            {
                return null;
            }
        }
    }
}
