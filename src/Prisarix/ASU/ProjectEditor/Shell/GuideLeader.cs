using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Указка выноски, соединяющая прямоугольник и плашку.
/// </summary>
public readonly record struct GuideLeader(Point From, Point To);
