// Stand-in for UnityEngine Light, Projector, Collider, QualitySettings, Gizmos and TouchScreenKeyboardType (the Unity engine is not available here): settings are kept; nothing is drawn.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Projector : Behaviour
    {
        public float orthographicSize { get; set; } = 10f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public static class QualitySettings
    {
        public static string[] names { get; set; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        private static int _level = 3;

        public static int GetQualityLevel() => _level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            _level = Mathf.Clamp(index, 0, names.Length - 1);
        }
    }

    // Gizmos are drawn only in the editor; here they draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
