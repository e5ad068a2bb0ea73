namespace Prisarix.SCS
{
    /// <summary>
    /// A free text element placed on an SCS drawing, as the text element factory hands it out.
    /// </summary>
    public interface IScsTextElement
    {
    }
}
