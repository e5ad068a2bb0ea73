namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// What the user is asked to pick in a selection prompt.
    /// </summary>
    public enum RevitObjectType
    {
        Nothing,
        Element,
        PointOnElement,
        Edge,
        Face,
        LinkedElement
    }
}
