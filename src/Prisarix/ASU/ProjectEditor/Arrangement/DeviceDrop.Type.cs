using Prisarix.ASU.Arrangement;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>Отпускание оборудования над шкафом: какое и в какую точку передней панели (в мм).</summary>
public readonly record struct DeviceDrop(ArrangedKey Device,double CenterX,double CenterY);
