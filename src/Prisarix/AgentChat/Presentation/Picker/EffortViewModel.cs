using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Picker;

/// <summary>
///     Переключатель рассудка: выбор одной из степеней рассуждения модели.
/// </summary>
/// <remarks>
///     Точки набора — данные <see cref="Dots" />, подпись выбранного уровня —
///     <see cref="LevelName" />.
/// </remarks>
internal sealed class EffortViewModel : ViewModel
{
	int _index;

	internal EffortViewModel(ModelId model, ImmutableArray<string> levels, int index)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsStructNotInitialized(!levels.IsDefault);
		// The index must lie in 0 to Length − 1, which also rejects an empty level list.
		Guard.ThrowIf.Argument.OutOfRange(index, 0, levels.Length - 1);
		Model = model;
		Levels = levels;
		_index = index;
		// A dot is on when its position is below the index: with 4 levels and index 2, dots 0 and
		// 1 are on.
		Dots = levels.Select((_, dot) => new EffortDotViewModel(dot < index)).ToImmutableArray();
	}

	/// <summary>Возникает, когда уровень выбран присвоением <see cref="Index" />.</summary>
	internal event EventHandler? Chosen;

	/// <summary>Наибольший индекс уровня.</summary>
	public int Maximum => Levels.Length - 1;

	/// <summary>
	///     Индекс выбранного уровня в <see cref="Levels" />; присвоение, меняющее его,
	///     сообщает о выборе.
	/// </summary>
	public int Index
	{
		get => _index;
		set
		{
			Guard.ThrowIf.Argument.OutOfRange(value, 0, Maximum);
			// Chosen is raised only when the value actually changes; setting the current index
			// again is silent.
			if (Move(value))
			{
				Chosen?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	///     Название выбранного уровня, готовое к показу.
	/// </summary>
	public string LevelName
	{
		get
		{
			// A two-level list starting with "none" is shown as an off or on switch instead of by
			// level names.
			if (Levels.Length == 2 && string.Equals(Levels[0], "none", StringComparison.Ordinal))
			{
				return Index == 0 ? Strings.EffortNone : Strings.EffortOn;
			}

			return NameOf(Level);
		}
	}

	/// <summary>
	///     Точки набора, по одной на уровень из <see cref="Levels" />; светятся те, что
	///     ниже выбранного индекса.
	/// </summary>
	public ImmutableArray<EffortDotViewModel> Dots { get; }

	/// <summary>Модель, для которой выбирается уровень рассуждения.</summary>
	internal ModelId Model { get; }

	/// <summary>Уровни рассуждения модели по порядку.</summary>
	internal ImmutableArray<string> Levels { get; }

	/// <summary>
	///     Выбранный уровень.
	/// </summary>
	internal string Level => Levels[Index];

	/// <summary>
	///     Показывает уровень, не сообщая о выборе.
	/// </summary>
	internal void Show(int index)
	{
		Guard.ThrowIf.Argument.OutOfRange(index, 0, Maximum);
		// Updates dots and the label like Index does but never raises Chosen, so an external
		// update does not count as a user choice.
		Move(index);
	}

	protected override void FreeManagedResources()
	{
		foreach (EffortDotViewModel dot in Dots)
		{
			dot.Dispose();
		}
	}

	// Неизвестные уровни показываются как есть.
	static string NameOf(string level) => level switch
	{
		"none" => Strings.EffortNone,
		"minimal" => Strings.EffortMinimal,
		"low" => Strings.EffortLow,
		"medium" => Strings.EffortMedium,
		"high" => Strings.EffortHigh,
		"xhigh" => Strings.EffortXhigh,
		"max" => Strings.EffortMax,
		_ => level
	};

	// Единственная точка записи индекса: обновляет точки набора и подпись;
	// false — индекс не изменился.
	bool Move(int index)
	{
		// An unchanged index leaves the dots and the LevelName notification untouched.
		if (!SetProperty(ref _index, index))
		{
			return false;
		}

		for (int dot = 0; dot < Dots.Length; dot++)
		{
			Dots[dot].IsOn = dot < index;
		}

		// LevelName is computed from Index, so it has to be announced by hand whenever the index
		// changes.
		OnPropertyChanged(nameof(LevelName));
		return true;
	}
}
