/*
 * Dialog for picking frame settings from a list of frame names. OK closes with DialogResult true
 * and Cancel with false.
 */
using System.Collections.Generic;
using System.Windows;

namespace Prisarix.Acad.Frame;

public partial class FrameSettingWindow
{
	public FrameSettingWindow()
	{
		// Leaves Settings null and Frames empty.
		Frames = [];
		InitializeComponent();
	}

	public FrameSettingWindow(List<string> frames, FrameSettings settings)
	{
		// Keeps the caller's list instance rather than a copy.
		Frames = frames;
		Settings = settings;
		InitializeComponent();
	}

	public FrameSettings Settings { get; private set; }

	public List<string> Frames { get; }

	private void ButtonOkClick(object sender, RoutedEventArgs e)
	{
		DialogResult = true;
		Close();
	}

	private void ButtonCancelClick(object sender, RoutedEventArgs e)
	{
		DialogResult = false;
		Close();
	}
}
