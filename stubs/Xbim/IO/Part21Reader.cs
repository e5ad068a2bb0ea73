// Stand-in for Xbim, written from the callers: reads the DATA section of IFC STEP text into a model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Xbim.Common;
using Xbim.Ifc;

namespace Xbim.IO
{
    /// <summary>
    /// Makes an entity for every instance line whose type the model knows, then sets its attributes
    /// by position. Unknown types, complex instances and references to either are skipped.
    /// </summary>
    internal static class Part21Reader
    {
        private static Dictionary<string, Type> _definedTypes;

        public static void Read(IfcStore store, string text)
        {
            var scanner = new Scanner(text);
            var lines = new List<KeyValuePair<PersistEntity, List<object>>>();
            var byLabel = new Dictionary<int, PersistEntity>();
            var collection = (EntityCollection)store.Instances;

            // Only the DATA section is read here. Read never fills store.Header, unlike Xbim,
            // which reads FILE_DESCRIPTION, FILE_NAME and FILE_SCHEMA from the file into the
            // model's header.
            if (!scanner.SkipTo("DATA;"))
                return;
            while (true)
            {
                scanner.SkipSpace();
                if (scanner.AtEnd || scanner.Peek() != '#')
                    break;
                scanner.Next();
                var label = (int)scanner.ReadInteger();
                scanner.Expect('=');
                scanner.SkipSpace();
                if (scanner.Peek() == '(')
                {
                    // A complex instance (several types at once) is read and dropped.
                    scanner.ReadValue();
                    scanner.Expect(';');
                    continue;
                }
                var name = scanner.ReadKeyword();
                var arguments = (List<object>)scanner.ReadValue();
                scanner.Expect(';');
                // ByStepName looks names up only among IFC4 classes, so every instance becomes an
                // IFC4 entity whatever FILE_SCHEMA says. Xbim instead opens an IFC2X3 file into
                // its Ifc2x3 classes.
                var type = EntityLayout.ByStepName(name);
                if (type == null)
                    continue;
                var entity = (PersistEntity)Activator.CreateInstance(type);
                collection.AddRead(entity, label);
                byLabel[label] = entity;
                lines.Add(new KeyValuePair<PersistEntity, List<object>>(entity, arguments));
            }

            foreach (var line in lines)
            {
                var layout = EntityLayout.Of(line.Key.GetType());
                var count = Math.Min(layout.Attributes.Length, line.Value.Count);
                for (var i = 0; i < count; i++)
                {
                    var attribute = layout.Attributes[i];
                    if (attribute.Property == null)
                        continue;
                    var target = attribute.Property.PropertyType;
                    var raw = line.Value[i];
                    if (target.IsGenericType && target.GetGenericTypeDefinition() == typeof(IItemSet<>))
                    {
                        var list = (IRawList)attribute.Property.GetValue(line.Key);
                        if (raw is List<object> items)
                        {
                            foreach (var item in items)
                            {
                                var converted = Convert(item, list.ItemType, byLabel);
                                if (converted != null)
                                    list.AddRaw(converted);
                            }
                        }
                        continue;
                    }
                    line.Key.SetValueRaw(attribute.Name, Convert(raw, target, byLabel));
                }
            }
        }

        private static object Convert(object raw, Type target, Dictionary<int, PersistEntity> byLabel)
        {
            if (raw == null)
                return null;
            var underlying = Nullable.GetUnderlyingType(target) ?? target;
            switch (raw)
            {
                case Reference reference:
                    return byLabel.TryGetValue(reference.Label, out var entity) && underlying.IsInstanceOfType(entity) ? entity : null;
                case Typed typed:
                    if (underlying.IsInterface)
                    {
                        var definedType = DefinedType(typed.Name);
                        var value = definedType == null ? null : Convert(typed.Value, definedType, byLabel);
                        return value != null && underlying.IsInstanceOfType(value) ? value : null;
                    }
                    return Convert(typed.Value, underlying, byLabel);
                case EnumToken token:
                    if (underlying.IsEnum && Enum.GetNames(underlying).Contains(token.Name, StringComparer.OrdinalIgnoreCase))
                        return Enum.Parse(underlying, token.Name, true);
                    return null;
                case List<object> _:
                    return null;
            }
            if (underlying == typeof(bool))
                return raw as bool?;
            if (typeof(IExpressValueType).IsAssignableFrom(underlying) && underlying.IsValueType)
            {
                var constructor = underlying.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1);
                if (constructor == null)
                    return null;
                var argument = Primitive(raw, constructor.GetParameters()[0].ParameterType);
                return argument == null ? null : constructor.Invoke(new[] { argument });
            }
            return Primitive(raw, underlying);
        }

        private static object Primitive(object raw, Type target)
        {
            if (raw is bool || raw is Reference || raw is Typed || raw is EnumToken || raw is List<object>)
                return null;
            if (target == typeof(string) || target == typeof(double) || target == typeof(long) || target == typeof(int))
            {
                if (target != typeof(string) && raw is string)
                    return null;
                return System.Convert.ChangeType(raw, target, CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// The defined value type named in a typed value such as IFCLABEL('x').
        /// </summary>
        private static Type DefinedType(string stepName)
        {
            if (_definedTypes == null)
            {
                _definedTypes = typeof(Part21Reader).Assembly.GetTypes()
                    .Where(t => t.IsValueType && typeof(IExpressValueType).IsAssignableFrom(t) && t.Name.StartsWith("Ifc", StringComparison.Ordinal))
                    .GroupBy(t => "IFC" + t.Name.Substring(3).ToUpperInvariant())
                    .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            }
            return _definedTypes.TryGetValue(stepName, out var type) ? type : null;
        }

        private sealed class Reference
        {
            public Reference(int label) => Label = label;

            public int Label { get; }
        }

        private sealed class Typed
        {
            public Typed(string name, object value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; }

            public object Value { get; }
        }

        private sealed class EnumToken
        {
            public EnumToken(string name) => Name = name;

            public string Name { get; }
        }

        /// <summary>
        /// Reads the values of STEP text: $ and * as null, #n, 'text', .ENUM., .T., numbers, lists and
        /// typed values.
        /// </summary>
        private sealed class Scanner
        {
            private readonly string _text;
            private int _position;

            public Scanner(string text)
            {
                _text = text;
            }

            public bool AtEnd => _position >= _text.Length;

            public char Peek() => _text[_position];

            public char Next() => _text[_position++];

            public bool SkipTo(string marker)
            {
                var index = _text.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
                if (index < 0)
                    return false;
                _position = index + marker.Length;
                return true;
            }

            public void SkipSpace()
            {
                while (!AtEnd)
                {
                    if (char.IsWhiteSpace(Peek()))
                    {
                        _position++;
                    }
                    else if (Peek() == '/' && _position + 1 < _text.Length && _text[_position + 1] == '*')
                    {
                        var end = _text.IndexOf("*/", _position + 2, StringComparison.Ordinal);
                        _position = end < 0 ? _text.Length : end + 2;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            public void Expect(char c)
            {
                SkipSpace();
                if (AtEnd || Peek() != c)
                    throw new FormatException($"'{c}' expected at position {_position} of the STEP text.");
                _position++;
            }

            public long ReadInteger()
            {
                var start = _position;
                while (!AtEnd && char.IsDigit(Peek()))
                    _position++;
                return long.Parse(_text.Substring(start, _position - start), CultureInfo.InvariantCulture);
            }

            public string ReadKeyword()
            {
                SkipSpace();
                var start = _position;
                while (!AtEnd && (char.IsLetterOrDigit(Peek()) || Peek() == '_' || Peek() == '-'))
                    _position++;
                return _text.Substring(start, _position - start);
            }

            public object ReadValue()
            {
                SkipSpace();
                var c = Peek();
                switch (c)
                {
                    case '$':
                    case '*':
                        _position++;
                        return null;
                    case '#':
                        _position++;
                        return new Reference((int)ReadInteger());
                    case '\'':
                        return ReadString();
                    case '"':
                        _position++;
                        var end = _text.IndexOf('"', _position);
                        var binary = _text.Substring(_position, end - _position);
                        _position = end + 1;
                        return binary;
                    case '.':
                        _position++;
                        var close = _text.IndexOf('.', _position);
                        var name = _text.Substring(_position, close - _position);
                        _position = close + 1;
                        if (name == "T")
                            return true;
                        if (name == "F")
                            return false;
                        if (name == "U")
                            return null;
                        return new EnumToken(name);
                    case '(':
                        _position++;
                        var items = new List<object>();
                        SkipSpace();
                        if (Peek() == ')')
                        {
                            _position++;
                            return items;
                        }
                        while (true)
                        {
                            // A complex instance lists typed records without commas between them.
                            items.Add(ReadValue());
                            SkipSpace();
                            var separator = Peek();
                            if (separator == ',')
                            {
                                _position++;
                                continue;
                            }
                            if (separator == ')')
                            {
                                _position++;
                                return items;
                            }
                        }
                }
                if (c == '+' || c == '-' || char.IsDigit(c))
                    return ReadNumber();
                var keyword = ReadKeyword();
                var arguments = (List<object>)ReadValue();
                return new Typed(keyword, arguments.Count > 0 ? arguments[0] : null);
            }

            private object ReadNumber()
            {
                var start = _position;
                _position++;
                while (!AtEnd && (char.IsDigit(Peek()) || Peek() == '.' || Peek() == 'E' || Peek() == 'e'
                                  || ((Peek() == '+' || Peek() == '-') && (_text[_position - 1] == 'E' || _text[_position - 1] == 'e'))))
                    _position++;
                var number = _text.Substring(start, _position - start);
                if (number.IndexOf('.') >= 0 || number.IndexOf('E') >= 0 || number.IndexOf('e') >= 0)
                    return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                return long.Parse(number, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// Undoes the STEP string encoding: '' and \\, \X2\hhhh...\X0\, \X\hh and \S\c.
            /// </summary>
            private string ReadString()
            {
                _position++;
                var result = new StringBuilder();
                while (true)
                {
                    var c = Next();
                    if (c == '\'')
                    {
                        if (!AtEnd && Peek() == '\'')
                        {
                            _position++;
                            result.Append('\'');
                            continue;
                        }
                        return result.ToString();
                    }
                    if (c != '\\')
                    {
                        result.Append(c);
                        continue;
                    }
                    if (Matches("\\"))
                    {
                        result.Append('\\');
                    }
                    else if (Matches("X2\\") || Matches("X4\\"))
                    {
                        var width = _text[_position - 2] == '2' ? 4 : 8;
                        while (!AtEnd && !Matches("\\X0\\"))
                        {
                            var code = int.Parse(_text.Substring(_position, width), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                            result.Append(char.ConvertFromUtf32(code));
                            _position += width;
                        }
                    }
                    else if (Matches("X\\"))
                    {
                        result.Append((char)int.Parse(_text.Substring(_position, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        _position += 2;
                    }
                    else if (Matches("S\\"))
                    {
                        result.Append((char)(Next() + 128));
                    }
                    else
                    {
                        result.Append('\\');
                    }
                }
            }

            private bool Matches(string token)
            {
                if (string.CompareOrdinal(_text, _position, token, 0, token.Length) != 0)
                    return false;
                _position += token.Length;
                return true;
            }
        }
    }
}
