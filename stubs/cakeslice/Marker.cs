// Stand-in for the namespace cakeslice: cakeslice (the outline effect asset). src names it only in
// a using line, so this marker just makes the namespace exist.
namespace cakeslice
{
    internal static class Marker
    {
    }
}
