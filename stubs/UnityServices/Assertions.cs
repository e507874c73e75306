// Stand-in for the namespace UnityEngine.Assertions (the Unity engine is not available here): src
// names it only in using lines, so this marker just makes the namespace exist.
namespace UnityEngine.Assertions
{
    internal static class Marker
    {
    }
}
