using Prisarix.CAE.AiChat;
using Prisarix.CAE.AiTools.Localization;

namespace Prisarix.CAE.AiTools;

/// <summary>
/// The project-wide tools of an AI agent.
/// </summary>
public interface ICommonTools
{
    #region Properties

    /// <summary>
    /// The tools an agent calls.
    /// </summary>
    AiToolset Toolset { get; }

    /// <summary>
    /// The localized titles of its tools.
    /// </summary>
    ToolHints<AiToolsLocalizationDictionary> Hints { get; }

    #endregion
}
