/*
 * Event data type that carries no values; only its type tells handlers apart.
 */
using System;

namespace Prisarix.Studio.WPF.TreeControl.ViewModel;

public sealed class DeepRefreshEventArgs : EventArgs
{}
