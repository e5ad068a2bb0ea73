/*
 * A marker's named value with an id; it prints as its name.
 */
namespace Prisarix.CAE.Model.Markers {
  public class MarkerValue {
    public string Name { get; set; }

    public int Id { get; set; }

    public override string ToString() {
      return Name;
    }
  }
}
