using System;
using System.Globalization;
using System.Text;

namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Разбор выражения в дерево (рекурсивный спуск, приоритеты как в C):
    /// <code>
    /// Expr     = Or [ "?" Expr ":" Expr ] .
    /// Or       = And { "||" And } .
    /// And      = BitAnd { "&amp;&amp;" BitAnd } .
    /// BitAnd   = Equality { "&amp;" Equality } .
    /// Equality = Relation { ("==" | "!=") Relation } .
    /// Relation = Sum { ("&lt;" | "&gt;" | "&lt;=" | "&gt;=") Sum } .
    /// Sum      = Product { ("+" | "-") Product } .
    /// Product  = Unary { ("*" | "/" | "%") Unary } .
    /// Unary    = ("-" | "+" | "!" | "++" | "--") Unary | Primary .
    /// Primary  = int | real | string | &lt;Name&gt; | "(" Expr ")" .
    /// </code>
    /// Имя переменной ищется в таблице символов; неизвестное имя, несовместимые типы и лишний
    /// текст после выражения – ошибки (<see cref="Errors"/>), и тогда выражение не определено.
    /// </summary>
    class Parser
    {
        private readonly Scanner _scanner;
        private Token _token;     // последняя принятая лексема
        private Token _lookahead; // следующая лексема

        public Parser(Scanner scanner)
        {
            _scanner = scanner;
            Errors = new Errors();
            Table = new SymbolTable(this);
        }

        /// <summary>
        /// Ошибки разбора
        /// </summary>
        public Errors Errors { get; }

        /// <summary>
        /// Переменные, которые может использовать выражение
        /// </summary>
        public SymbolTable Table { get; }

        /// <summary>
        /// Разбирает весь текст. При ошибках возвращается неопределенное выражение.
        /// </summary>
        public Expression Parse()
        {
            _lookahead = new Token();
            _lookahead.val = string.Empty;
            Get();

            Expression result;
            try
            {
                result = ParseExpression();
                if (_lookahead.kind != TokenKind.EOF_SYM)
                {
                    SynErr("end of expression expected");
                }
            }
            catch (FatalErrorException ex)
            {
                SynErr(ex.Message);
                result = null;
            }

            return Errors.Count == 0 && result != null ? result : Expression.UndefExpression;
        }

        private void Get()
        {
            _token = _lookahead;
            _lookahead = _scanner.Scan();
            while (_lookahead.kind == TokenKind.NOSYM)
            {
                SynErr("invalid symbol \"" + _lookahead.val + "\"");
                _lookahead = _scanner.Scan();
            }
        }

        private bool Accept(TokenKind kind)
        {
            if (_lookahead.kind != kind)
            {
                return false;
            }

            Get();
            return true;
        }

        private void Expect(TokenKind kind, string text)
        {
            if (!Accept(kind))
            {
                SynErr("\"" + text + "\" expected");
            }
        }

        private void SynErr(string message)
        {
            Errors.SynErr(_lookahead?.line ?? 0, _lookahead?.col ?? 0, message);
        }

        private void SemErr(string message)
        {
            Errors.SemErr(_token?.line ?? 0, _token?.col ?? 0, message);
        }

        private Expression ParseExpression()
        {
            var condition = ParseOr();
            if (!Accept(TokenKind.QUESTION_MARK))
            {
                return condition;
            }

            var whenTrue = ParseExpression();
            Expect(TokenKind.COLON, ":");
            var whenFalse = ParseExpression();
            if (condition.ReturnValueType != ExpressionReturnValueType.@bool)
            {
                SemErr("condition must be of type bool");
            }

            var type = ExpressionNodes.CommonType(whenTrue.ReturnValueType, whenFalse.ReturnValueType);
            if (type == ExpressionReturnValueType.undef)
            {
                SemErr("incompatible types in conditional expression");
            }

            return new ExpressionNodes.Conditional(condition, whenTrue, whenFalse, type);
        }

        private Expression ParseOr()
        {
            var left = ParseAnd();
            while (_lookahead.kind == TokenKind.OR)
            {
                Get();
                left = Logical(TokenKind.OR, left, ParseAnd());
            }

            return left;
        }

        private Expression ParseAnd()
        {
            var left = ParseBitAnd();
            while (_lookahead.kind == TokenKind.B_AND)
            {
                Get();
                left = Logical(TokenKind.B_AND, left, ParseBitAnd());
            }

            return left;
        }

        private Expression ParseBitAnd()
        {
            var left = ParseEquality();
            while (_lookahead.kind == TokenKind.AND)
            {
                Get();
                var right = ParseEquality();
                if (left.ReturnValueType == ExpressionReturnValueType.@bool && right.ReturnValueType == ExpressionReturnValueType.@bool)
                {
                    left = new ExpressionNodes.Binary(TokenKind.AND, left, right, ExpressionReturnValueType.@bool);
                }
                else if (left.ReturnValueType == ExpressionReturnValueType.@int && right.ReturnValueType == ExpressionReturnValueType.@int)
                {
                    left = new ExpressionNodes.Binary(TokenKind.AND, left, right, ExpressionReturnValueType.@int);
                }
                else
                {
                    SemErr("operator & needs two int or two bool operands");
                }
            }

            return left;
        }

        private Expression Logical(TokenKind kind, Expression left, Expression right)
        {
            if (left.ReturnValueType != ExpressionReturnValueType.@bool || right.ReturnValueType != ExpressionReturnValueType.@bool)
            {
                SemErr("logical operator needs bool operands");
            }

            return new ExpressionNodes.Binary(kind, left, right, ExpressionReturnValueType.@bool);
        }

        private Expression ParseEquality()
        {
            var left = ParseRelation();
            while (_lookahead.kind == TokenKind.EQ || _lookahead.kind == TokenKind.NEQ)
            {
                var kind = _lookahead.kind;
                Get();
                var right = ParseRelation();
                if (ExpressionNodes.CommonType(left.ReturnValueType, right.ReturnValueType) == ExpressionReturnValueType.undef)
                {
                    SemErr("incompatible types in comparison");
                }

                left = new ExpressionNodes.Binary(kind, left, right, ExpressionReturnValueType.@bool);
            }

            return left;
        }

        private Expression ParseRelation()
        {
            var left = ParseSum();
            while (_lookahead.kind == TokenKind.LT || _lookahead.kind == TokenKind.GT ||
                   _lookahead.kind == TokenKind.LTE || _lookahead.kind == TokenKind.GTE)
            {
                var kind = _lookahead.kind;
                Get();
                var right = ParseSum();
                var common = ExpressionNodes.CommonType(left.ReturnValueType, right.ReturnValueType);
                if (common != ExpressionReturnValueType.@int && common != ExpressionReturnValueType.@double && common != ExpressionReturnValueType.@string)
                {
                    SemErr("operands cannot be ordered");
                }

                left = new ExpressionNodes.Binary(kind, left, right, ExpressionReturnValueType.@bool);
            }

            return left;
        }

        private Expression ParseSum()
        {
            var left = ParseProduct();
            while (_lookahead.kind == TokenKind.PLUS || _lookahead.kind == TokenKind.MINUS)
            {
                var kind = _lookahead.kind;
                Get();
                var right = ParseProduct();
                var common = ExpressionNodes.CommonType(left.ReturnValueType, right.ReturnValueType);
                var isText = kind == TokenKind.PLUS &&
                             (left.ReturnValueType == ExpressionReturnValueType.@string || right.ReturnValueType == ExpressionReturnValueType.@string);
                if (isText)
                {
                    left = new ExpressionNodes.Binary(kind, left, right, ExpressionReturnValueType.@string);
                    continue;
                }

                if (!ExpressionNodes.IsNumber(common))
                {
                    SemErr("arithmetic needs number operands");
                }

                left = new ExpressionNodes.Binary(kind, left, right, common);
            }

            return left;
        }

        private Expression ParseProduct()
        {
            var left = ParseUnary();
            while (_lookahead.kind == TokenKind.TIMES || _lookahead.kind == TokenKind.DIV || _lookahead.kind == TokenKind.MOD)
            {
                var kind = _lookahead.kind;
                Get();
                var right = ParseUnary();
                var common = ExpressionNodes.CommonType(left.ReturnValueType, right.ReturnValueType);
                if (!ExpressionNodes.IsNumber(common))
                {
                    SemErr("arithmetic needs number operands");
                }

                left = new ExpressionNodes.Binary(kind, left, right, common);
            }

            return left;
        }

        private Expression ParseUnary()
        {
            switch (_lookahead.kind)
            {
                case TokenKind.MINUS:
                case TokenKind.PLUS:
                case TokenKind.INC:
                case TokenKind.DEC:
                {
                    var kind = _lookahead.kind;
                    Get();
                    var operand = ParseUnary();
                    if (!ExpressionNodes.IsNumber(operand.ReturnValueType))
                    {
                        SemErr("arithmetic needs a number operand");
                    }

                    return new ExpressionNodes.Unary(kind, operand, operand.ReturnValueType);
                }
                case TokenKind.NOT:
                {
                    Get();
                    var operand = ParseUnary();
                    if (operand.ReturnValueType != ExpressionReturnValueType.@bool)
                    {
                        SemErr("operator ! needs a bool operand");
                    }

                    return new ExpressionNodes.Unary(TokenKind.NOT, operand, ExpressionReturnValueType.@bool);
                }
                default:
                    return ParsePrimary();
            }
        }

        private Expression ParsePrimary()
        {
            switch (_lookahead.kind)
            {
                case TokenKind.INT_CON:
                    Get();
                    if (!int.TryParse(_token.val, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intValue))
                    {
                        SemErr("integer constant too large");
                    }

                    return new ExpressionNodes.Constant(intValue, ExpressionReturnValueType.@int);
                case TokenKind.REAL_CON:
                    Get();
                    return new ExpressionNodes.Constant(double.Parse(_token.val, NumberStyles.Float, CultureInfo.InvariantCulture), ExpressionReturnValueType.@double);
                case TokenKind.STRING_CON:
                    Get();
                    return new ExpressionNodes.Constant(Unquote(_token.val), ExpressionReturnValueType.@string);
                case TokenKind.IDENT:
                {
                    Get();
                    var name = _token.val.Length >= 2 ? _token.val.Substring(1, _token.val.Length - 2) : _token.val;
                    var symbol = Table.Find(name);
                    var type = ExpressionNodes.ToReturnType(symbol.Type);
                    if (ReferenceEquals(symbol, Table.undefObj) || type == ExpressionReturnValueType.undef)
                    {
                        SemErr("unknown variable <" + name + ">");
                    }

                    return new ExpressionNodes.Variable(symbol, type);
                }
                case TokenKind.LPAR:
                {
                    Get();
                    var inner = ParseExpression();
                    Expect(TokenKind.RPAR, ")");
                    return inner;
                }
                default:
                    SynErr("operand expected");
                    if (_lookahead.kind != TokenKind.EOF_SYM)
                    {
                        Get();
                    }

                    return new ExpressionNodes.Constant(null, ExpressionReturnValueType.undef);
            }
        }

        /// <summary>
        /// Текст строковой константы: "…" с экранированием \ или @"…" с удвоенными кавычками.
        /// </summary>
        private static string Unquote(string literal)
        {
            if (literal.StartsWith("@"))
            {
                return literal.Substring(2, literal.Length - 3).Replace("\"\"", "\"");
            }

            var body = literal.Substring(1, literal.Length - 2);
            var result = new StringBuilder(body.Length);
            for (var i = 0; i < body.Length; i++)
            {
                var c = body[i];
                if (c != '\\' || i + 1 >= body.Length)
                {
                    result.Append(c);
                    continue;
                }

                c = body[++i];
                switch (c)
                {
                    case 'n': result.Append('\n'); break;
                    case 'r': result.Append('\r'); break;
                    case 't': result.Append('\t'); break;
                    case 'v': result.Append('\v'); break;
                    case 'f': result.Append('\f'); break;
                    case 'a': result.Append('\a'); break;
                    case 'b': result.Append('\b'); break;
                    case '0': result.Append('\0'); break;
                    default: result.Append(c); break;
                }
            }

            return result.ToString();
        }
    }
}
