// Stand-in for Xbim, written from the callers: writes a model as IFC STEP text (ISO 10303-21).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xbim.Common;
using Xbim.Ifc;

namespace Xbim.IO
{
    /// <summary>
    /// One line per entity, "#label=IFCNAME(attributes);", the attributes in schema order: $ for an
    /// unset one, * for a derived one.
    /// </summary>
    internal static class Part21Writer
    {
        public static void Write(IfcStore store, TextWriter writer)
        {
            var header = store.Header;
            writer.WriteLine("ISO-10303-21;");
            writer.WriteLine("HEADER;");
            writer.WriteLine($"FILE_DESCRIPTION({List(header.FileDescription.Description)},{Quote(header.FileDescription.ImplementationLevel)});");
            var name = header.FileName;
            writer.WriteLine($"FILE_NAME({Quote(name.Name)},{Quote(name.TimeStamp)},{List(name.AuthorName)},{List(name.Organization)},{Quote(name.PreprocessorVersion)},{Quote(name.OriginatingSystem)},{Quote(name.AuthorizationName)});");
            writer.WriteLine($"FILE_SCHEMA({List(header.FileSchema.Schemas)});");
            writer.WriteLine("ENDSEC;");
            writer.WriteLine("DATA;");
            var line = new StringBuilder();
            foreach (var entity in store.Instances.Cast<PersistEntity>())
            {
                var layout = EntityLayout.Of(entity.GetType());
                if (layout == null)
                    continue;
                line.Clear();
                line.Append('#').Append(entity.EntityLabel.ToString(CultureInfo.InvariantCulture)).Append('=').Append(layout.StepName).Append('(');
                for (var i = 0; i < layout.Attributes.Length; i++)
                {
                    if (i > 0)
                        line.Append(',');
                    var attribute = layout.Attributes[i];
                    if (attribute.Derived)
                        line.Append('*');
                    else if (attribute.Property == null)
                        line.Append('$');
                    else
                        AppendValue(line, entity.GetValue(attribute.Name), attribute.Property.PropertyType);
                }
                line.Append(");");
                writer.WriteLine(line.ToString());
            }
            writer.WriteLine("ENDSEC;");
            writer.WriteLine("END-ISO-10303-21;");
        }

        private static void AppendValue(StringBuilder line, object value, Type declared)
        {
            switch (value)
            {
                case null:
                    line.Append('$');
                    return;
                case PersistEntity entity:
                    // An entity dropped from the model (a rolled back one) is written as unset.
                    if (entity.Store == null)
                        line.Append('$');
                    else
                        line.Append('#').Append(entity.EntityLabel.ToString(CultureInfo.InvariantCulture));
                    return;
                case IRawList list:
                    line.Append('(');
                    var first = true;
                    foreach (var item in list)
                    {
                        if (!first)
                            line.Append(',');
                        first = false;
                        AppendValue(line, item, list.ItemType);
                    }
                    line.Append(')');
                    return;
                case IExpressValueType defined:
                    // In a select (an interface-typed attribute) a defined value names its type.
                    var typed = declared != null && declared.IsInterface;
                    if (typed)
                        line.Append("IFC").Append(value.GetType().Name.Substring(3).ToUpperInvariant()).Append('(');
                    AppendPlain(line, defined.Value);
                    if (typed)
                        line.Append(')');
                    return;
                default:
                    AppendPlain(line, value);
                    return;
            }
        }

        private static void AppendPlain(StringBuilder line, object value)
        {
            switch (value)
            {
                case null:
                    line.Append('$');
                    break;
                case string text:
                    line.Append(Quote(text));
                    break;
                case bool flag:
                    line.Append(flag ? ".T." : ".F.");
                    break;
                case Enum member:
                    line.Append('.').Append(member.ToString()).Append('.');
                    break;
                case double real:
                    line.Append(Real(real));
                    break;
                case float single:
                    line.Append(Real(single));
                    break;
                case long _:
                case int _:
                    line.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    line.Append(Quote(Convert.ToString(value, CultureInfo.InvariantCulture)));
                    break;
            }
        }

        /// <summary>
        /// A STEP real always has a decimal point: 0., 1.5, 1.E-05.
        /// </summary>
        internal static string Real(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
                return "$";
            var text = value.ToString("R", CultureInfo.InvariantCulture);
            if (text.IndexOf('.') >= 0)
                return text;
            var exponent = text.IndexOfAny(new[] { 'E', 'e' });
            return exponent >= 0 ? text.Insert(exponent, ".") : text + ".";
        }

        /// <summary>
        /// A STEP string: quotes and backslashes doubled, characters outside printable ASCII as
        /// \X2\hhhh\X0\.
        /// </summary>
        internal static string Quote(string text)
        {
            var result = new StringBuilder("'");
            var wide = false;
            foreach (var c in text ?? string.Empty)
            {
                var plain = c >= 32 && c <= 126;
                if (plain && wide)
                {
                    result.Append("\\X0\\");
                    wide = false;
                }
                if (!plain)
                {
                    if (!wide)
                    {
                        result.Append("\\X2\\");
                        wide = true;
                    }
                    result.Append(((int)c).ToString("X4", CultureInfo.InvariantCulture));
                    continue;
                }
                if (c == '\'')
                    result.Append("''");
                else if (c == '\\')
                    result.Append("\\\\");
                else
                    result.Append(c);
            }
            if (wide)
                result.Append("\\X0\\");
            return result.Append('\'').ToString();
        }

        private static string List(IEnumerable<string> items) => "(" + string.Join(",", items.Select(Quote)) + ")";
    }

    /// <summary>
    /// The STEP name and the attributes, in order, of an entity class, from the schema table of the
    /// nearest class that has an entry.
    /// </summary>
    internal sealed class EntityLayout
    {
        private static readonly Dictionary<Type, EntityLayout> Cache = new Dictionary<Type, EntityLayout>();
        private static Dictionary<string, Type> _byStepName;

        private EntityLayout(string stepName, Attribute[] attributes)
        {
            StepName = stepName;
            Attributes = attributes;
        }

        public string StepName { get; }

        public Attribute[] Attributes { get; }

        public static EntityLayout Of(Type type)
        {
            lock (Cache)
            {
                if (Cache.TryGetValue(type, out var layout))
                    return layout;
                for (var schemaType = type; schemaType != null; schemaType = schemaType.BaseType)
                {
                    if (!Xbim.Ifc4.Ifc4Schema.Attributes.TryGetValue(schemaType, out var names)
                        && !Xbim.Ifc2x3.Ifc2x3Schema.Attributes.TryGetValue(schemaType, out names))
                        continue;
                    layout = new EntityLayout(
                        "IFC" + schemaType.Name.Substring(3).ToUpperInvariant(),
                        names.Select(n => new Attribute(n, type)).ToArray());
                    break;
                }
                Cache[type] = layout;
                return layout;
            }
        }

        /// <summary>
        /// The IFC4 entity class of a STEP name such as IFCWALL, or null when the model has none.
        /// </summary>
        public static Type ByStepName(string stepName)
        {
            lock (Cache)
            {
                if (_byStepName == null)
                {
                    _byStepName = Xbim.Ifc4.Ifc4Schema.Attributes.Keys
                        .ToDictionary(t => "IFC" + t.Name.Substring(3).ToUpperInvariant(), t => t, StringComparer.OrdinalIgnoreCase);
                }
                return _byStepName.TryGetValue(stepName, out var type) ? type : null;
            }
        }

        internal sealed class Attribute
        {
            public Attribute(string name, Type entityType)
            {
                Derived = name.StartsWith("*", StringComparison.Ordinal);
                Name = Derived ? name.Substring(1) : name;
                Property = Derived ? null : FindProperty(entityType, Name);
            }

            public string Name { get; }

            public bool Derived { get; }

            /// <summary>Null for an attribute that no class member keeps.</summary>
            public PropertyInfo Property { get; }

            private static PropertyInfo FindProperty(Type type, string name)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (property != null)
                        return property;
                }
                return null;
            }
        }
    }
}
