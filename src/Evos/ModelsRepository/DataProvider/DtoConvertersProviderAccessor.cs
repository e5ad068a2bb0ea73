/*
 * Supplies one shared provider that maps value types to converters between a value and a plain
 * DTO. Each converter pairs a to-DTO function with a from-DTO function and casts its object
 * argument to the type it expects. Lookup is by exact type, and a type with no registered
 * converter yields null.
 */
using System;
using System.Collections.Generic;
using Evos.Api.Model.Read;
using Evos.Api.Model.Serialization;
using Evos.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;
using MeterAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter;

namespace Evos.ModelsRepository.DataProvider;

/// <summary>
/// The DTO converters of the value types of the exchange model.
/// </summary>
public static class DtoConvertersProviderAccessor
{
    /// <summary>
    /// The converters of the value types the model carries: matrices, positions, colours and the
    /// values of text lists.
    /// </summary>
    public static IDtoConvertersProvider Default { get; } = new DefaultProvider();

    private sealed class DefaultProvider : IDtoConvertersProvider
    {
        /// <summary>
        /// Keys are exact types, so a subtype of a listed type gets no converter. A Position3D
        /// becomes three doubles in meters, so a point at 1 m, 2 m, 3 m gives [1, 2, 3]. A Color
        /// becomes five bytes: red, green, blue, alpha, then 1 or 0 for IsByLayer; when read back,
        /// any nonzero fifth byte means true.
        /// </summary>
        private readonly Dictionary<Type, IDtoConverter> _converters = new()
        {
            [typeof(TransformationMatrix)] = new Converter<TransformationMatrix, DtoTransformationMatrix>(
                DtoTransformationMatrix.FromTransformationMatrix,
                dto => dto.ToTransformationMatrix()),
            [typeof(Position3D)] = new Converter<Position3D, double[]>(
                p => new[] { MeterAccess.ValueInMeter(p.X), MeterAccess.ValueInMeter(p.Y), MeterAccess.ValueInMeter(p.Z) },
                v => new Position3D(MeterAccess.FromMeter(v[0]), MeterAccess.FromMeter(v[1]), MeterAccess.FromMeter(v[2]))),
            [typeof(Color)] = new Converter<Color, byte[]>(
                c => new[] { c.Red, c.Green, c.Blue, c.Alpha, c.IsByLayer ? (byte)1 : (byte)0 },
                v => Color.FromSRgb(v[0], v[1], v[2], v[3], v[4] != 0)),
            [typeof(CustomEnumValue)] = new Converter<CustomEnumValue, string>(
                c => c.Value,
                s => new CustomEnumValue(s)),
        };

        public IDtoConverter GetDtoConverter(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            return _converters.TryGetValue(type, out IDtoConverter? converter) ? converter : null!;
        }
    }

    private sealed class Converter<TValue, TDto> : IDtoConverter
    {
        private readonly Func<TValue, TDto> _toDto;
        private readonly Func<TDto, TValue> _fromDto;

        public Converter(Func<TValue, TDto> toDto, Func<TDto, TValue> fromDto)
        {
            _toDto = toDto;
            _fromDto = fromDto;
        }

        /// <summary>
        /// The cast throws InvalidCastException when given a value of a type other than TValue.
        /// </summary>
        public object ToDtoDirect(object value) => _toDto((TValue)value)!;

        public object FromDtoDirect(object dto) => _fromDto((TDto)dto)!;
    }
}
