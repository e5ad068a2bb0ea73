/*
 * Repeatable, inherited class attribute that names an IDbConverter type with a priority level. The
 * type is checked when the attribute is constructed, and a single converter instance is created
 * the first time DbConverter is read.
 */
using System;

namespace Prisarix.Data;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class DbConverterAttribute : Attribute
{
    private Type _converterType;
    private IDbConverter _dbConverter;

    public DbConverterAttribute(Type converterType)
    {
        ConverterType = converterType;
    }

    public Type ConverterType
    {
        get => _converterType;
        private set
        {
            // IsAssignableFrom returns false for null, so construction throws for a null type as
            // well as for a type that is not a converter.
            if (typeof(IDbConverter).IsAssignableFrom(value))
                _converterType = value;
            else
                throw new Exception("ConverterType must be IDbConverter");
        }
    }

    /// <summary>
    /// Возвращает или задает приоритет конвертера.
    /// </summary>
    public int PriorityLevel { get; set; }

    public IDbConverter DbConverter
    {
        get
        {
            if (_converterType == null)
                return null;
            // Activator needs a public parameterless constructor; the created instance is cached
            // in _dbConverter and reused on later reads.
            return _dbConverter ?? (_dbConverter = Activator.CreateInstance(_converterType) as IDbConverter);
        }
    }
}
