using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Таблица инструментов одной области вызовов ИИ: каждый разбирает свои аргументы и отдаёт ответ
/// результатом; нарушения своих рамок — <see cref="ToolFailure"/>.
/// </summary>
/// <typeparam name="TContext">Состояние открытого проекта инструментов.</typeparam>
public sealed class BridgeToolSet<TContext>
    where TContext : class
{
    /// <summary>
    /// Immutable, so each Add returns a new set and a set shared between builders never changes
    /// under them.
    /// </summary>
    private readonly ImmutableArray<(string Name, Func<TContext, JsonElement, JsonElement> Tool)> _tools;

    /// <summary>Инициализирует пустую таблицу.</summary>
    public BridgeToolSet()
        : this(ImmutableArray<(string Name, Func<TContext, JsonElement, JsonElement> Tool)>.Empty)
    {
    }

    private BridgeToolSet(ImmutableArray<(string Name, Func<TContext, JsonElement, JsonElement> Tool)> tools)
    {
        _tools = tools;
    }

    /// <summary>Соединяет таблицы одной сборки в одну.</summary>
    /// <param name="sets">Таблицы.</param>
    /// <remarks>
    /// Два инструмента одного имени — ошибка программиста, о которой он должен знать сразу
    /// при запуске.
    /// </remarks>
    /// <exception cref="ArgumentException">Два инструмента одного имени.</exception>
    public static ConstantDictionary<string, Func<TContext, JsonElement, JsonElement>> Table(
        params BridgeToolSet<TContext>[] sets
    )
    {
        // Tools are added in set order; the builder's Add throws on a repeated name, as the
        // remarks require, so duplicates surface when the table is built at startup.
        Guard.ThrowIf.Argument.IsNull(sets);
        ConstantDictionary<
            string,
            Func<TContext, JsonElement, JsonElement>
        >.Builder builder = ConstantDictionary.CreateBuilder<
            string,
            Func<TContext, JsonElement, JsonElement>
        >();
        foreach (
            (string name, Func<TContext, JsonElement, JsonElement> tool) in sets.SelectMany(static set => set._tools)
        )
        {
            builder.Add(name, tool);
        }
        return builder.MoveToConstant();
    }

    /// <summary>Прибавляет инструмент без разбираемых аргументов.</summary>
    /// <typeparam name="TResult">Вид результата.</typeparam>
    /// <param name="name">Имя инструмента, как его зовёт ИИ.</param>
    /// <param name="tool">Выполнитель; из полученого только состояние открытого проекта.</param>
    /// <returns>Таблица с прибавленным.</returns>
    public BridgeToolSet<TContext> Add<TResult>(string name, Func<TContext, TResult> tool)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(tool);
        return new BridgeToolSet<TContext>(
            _tools.Add((
                name,
                (context, _) => BridgeJson.ToElement(tool(context))
            ))
        );
    }

    /// <summary>
    /// Прибавляет инструмент с разбираемыми аргументами; аргументы — объект JSON.
    /// </summary>
    /// <typeparam name="TArgs">Вид аргументов.</typeparam>
    /// <typeparam name="TResult">Вид результата.</typeparam>
    /// <param name="name">Имя инструмента, как его зовёт ИИ.</param>
    /// <param name="tool">Выполнитель: состояние открытого проекта и разобранные аргументы.</param>
    /// <returns>Таблица с прибавленным.</returns>
    public BridgeToolSet<TContext> Add<TArgs, TResult>(
        string name,
        Func<TContext, TArgs, TResult> tool
    )
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(tool);
        return new BridgeToolSet<TContext>(
            _tools.Add((
                name,
                (context, args) => BridgeJson.ToElement(tool(context, Read<TArgs>(args)))
            ))
        );
    }

    /// <summary>
    /// Разбирает аргументы — объект JSON — в вид <typeparamref name="T"/>; не объект или не
    /// разбирается — <see cref="ToolFailure"/> с кодом <c>invalid_argument</c>.
    /// </summary>
    private static T Read<T>(JsonElement args)
    {
        // Checked before deserializing, because a null or array could otherwise deserialize into a
        // default value instead of failing.
        if (args.ValueKind != JsonValueKind.Object)
        {
            throw new ToolFailure("invalid_argument", "The arguments are no JSON object");
        }
        try
        {
            return BridgeJson.Read<T>(args);
        }
        catch (JsonException exception)
        {
            // Only JsonException is translated; other exceptions from reading reach the handler as
            // internal.
            throw new ToolFailure("invalid_argument", exception.Message);
        }
    }
}
