/*
 * Base for a chat product made of one bridge product, a relay, a tool set and a table of hints for
 * tool kinds. The constructor checks each part for null. It copies the toolbox and its chat
 * descriptions out of the same tool set, so they stay the pair that AiToolset checked. HintOf
 * looks a tool kind up in the hint table.
 */
using System;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;

using static Guard.ThrowIf;

namespace Prisarix.CAE.AiChat
{
    /// <summary>Продукт чата с ИИ с одним комплектом инструментов; <typeparamref name="THint"/> -- перечень
    /// подсказок к видам инструментов.</summary>
    public abstract class AiProduct<THint> : IAiProduct, IBridgeProduct where THint : struct, Enum
    {
        private readonly ToolHints<THint> _hints;

        protected AiProduct(BridgeProduct product, ProductRelay relay, AiToolset tools, ToolHints<THint> hints)
        {
            Argument.IsNull(product, nameof(product));
            Argument.IsNull(relay, nameof(relay));
            Argument.IsNull(tools, nameof(tools));
            Argument.IsNull(hints, nameof(hints));

            Product = product;
            Relay = relay;
            Tools = tools.Tools;
            Toolset = tools.Descriptions;
            _hints = hints;
        }

        public BridgeProduct Product { get; }
        public ProductRelay Relay { get; }
        public BridgeToolbox Tools { get; }
        public ProductToolset Toolset { get; }

        public string HintOf(ToolKind kind)
        {
            Argument.IsNull(kind, nameof(kind));
            return _hints.Of(kind);
        }

        /// <summary>
        /// Returns the argument or throws ArgumentNullException named by parameter. Because it
        /// returns the value, a derived constructor can check an argument inside the expression it
        /// passes to this base constructor.
        /// </summary>
        protected static T Required<T>(T argument, string parameter) where T : class
        {
            Argument.IsNull(parameter, nameof(parameter));
            return argument ?? throw new ArgumentNullException(parameter);
        }
    }
}
