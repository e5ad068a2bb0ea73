using System;
using System.Text.Json;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>Передаточное звено исполнителей от разобранного вызова ИИ до открытого проекта.</summary>
/// <typeparam name="TContext">Состояние открытого проекта инструментов.</typeparam>
/// <param name="Product">Продукт, сборку которого поставляет звено.</param>
/// <param name="Project">Договор с открытым проектом.</param>
/// <param name="Tools">Таблица инструментов.</param>
/// <param name="KindOf">Каким правом открывается каждый инструмент.</param>
/// <param name="Access">Переключатель доступа к проекту.</param>
public sealed record BridgeService<TContext>(
    BridgeProduct Product,
    IBridgeProject<TContext> Project,
    ConstantDictionary<string, Func<TContext, JsonElement, JsonElement>> Tools,
    Func<string, ToolKind> KindOf,
    IAiAccessStore Access
)
    where TContext : class;
