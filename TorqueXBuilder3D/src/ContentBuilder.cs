namespace TorqueXBuilder3D
{
    /// <summary>
    /// Builds a project's content. Only FormMain's field names it; the build runs through
    /// MSBuild in FormMain itself.
    /// </summary>
    internal class ContentBuilder
    {
    }
}
