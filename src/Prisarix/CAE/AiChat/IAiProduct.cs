using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiChat;

/// Программа, с которой работает чат с ИИ
public interface IAiProduct : IBridgeProduct
{
    /// Описание ассистента и список инструментов
    ProductToolset Toolset { get; }

    /// <summary>Ярлык действия указанного вида</summary>
    string HintOf(ToolKind kind);
}
