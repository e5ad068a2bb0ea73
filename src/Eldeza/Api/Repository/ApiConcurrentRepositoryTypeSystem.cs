using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison;
using Evos.CommonValueObjects;

namespace Eldeza.Api.Repository;

/// <summary>
/// The value types of a concurrent repository: their definitions, by which property descriptions
/// refer to them, and the comparators that tell whether two values of a type meet a condition.
/// </summary>
public sealed class ApiConcurrentRepositoryTypeSystem
{
    private static readonly Type[] ValueTypes =
    {
        typeof(string), typeof(bool), typeof(int), typeof(long), typeof(double), typeof(decimal),
        typeof(Guid), typeof(DateTime), typeof(CustomEnumValue), typeof(UrlString), typeof(Color),
    };

    public ApiConcurrentRepositoryTypeSystem()
    {
        var schema = new Schema();
        foreach (Type valueType in ValueTypes)
        {
            schema.Add(valueType);
        }

        TypeDefinitionSchema = schema;
        ComparerProvider = new ValueObjectsComparatorsProvider(schema);
    }

    /// <summary> The definitions of the value types, by .NET type. </summary>
    public IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }

    /// <summary> The comparators of the value types. </summary>
    public IConcurrentValueObjectsComparatorsProvider ComparerProvider { get; }

    private sealed class TypeDefinition : ITypeDefinition
    {
        public TypeDefinition(Type valueType)
        {
            ValueType = valueType;
            // The id stays the same from run to run: it is made from the type's full name.
            using (var md5 = MD5.Create())
            {
                TypeDefinitionId = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(valueType.FullName ?? valueType.Name)));
            }
        }

        public Guid TypeDefinitionId { get; }

        public Type ValueType { get; }

        public override string ToString() => ValueType.Name;
    }

    private sealed class Schema : IConcurrentTypeDefinitionSchema
    {
        private readonly Dictionary<Type, ITypeDefinition> _definitions = new();

        public void Add(Type valueType) => _definitions[valueType] = new TypeDefinition(valueType);

        public bool Contains(Type valueType) => _definitions.ContainsKey(valueType);

        public bool TryGetTypeDefinition(Type valueType, [NotNullWhen(true)] out ITypeDefinition typeDefinition)
        {
            if (valueType != null && _definitions.TryGetValue(valueType, out ITypeDefinition? found))
            {
                typeDefinition = found;
                return true;
            }

            typeDefinition = null!;
            return false;
        }
    }

    private sealed class ValueObjectsComparatorsProvider : IConcurrentValueObjectsComparatorsProvider
    {
        private readonly Schema _schema;

        public ValueObjectsComparatorsProvider(Schema schema)
        {
            _schema = schema;
        }

        public bool TryGetComparator(Type valueType, [NotNullWhen(true)] out IValueObjectsComparator? comparator)
        {
            // Only the types the repository knows can be compared.
            comparator = valueType != null && _schema.Contains(valueType) ? ValueObjectsComparator.Instance : null;
            return comparator != null;
        }
    }

    /// <summary>
    /// Equality by the values' own Equals; order by their IComparable when they have one.
    /// </summary>
    private sealed class ValueObjectsComparator : IValueObjectsComparator
    {
        public static readonly ValueObjectsComparator Instance = new();

        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object left, object right)
        {
            switch (comparisonOperator)
            {
                case ComparisonOperator.Equal:
                    return Equals(left, right);
                case ComparisonOperator.NotEqual:
                    return !Equals(left, right);
            }

            if (left is not IComparable || right is null || left.GetType() != right.GetType())
            {
                return false;
            }

            int order = Comparer.Default.Compare(left, right);
            return comparisonOperator switch
            {
                ComparisonOperator.Less => order < 0,
                ComparisonOperator.LessOrEqual => order <= 0,
                ComparisonOperator.Greater => order > 0,
                ComparisonOperator.GreaterOrEqual => order >= 0,
                _ => false,
            };
        }
    }
}
