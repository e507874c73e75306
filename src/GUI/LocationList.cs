/*
 * Scrolled list that fills itself at Start from the location manager's Locations collection.
 */
using Locations = Zalvevex.Common.LocationManager;
using Zalvevex.Common.GUI;

namespace Zalvevex.GUI
{
    public class LocationList : ScrolledList<Location, LocationUIElement>
    {
        protected override void Start()
        {
            LoadView(Locations.Locations);
        }
    }
}
