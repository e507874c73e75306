/// <summary>
/// Systems base whose constructors ignore the name and add no systems.
/// </summary>
public class Feature : Entitas.Systems {

    public Feature(string name) {
    }

    public Feature() {
    }
}
