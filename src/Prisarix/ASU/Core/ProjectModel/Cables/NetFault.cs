namespace Prisarix.ASU.Core.ProjectModel.Cables
{
    /// <summary>
    /// Неисправность сети или плана, обнаруженная при проверке.
    /// </summary>
    public sealed record NetFault(int Id, string Check, string Message);
}
