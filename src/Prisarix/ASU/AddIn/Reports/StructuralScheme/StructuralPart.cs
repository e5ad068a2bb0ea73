using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Шкаф изделия для структурной схемы: подпись, порт родительского шкафа, связи по абонентам и шинам
/// и выходы под тройники.
/// </summary>
public sealed class StructuralPart
{
  /// <summary>
  /// Empty until WithPeers sets it; the constructor never fills it.
  /// </summary>
  public ImmutableArray<PeerLink> Peers { get; private init; } = ImmutableArray<PeerLink>.Empty;

  /// <param name="title">Номер шкафа в подписи полосы.</param>
  /// <param name="hostPort">Порт родительского шкафа, под которым подвешен шкаф; пустой, если шкаф не подвешен.</param>
  /// <param name="nodes">Связи по абонентам.</param>
  /// <param name="buses">Связи по шинам.</param>
  public StructuralPart(string title, string hostPort,
                        ImmutableArray<NodeLink> nodes, ImmutableArray<BusLink> buses)
  {
    Guard.ThrowIf.Argument.IsNull(title);
    // Empty string means the cabinet is not hung; JoinsHost tests only the length, so null is
    // rejected here.
    Guard.ThrowIf.Argument.IsNull(hostPort);
    Title = title;
    HostPort = hostPort;
    Nodes = nodes;
    Buses = buses;
  }

  public string Title { get; }

  /// <summary>Порт родительского шкафа, куда подвешен шкаф; пустой, если шкаф не подвешен.</summary>
  public string HostPort { get; }
  public ImmutableArray<NodeLink> Nodes { get; }
  public ImmutableArray<BusLink> Buses { get; }

  /// <summary>Копия шкафа с выходами под тройники.</summary>
  public StructuralPart WithPeers(ImmutableArray<PeerLink> peers) =>
    new(Title, HostPort, Nodes, Buses) { Peers = peers };
}
