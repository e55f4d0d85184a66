// Stand-in for the standard assets' image effects, which the scripts only name in a `using`: an empty namespace.
namespace UnityStandardAssets.ImageEffects
{
    // A namespace exists only through a type in it; this placeholder holds nothing.
    internal static class Placeholder
    {
    }
}
