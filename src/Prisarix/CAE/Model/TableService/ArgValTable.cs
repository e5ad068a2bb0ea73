/*
 * Table of argument-value records; subclasses define how GetValue finds a value for an argument.
 */
namespace Prisarix.CAE.Model.TableService {
  public abstract class ArgValTable<A, V, R> : BaseTable<A, V, R> where R : ArgValRecord<A, V>, new() {
    public abstract V GetValue(A a);

    public void AddArgValue(A arg, V val) {
      var r = new R() { Argument = arg, ArgValue = val };
      RecordList.Add(r);
    }

    /// <summary>
    /// Args and Values are rebuilt from RecordList on every read, in record order, so the same
    /// index in both lists belongs to one record.
    /// </summary>
    public override System.Collections.Generic.List<A> Args {
      get {
        var args = new System.Collections.Generic.List<A>();
        foreach (var record in RecordList) {
          args.Add(record.Argument);
        }
        return args;
      }
    }

    public override System.Collections.Generic.List<V> Values {
      get {
        var values = new System.Collections.Generic.List<V>();
        foreach (var record in RecordList) {
          values.Add(record.ArgValue);
        }
        return values;
      }
    }

    public bool IsInterpolate { get; set; }
  }
}
