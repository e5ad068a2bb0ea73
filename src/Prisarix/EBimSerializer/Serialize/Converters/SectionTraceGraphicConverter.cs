/*
 * Converts a section trace graphic, which is a profile plus a list of points, between the model
 * and serializable forms. It hands the profile to the profile converter registered for that
 * profile's runtime type. The constructor builds two lookup tables by reflection. ConvertTo and
 * ConvertFrom each pick a converter from one of these tables, invoke that converter's method by
 * name, and map the points in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [GraphicConverter(typeof(EBimSectionTraceGraphic), typeof(SerializableSectionTraceGraphic))]
    public sealed class SectionTraceGraphicConverter : IGraphicConverter<EBimSectionTraceGraphic, SerializableSectionTraceGraphic>
    {
        private readonly Dictionary<Type, IBaseProfileConverter> _profileConverters = new Dictionary<Type, IBaseProfileConverter>();
        /// <summary>
        /// This table is keyed by serializable profile type for ConvertTo, while the one above is
        /// keyed by model type for ConvertFrom. Each table gets its own instance of each converter.
        /// </summary>
        private readonly Dictionary<Type, IBaseProfileConverter> _dtoConverters = new Dictionary<Type, IBaseProfileConverter>();

        public SectionTraceGraphicConverter()
        {
            // Every class in this converter's own assembly that carries ProfileConverterAttribute
            // is picked up. A new profile converter therefore needs only the attribute and a
            // public parameterless constructor.
            var converters = Assembly.GetAssembly(GetType()) !.GetTypes().Where(x => x.IsClass && x.GetCustomAttribute<ProfileConverterAttribute>() != null);
            foreach (var converterType in converters)
            {
                var attribute = converterType.GetCustomAttribute<ProfileConverterAttribute>() !;
                // Dictionary.Add throws ArgumentException if two converters name the same model
                // type.
                _profileConverters.Add(attribute.ModelType, Activator.CreateInstance(converterType) as IBaseProfileConverter);
                _dtoConverters.Add(attribute.SerializableType, Activator.CreateInstance(converterType) as IBaseProfileConverter);
            }
        }

        public EBimSectionTraceGraphic ConvertTo(SerializableSectionTraceGraphic source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // The lookup matches the profile's exact runtime type, so an instance of a subclass of
            // a registered type falls through to the exception below.
            if (_dtoConverters.TryGetValue(source.Profile.GetType(), out var converter))
            {
                var convertMethod = converter.GetType().GetMethod("ConvertTo");
                if (convertMethod == null)
                {
                    throw new MissingMethodException("ConvertTo");
                }

                if (convertMethod.Invoke(converter, new object[] { source.Profile }) is not IEBimProfile profile)
                {
                    throw new InvalidCastException("profile");
                }
                return new EBimSectionTraceGraphic(profile, source.Points.Select(point => point.ToPosition()).ToList());
            }
            throw new ArgumentOutOfRangeException(nameof(source.Profile));
        }

        public SerializableSectionTraceGraphic ConvertFrom(EBimSectionTraceGraphic source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            if (_profileConverters.TryGetValue(source.Profile.GetType(), out var converter))
            {
                var convertMethod = converter.GetType().GetMethod("ConvertFrom");
                if (convertMethod == null)
                {
                    throw new MissingMethodException();
                }
                if (convertMethod.Invoke(converter, new object[] { source.Profile }) is not ISerializableProfile serializableProfile)
                {
                    throw new Exception("serializableProfile");
                }
                return new SerializableSectionTraceGraphic(serializableProfile, source.Points.Select(point => point.ToPoint()).ToList());
            }
            throw new ArgumentOutOfRangeException(nameof(source.Profile));
        }
    }
}
