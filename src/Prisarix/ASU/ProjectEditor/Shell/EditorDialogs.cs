/*
 * Shows the editor's message boxes and record-picking dialogs. Each call asks the owner function
 * for the current window, so dialogs attach to whatever window exists at that moment, or to none.
 * Record display and selection go through the data source.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

public class EditorDialogs : IEditorDialogs
{
    private readonly Func<Window?> _owner;

    public EditorDialogs(Func<Window?> owner, IDataSource dataSource)
    {
        Guard.ThrowIf.Argument.IsNull(owner);
        Guard.ThrowIf.Argument.IsNull(dataSource);
        _owner = owner;
        DataSource = dataSource;
    }

    protected IDataSource DataSource { get; }

    protected Window? Owner => _owner();

    public bool Confirm(string question)
    {
        Guard.ThrowIf.Argument.IsNull(question);
        // Only Yes counts as consent; No or closing the box gives false.
        return Show(question, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
    }

    public void ShowWarning(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Show(message, MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    public void ShowInDatabase(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        // Passes the record's runtime type and DbId to the data source.
        DataSource.UserSelect(record.GetType(), record.DbId);
    }

    public IDbObject? PickRecord(ImmutableArray<Type> tables, IDbObject? current = null)
    {
        // With a current record, its type and DbId are passed along with the tables. A null
        // selection, or an object that is not an IDbObject, yields null.
        var selected = current is null
            ? DataSource.UserSelect(tables.ToArray())
            : DataSource.UserSelect(tables.ToArray(), current.GetType(), current.DbId);
        return selected?.Object as IDbObject;
    }

    public int? AskInstanceCount(InstanceCountQuestion question)
    {
        Guard.ThrowIf.Argument.IsNull(question);
        var dialog = new InstanceCountDialog { Owner = Owner, DataContext = question };
        // Count is read only when ShowDialog returns true; a false or null result gives null.
        return dialog.ShowDialog() == true ? dialog.Count : null;
    }

    /// <summary>
    /// Restricts the choice to the single table typeof(T). The as cast turns a result of any other
    /// type into null.
    /// </summary>
    protected T? PickRecord<T>(IDbObject? current = null) where T : class
        => PickRecord(ImmutableArray.Create<Type>(typeof(T)), current) as T;

    /// <summary>
    /// Without an owner, the box is unowned and has an empty caption; with one, it is owned and
    /// uses the window's Title as its caption.
    /// </summary>
    private MessageBoxResult Show(string text, MessageBoxButton buttons, MessageBoxImage image)
    {
        var owner = Owner;
        return owner is null
            ? MessageBox.Show(text, string.Empty, buttons, image)
            : MessageBox.Show(owner, text, owner.Title, buttons, image);
    }
}
