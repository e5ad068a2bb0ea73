using System;
using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет действие сигнала схемы автоматизации.
/// </summary>
/// <param name="Designation">
/// Децимальный номер сигнала.
/// </param>
/// <param name="Place">
/// Место размещения сигнала.
/// </param>
/// <param name="Name">
/// Наименование сигнала.
/// </param>
/// <param name="Id">
/// Идентификатор записи БД.
/// </param>
public sealed record SchemeAction(string Designation, SignalActionPlace Place, string Name, Int32 Id = 0);
