/*
 * Handler signature taking the sender and search focus change arguments.
 */
namespace Prisarix.Data.Forms.WPF;

public delegate void SearchFocusChangedEventHandler(object sender, SearchFocusChangedEventArgs e);
