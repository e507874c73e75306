// Stand-in for UnityEngine.EventSystems.EventSystem/UIBehaviour (the Unity engine is not available here): keeps the current system and selection.
namespace UnityEngine.EventSystems
{
    // Base of the UI components.
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        protected virtual void OnEnable()
        {
            current = this;
        }

        protected virtual void OnDisable()
        {
            if (current == this) current = null;
        }
    }
}

namespace UnityEngine.EventSystems
{
    // Base of the raycasters; no raycasts are run here.
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
