using System;
using System.Collections.Immutable;

using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <param name="Kind">Тип объекта.</param>
/// <param name="Fields">Поля нового объекта.</param>
/// <param name="Connections">Взаимосвязи нового объекта.</param>
public sealed record class CreateRecordArgs(String Kind,
  ImmutableArray<CreateRecordField>? Fields,
  ImmutableArray<CreateRecordConnection>? Connections = null);

/// <summary>
/// Представляет информацию о создаваемой связи.
/// </summary>
/// <param name="Type">Название типа создаваемой связи.</param>
/// <param name="Count">Количество создаваемые связей.</param>
public sealed record class CreateRecordConnection(String Type, Int32 Count = 1);
