/*
 * Handler signature taking the sender and search property change arguments.
 */
namespace Prisarix.Data.Forms.WPF;

public delegate void SearchPropertyChangedEventHandler(object sender, SearchPropertyChangedEventArgs e);
