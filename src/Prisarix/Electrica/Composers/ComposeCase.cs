/*
 * Composer for ElCase built on SimpleFiderComposer, using a CableOutCreator unless a creator is
 * supplied.
 */
using Prisarix.CAE.Composer;

namespace Prisarix.Electrica.Composers;

[Composer]
public sealed class ComposeCase :
    SimpleFiderComposer<ElCase>
{
    public ComposeCase()
        : base(new CableOutCreator())
    {
    }

    public ComposeCase(ICableOutCreatror fiderCreator)
        : base(fiderCreator)
    {
    }
}
