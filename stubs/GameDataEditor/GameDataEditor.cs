// Stand-in for the game-data editor package, which the scripts only name in a `using`: an empty namespace.
namespace GameDataEditor
{
    // A namespace exists only through a type in it; this placeholder holds nothing.
    internal static class Placeholder
    {
    }
}
