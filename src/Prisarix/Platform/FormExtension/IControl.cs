/*
 * Toolkit-neutral view of a control: position, size, name, text, enabled and visible state, show
 * and hide, and a parent that can only be set.
 */
using System.Drawing;


namespace Prisarix.Platform.FormExtension;

public interface IControl
{
	Point Location { get; set; }
	Size Size { get; set; }
	string Name { get; set; }
	string Text { get; set; }
	bool Enabled { get; set; }
	bool Visible { get; set; }
	void Show();
	void Hide();
	object ParentControl { set; }
}
