using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

namespace Prisarix.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    // class to turn a list of Inlines into a CopyPasteDTO (data transfer object)
    //
    // We are forced to used a DTO, because serialization of Inline instance,
    // e.g. Run and LineBreak, to clipboard doesn't seem possible,
    // and we want to retain any properties of the text (bold, red etc.)
    // when copying and pasting across applications.
    //
    // It also has an option (being the AtomicInline) of storing an "atomic operation",
    // which is a rich object that doesn't have a text representation. We can cut and paste these.
    internal sealed class CopyPasteDtoConverter
    {
        private readonly ISerialisationContext _context;
        private readonly Dictionary<Type, IAtomicInlineSerializer> _serializerByValueType;
        private readonly Dictionary<Type, IAtomicInlineSerializer> _serializerByDtoType;

        public CopyPasteDtoConverter(
            List<IAtomicInlineSerializer> atomicInlineSerializers,
            ISerialisationContext context)
        {
            _context = context;

            // O(n) memory and time for creation, and amortised O(1) random access
            _serializerByValueType = atomicInlineSerializers.ToDictionary(
                serializer => serializer.ValueType);
            // ToDictionary throws if two serializers share a ValueType or a DtoType, so each type
            // maps to exactly one serializer in each direction.
            _serializerByDtoType = atomicInlineSerializers.ToDictionary(
                serializer => serializer.DtoType);
        }

        /// <summary>
        /// Only Run text, LineBreaks and atomic inlines are kept; any other Inline type adds
        /// nothing, so it is dropped from the DTO.
        /// </summary>
        public CopyPasteDto ToDto(List<Inline> inlines)
        {
            List<InlineDto> inlineDtos = [];
            foreach (Inline inline in inlines)
            {
                if (inline is AtomicInline atomicInline)
                {
                    // Lookup is by the exact runtime type, so a subclass of a registered atomic
                    // type finds no serializer unless it is registered itself.
                    bool found = _serializerByValueType.TryGetValue(
                        atomicInline.GetType(), out IAtomicInlineSerializer? serializer);

                    Guard.ThrowIf.Invariant.Failed(found, $"No serializer found for input atomic inline type: {inline.GetType()}");

                    // Nullable check above
                    AtomicInlineDto atomicOperationText = serializer!.Serialize(atomicInline, _context);

                    inlineDtos.Add(new InlineDto(atomicOperationText));
                }
                else if (inline is Run run)
                {
                    inlineDtos.Add(new InlineDto(run.Text!));
                }

                // A line break is stored as Environment.NewLine text, so a Run whose text is
                // exactly a newline comes back as a LineBreak.
                if (inline is LineBreak)
                {
                    inlineDtos.Add(new InlineDto(Environment.NewLine));
                }
            }

            return new CopyPasteDto
            {
                Inlines = inlineDtos,
            };
        }

        public List<Inline> FromDto(CopyPasteDto dto)
        {
            List<Inline> inlines = [];
            foreach (InlineDto inlineDto in dto.Inlines)
            {
                // An atomic DTO takes priority over any text it may also carry.
                if (inlineDto.AtomicInline != null)
                {
                    bool found = _serializerByDtoType.TryGetValue(
                        inlineDto.AtomicInline.GetType(), out IAtomicInlineSerializer? serializer);

                    Guard.ThrowIf.Invariant.Failed(found, $"No serializer found for input atomic inline dto type: {inlineDto.AtomicInline.GetType()}");

                    // Nullable check above
                    AtomicInline typedInline = serializer!.Deserialize(inlineDto.AtomicInline, _context);

                    // Ensure typedInline is implicitly cast to an Inline here
                    inlines.Add(typedInline);
                }
                else if (string.Equals(inlineDto.Text, Environment.NewLine, StringComparison.Ordinal))
                {
                    inlines.Add(new LineBreak());
                }
                else
                {
                    // A DTO with null text becomes an empty Run, so one inline always comes back
                    // for each DTO.
                    inlines.Add(new Run(inlineDto.Text ?? string.Empty));
                }
            }

            return inlines;
        }
    }
}
