namespace Prisarix.AgentChat.Presentation.Picker;

/// <summary>
///     Одна точка набора уровней рассуждения.
/// </summary>
internal sealed class EffortDotViewModel : ViewModel
{
	bool _isOn;

	// Точки создаёт набор уровней рассуждения.
	internal EffortDotViewModel(bool isOn)
	{
		// Set directly, not through IsOn, so no change is raised during construction.
		_isOn = isOn;
	}

	/// <summary>
	///     Светится ли точка: выбранный индекс выше её. Изменяемо лишь набором, не снаружи.
	/// </summary>
	public bool IsOn
	{
		get => _isOn;
		internal set => SetProperty(ref _isOn, value);
	}
}
