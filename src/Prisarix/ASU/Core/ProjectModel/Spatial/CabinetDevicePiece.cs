using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// Прибор в одной позиции шкафа.
/// </summary>
/// <param name="Position">Позиция на шкафу.</param>
/// <param name="Device">Прибор из каталога.</param>
/// <param name="Row">Строка прибора в шкафу.</param>
public sealed record CabinetDevicePiece(string Position, IDbObject Device, int Row);
