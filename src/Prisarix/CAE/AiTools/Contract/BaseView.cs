/*
 * A catalog base's name and title, as reported with project details.
 */
namespace Prisarix.CAE.AiTools.Contract;
public sealed record BaseView(string Name, string Title);
