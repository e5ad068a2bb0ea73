/*
 * Saves and restores a WPF window's normal bounds and maximized flag as a small XML file of left,
 * top, width, height and maximized elements. Load returns true only when all four bounds are
 * present and usable, which MainWindow uses to switch the startup location to manual; read, access
 * and parse errors are traced and treated as no saved placement. Save writes nothing when the
 * bounds are unusable, leaving any earlier file in place.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Prisarix.Common.Guard;

namespace Prisarix.Studio.UI.Forms
{
	internal static class WindowPlacement
	{
		public static bool Load(Window window, string path)
		{
			Guard.ThrowIf.Argument.IsNull(window, nameof(window));
			Guard.ThrowIf.Argument.IsNull(path, nameof(path));

			if (!File.Exists(path))
			{
				return false;
			}

			try
			{
				XElement root = XDocument.Load(path).Root;
				if (root is null)
				{
					return false;
				}

				// Maximized is applied before the bounds check, so it takes effect even when the
				// bounds are rejected; a missing element reads as null and gives Normal.
				window.WindowState = (bool?)root.Element(Maximized) == true
					? WindowState.Maximized
					: WindowState.Normal;
				// Missing values become NaN and negative sizes are clamped to 0, both then
				// rejected by IsUsable; width -5 becomes 0 and Load returns false. Malformed
				// numbers throw FormatException, caught below.
				var bounds = new Rect(
					Read(root, Left),
					Read(root, Top),
					Math.Max(0, Read(root, Width)),
					Math.Max(0, Read(root, Height)));
				if (!IsUsable(bounds))
				{
					return false;
				}

				window.Left = bounds.Left;
				window.Top = bounds.Top;
				window.Width = bounds.Width;
				window.Height = bounds.Height;
				return true;
			}
			catch (Exception exception)
				when (
					(exception is IOException) ||
					(exception is UnauthorizedAccessException) ||
					(exception is FormatException) ||
					(exception is XmlException))
			{
				Trace.WriteLine("Window placement " + path + " is not read: " + exception.Message);
				return false;
			}
		}


		public static void Save(Window window, string path)
		{
			Guard.ThrowIf.Argument.IsNull(window, nameof(window));
			Guard.ThrowIf.Argument.IsNull(path, nameof(path));

			// For a maximized or minimized window RestoreBounds holds the normal-state rectangle,
			// so that size is stored instead of the current one.
			Rect bounds = window.WindowState != WindowState.Normal && !window.RestoreBounds.IsEmpty
				? window.RestoreBounds
				: new Rect(window.Left, window.Top, window.Width, window.Height);
			if (!IsUsable(bounds))
			{
				return;
			}

			var root = new XElement(
				Root,
				new XElement(Left, bounds.Left),
				new XElement(Top, bounds.Top),
				new XElement(Width, bounds.Width),
				new XElement(Height, bounds.Height),
				new XElement(Maximized, window.WindowState == WindowState.Maximized));
			SettingsFile.Write(path, root.Save);
		}


		private static double Read(XElement root, string name)
		{
			return (double?)root.Element(name) ?? double.NaN;
		}


		/// <summary>
		/// Left and Top only need to be numbers; width and height must be positive and finite.
		/// </summary>
		private static bool IsUsable(Rect bounds)
		{
			return !double.IsNaN(bounds.Left)
				&& !double.IsNaN(bounds.Top)
				&& (bounds.Width > 0)
				&& (bounds.Height > 0)
				&& !double.IsInfinity(bounds.Width)
				&& !double.IsInfinity(bounds.Height);
		}


		private const string Root = "placement";
		private const string Left = "left";
		private const string Top = "top";
		private const string Width = "width";
		private const string Height = "height";
		private const string Maximized = "maximized";
	}
}
