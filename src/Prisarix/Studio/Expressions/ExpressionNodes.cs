using System;
using System.Globalization;

namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Узлы дерева выражения, которое строит <see cref="Parser"/>. Арифметика идет в int, пока
    /// оба операнда int, иначе в double; деление int на int – целочисленное.
    /// </summary>
    static class ExpressionNodes
    {
        public static bool IsNumber(ExpressionReturnValueType type)
        {
            return type == ExpressionReturnValueType.@int || type == ExpressionReturnValueType.@double;
        }

        /// <summary>
        /// Общий тип двух операндов: одинаковые типы, или double для int и double; иначе undef.
        /// </summary>
        public static ExpressionReturnValueType CommonType(ExpressionReturnValueType left, ExpressionReturnValueType right)
        {
            if (left == right)
            {
                return left;
            }

            if (IsNumber(left) && IsNumber(right))
            {
                return ExpressionReturnValueType.@double;
            }

            return ExpressionReturnValueType.undef;
        }

        /// <summary>
        /// Тип значения переменной; @void обозначает строковую переменную.
        /// </summary>
        public static ExpressionReturnValueType ToReturnType(SymbolTableObjectsType type)
        {
            switch (type)
            {
                case SymbolTableObjectsType.@int:
                    return ExpressionReturnValueType.@int;
                case SymbolTableObjectsType.@double:
                    return ExpressionReturnValueType.@double;
                case SymbolTableObjectsType.@bool:
                    return ExpressionReturnValueType.@bool;
                case SymbolTableObjectsType.@void:
                    return ExpressionReturnValueType.@string;
                default:
                    return ExpressionReturnValueType.undef;
            }
        }

        /// <summary>
        /// Значение, приведенное к типу выражения.
        /// </summary>
        public static object Coerce(object value, ExpressionReturnValueType type)
        {
            switch (type)
            {
                case ExpressionReturnValueType.@int:
                    return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case ExpressionReturnValueType.@double:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case ExpressionReturnValueType.@bool:
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                case ExpressionReturnValueType.@string:
                    return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }

        public sealed class Constant : Expression
        {
            private readonly object _value;

            public Constant(object value, ExpressionReturnValueType type)
            {
                _value = value;
                ReturnValueType = type;
            }

            public override object Execute() => _value;
        }

        public sealed class Variable : Expression
        {
            private readonly SymbolTableObject _symbol;

            public Variable(SymbolTableObject symbol, ExpressionReturnValueType type)
            {
                _symbol = symbol;
                ReturnValueType = type;
            }

            public override object Execute() => Coerce(_symbol.GetValue(), ReturnValueType);
        }

        public sealed class Unary : Expression
        {
            private readonly TokenKind _operation;
            private readonly Expression _operand;

            public Unary(TokenKind operation, Expression operand, ExpressionReturnValueType type)
            {
                _operation = operation;
                _operand = operand;
                ReturnValueType = type;
            }

            public override object Execute()
            {
                var value = _operand.Execute();
                if (_operation == TokenKind.NOT)
                {
                    return !(bool)Coerce(value, ExpressionReturnValueType.@bool);
                }

                if (ReturnValueType == ExpressionReturnValueType.@int)
                {
                    var number = (int)Coerce(value, ExpressionReturnValueType.@int);
                    switch (_operation)
                    {
                        case TokenKind.MINUS: return -number;
                        case TokenKind.INC: return number + 1;
                        case TokenKind.DEC: return number - 1;
                        default: return number;
                    }
                }

                var real = (double)Coerce(value, ExpressionReturnValueType.@double);
                switch (_operation)
                {
                    case TokenKind.MINUS: return -real;
                    case TokenKind.INC: return real + 1;
                    case TokenKind.DEC: return real - 1;
                    default: return real;
                }
            }
        }

        public sealed class Binary : Expression
        {
            private readonly TokenKind _operation;
            private readonly Expression _left;
            private readonly Expression _right;

            public Binary(TokenKind operation, Expression left, Expression right, ExpressionReturnValueType type)
            {
                _operation = operation;
                _left = left;
                _right = right;
                ReturnValueType = type;
            }

            public override object Execute()
            {
                switch (_operation)
                {
                    case TokenKind.OR:
                        return (bool)Coerce(_left.Execute(), ExpressionReturnValueType.@bool) ||
                               (bool)Coerce(_right.Execute(), ExpressionReturnValueType.@bool);
                    case TokenKind.B_AND:
                        return (bool)Coerce(_left.Execute(), ExpressionReturnValueType.@bool) &&
                               (bool)Coerce(_right.Execute(), ExpressionReturnValueType.@bool);
                }

                var left = _left.Execute();
                var right = _right.Execute();
                switch (_operation)
                {
                    case TokenKind.AND:
                        return ReturnValueType == ExpressionReturnValueType.@bool
                            ? (object)((bool)Coerce(left, ExpressionReturnValueType.@bool) & (bool)Coerce(right, ExpressionReturnValueType.@bool))
                            : (int)Coerce(left, ExpressionReturnValueType.@int) & (int)Coerce(right, ExpressionReturnValueType.@int);
                    case TokenKind.EQ:
                        return Compare(left, right) == 0;
                    case TokenKind.NEQ:
                        return Compare(left, right) != 0;
                    case TokenKind.LT:
                        return Compare(left, right) < 0;
                    case TokenKind.GT:
                        return Compare(left, right) > 0;
                    case TokenKind.LTE:
                        return Compare(left, right) <= 0;
                    case TokenKind.GTE:
                        return Compare(left, right) >= 0;
                }

                if (ReturnValueType == ExpressionReturnValueType.@string)
                {
                    return (string)Coerce(left, ExpressionReturnValueType.@string) + (string)Coerce(right, ExpressionReturnValueType.@string);
                }

                if (ReturnValueType == ExpressionReturnValueType.@int)
                {
                    var a = (int)Coerce(left, ExpressionReturnValueType.@int);
                    var b = (int)Coerce(right, ExpressionReturnValueType.@int);
                    switch (_operation)
                    {
                        case TokenKind.PLUS: return a + b;
                        case TokenKind.MINUS: return a - b;
                        case TokenKind.TIMES: return a * b;
                        case TokenKind.DIV: return a / b;
                        case TokenKind.MOD: return a % b;
                    }
                }

                var x = (double)Coerce(left, ExpressionReturnValueType.@double);
                var y = (double)Coerce(right, ExpressionReturnValueType.@double);
                switch (_operation)
                {
                    case TokenKind.PLUS: return x + y;
                    case TokenKind.MINUS: return x - y;
                    case TokenKind.TIMES: return x * y;
                    case TokenKind.DIV: return x / y;
                    case TokenKind.MOD: return x % y;
                    default: throw new InvalidOperationException("Unknown operation " + _operation);
                }
            }

            /// <summary>
            /// Сравнение операндов по их общему типу: числа как double, строки порядково.
            /// </summary>
            private int Compare(object left, object right)
            {
                var type = CommonType(_left.ReturnValueType, _right.ReturnValueType);
                switch (type)
                {
                    case ExpressionReturnValueType.@int:
                    case ExpressionReturnValueType.@double:
                        return ((double)Coerce(left, ExpressionReturnValueType.@double)).CompareTo((double)Coerce(right, ExpressionReturnValueType.@double));
                    case ExpressionReturnValueType.@bool:
                        return ((bool)Coerce(left, ExpressionReturnValueType.@bool)).CompareTo((bool)Coerce(right, ExpressionReturnValueType.@bool));
                    default:
                        return string.CompareOrdinal((string)Coerce(left, ExpressionReturnValueType.@string), (string)Coerce(right, ExpressionReturnValueType.@string));
                }
            }
        }

        public sealed class Conditional : Expression
        {
            private readonly Expression _condition;
            private readonly Expression _whenTrue;
            private readonly Expression _whenFalse;

            public Conditional(Expression condition, Expression whenTrue, Expression whenFalse, ExpressionReturnValueType type)
            {
                _condition = condition;
                _whenTrue = whenTrue;
                _whenFalse = whenFalse;
                ReturnValueType = type;
            }

            public override object Execute()
            {
                var branch = (bool)Coerce(_condition.Execute(), ExpressionReturnValueType.@bool) ? _whenTrue : _whenFalse;
                return Coerce(branch.Execute(), ReturnValueType);
            }
        }
    }
}
