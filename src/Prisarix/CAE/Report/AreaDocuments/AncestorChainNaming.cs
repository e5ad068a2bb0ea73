namespace Prisarix.CAE.Report.AreaDocuments;

/// <summary>
/// Составное имя: от корня до этой области через пробел.
/// <para>
/// В родительском документе имена уже составные
/// (в свою очередь от своих ancestorNames),
/// поэтому один уровень конкатенации даёт полную цепочку.
/// </para>
/// </summary>
public sealed class AncestorChainNaming : IReportAreaDocumentNaming
{
    private AncestorChainNaming() { }
	
    /// <inheritdoc/>
    public string Compose(string ownFileName, string parentFileName)
    {
        Guard.ThrowIf.Argument.IsNull(ownFileName, nameof(ownFileName));
        Guard.ThrowIf.Argument.IsNull(parentFileName, nameof(parentFileName));
        // An empty parent name yields just the own name; "A B" plus "C" gives "A B C".
        return string.IsNullOrEmpty(parentFileName)
            ? ownFileName
            : parentFileName + " " + ownFileName;
    }

    /// <summary>
    /// Единственный экземпляр; состояния нет.
    /// </summary>
    public static IReportAreaDocumentNaming Instance { get; } = new AncestorChainNaming();
}
