// Stand-in for the namespace LitJson: LitJson (a served NuGet package, but not referenced). src
// names it only in a using line, so this marker just makes the namespace exist.
namespace LitJson
{
    internal static class Marker
    {
    }
}
