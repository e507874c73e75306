/*
 * Team list sources: Friends as 0, Random as 1 and SearchResults as 2.
 */
namespace Zalvevex.GUI
{
    public enum TeamsSourceType
    {
        Friends,
        Random,
        SearchResults
    }
}
