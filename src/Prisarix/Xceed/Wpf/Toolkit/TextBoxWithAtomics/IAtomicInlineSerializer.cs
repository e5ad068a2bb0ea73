using System;

namespace Prisarix.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    // Turns one type of atomic inline into its DTO for the clipboard and back. ValueType and DtoType are
    // the exact runtime types it handles; each is served by one serializer only.
    public interface IAtomicInlineSerializer
    {
        Type ValueType { get; }

        Type DtoType { get; }

        AtomicInlineDto Serialize(AtomicInline value, ISerialisationContext context);

        AtomicInline Deserialize(AtomicInlineDto dto, ISerialisationContext context);
    }
}
