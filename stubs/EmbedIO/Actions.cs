// Stand-in for EmbedIO's EmbedIO.Actions namespace, written for this project with only the members
// the program calls: the program imports the namespace but uses nothing from it, so it holds only
// this internal placeholder, which makes the namespace exist for `using EmbedIO.Actions;`.
namespace EmbedIO.Actions
{
    internal static class NamespacePlaceholder
    {
    }
}
