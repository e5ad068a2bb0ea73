/*
 * A project document's name and its type text, listed per document.
 */
namespace Prisarix.CAE.AiTools.Contract;

public sealed record DocumentView(string Name, string Type);
