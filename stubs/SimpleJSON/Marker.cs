// Stand-in for the namespace SimpleJSON: SimpleJSON (a JSON plugin). src names it only in a using
// line, so this marker just makes the namespace exist.
namespace SimpleJSON
{
    internal static class Marker
    {
    }
}
