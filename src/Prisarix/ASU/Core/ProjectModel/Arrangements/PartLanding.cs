using System;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Посадка детали на плату щита.
/// </summary>
/// <remarks>
/// Результат <see cref="CabinetArrangement.Land"/>: положение детали в координатах платы щита
/// и необязательные линии привязки по X (<see cref="LineX"/>) и Y (<see cref="LineY"/>).
/// </remarks>
public readonly record struct PartLanding(PlateRect Bounds, Double? LineX, Double? LineY);
