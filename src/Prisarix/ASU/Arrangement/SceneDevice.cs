using System.Collections.Immutable;

namespace Prisarix.ASU.Arrangement;

/// <summary>Устройство в сцене и номера его сплошных фигур в ней.</summary>
public sealed record SceneDevice(ArrangedDevice Device, ImmutableArray<int> Entities);
