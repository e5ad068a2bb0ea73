using Prisarix.CAE.IFaces;

namespace Prisarix.Heating.Nets.Module
{
    /// <summary>
    /// Converts the pipe systems of a drawing made by an older version to the current heating
    /// systems; the heating add-in runs it once when a drawing is opened.
    /// </summary>
    public interface IHtTubeSystemsConverter : ISimpleConverter
    {
    }
}
