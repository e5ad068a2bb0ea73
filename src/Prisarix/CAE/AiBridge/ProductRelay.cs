using Prisarix.Utils;
using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// The relay program's file name and the arguments the relay is started with for a product.
    /// </summary>
    public sealed class ProductRelay
    {
        public ProductRelay(string program, ImmutableArray<string> arguments)
        {
            // Arguments is a struct and cannot be null, so only the program name is checked.
            Guard.ThrowIf.Argument.IsNull(program, nameof(program));

            Program = program;
            Arguments = arguments;
        }

        public string Program { get; }

        public ImmutableArray<string> Arguments { get; }
    }
}
