/*
 * Pairs the toolbox that the host application calls with the descriptions the chat sees. The
 * constructor refuses any pair whose names do not match one to one. With merges a shared tool set
 * into this one by appending only the tools whose names this one lacks, and it keeps this one's
 * instructions.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.Utils;

using static Guard.ThrowIf;

namespace Prisarix.CAE.AiChat
{
    /// <summary>Комплект инструментов продукта чата и их описания для чата.</summary>
    public sealed class AiToolset
    {
        public AiToolset(BridgeToolbox tools, ProductToolset descriptions)
        {
            Argument.IsNull(tools, nameof(tools));
            Argument.IsNull(descriptions, nameof(descriptions));
            // The check needs equal counts, and every toolbox name must appear among the
            // descriptions. Tools A and B with descriptions A and A fail, because B is missing.
            if (!DescribeEach(descriptions, tools))
                throw new ArgumentException("The descriptions name other tools than the product gives", nameof(descriptions));
            Tools = tools;
            Descriptions = descriptions;
        }

        /// <summary>Инструменты, которые вызывает головное приложение.</summary>
        public BridgeToolbox Tools { get; }

        /// <summary>Описания тех же инструментов для чата и инструкция продукта.</summary>
        public ProductToolset Descriptions { get; }

        /// <summary>Комплект с добавленными в конец инструментами общего комплекта, которых в этом нет.</summary>
        public AiToolset With(AiToolset common)
        {
            Argument.IsNull(common, nameof(common));
            // Both filters test names against this toolbox, so a common tool and its description
            // are added or skipped together, which keeps the new pair valid. The common set's
            // instructions are dropped.
            var tools = Tools.All.AddRange(common.Tools.All.Where(tool => Tools.Find(tool.Name) is null));
            var descriptions = Descriptions.Tools.AddRange(
                common.Descriptions.Tools.Where(tool => Tools.Find(tool.Name) is null));
            return new AiToolset(new BridgeToolbox(tools), new ProductToolset(Descriptions.Instructions, descriptions));
        }

        private static bool DescribeEach(ProductToolset descriptions, BridgeToolbox tools)
        {
            var described = descriptions.Tools.Select(tool => tool.Name).ToHashSet(StringComparer.Ordinal);
            return descriptions.Tools.Length == tools.All.Length && tools.All.All(tool => described.Contains(tool.Name));
        }
    }
}
