namespace Prisarix.Acad.Ifaces;

/// <summary>
/// Extension methods that build tree display text for channels.
/// </summary>
public static class CanalObjectExtension
{
	/// <summary>
	/// Метод получения всплывающей подсказки для канала в дереве
	/// </summary>
	public static string GetCanalTooltip(this ICanalObject canal)
	{
		Guard.ThrowIf.Argument.IsNull(canal);

		// When there are no proof systems, the tooltip is only the name. Otherwise the proof
		// systems go on a second line.
		string proofSystems = canal.DbCanalProofSystems;
		return string.IsNullOrEmpty(proofSystems)
			? canal.DbCanalName
			: $"{canal.DbCanalName}\n{proofSystems}";
	}
}
