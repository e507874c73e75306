/*
 * Button that asks the UI to open the AR reposition panel by setting flagOpenRepositionPanel, and
 * that is visible only while AR is on. It caches its GameObject at injection. Start then hooks the
 * click, registers with ARService, and hides the button until ARStateChanged reports true.
 */
namespace Zalvevex.GUI
{
    using UnityEngine;
    using UnityEngine.UI;

    using Zenject;

    using Zalvevex.AR;

    using Entitas;

    public class RepositionARButton : MonoBehaviour, IARListener
    {
        #region Private properties

        Contexts _contexts;

        GameObject _gameObject;

        [Inject]
        ARService _service;

        #endregion

        #region Injection
        [Inject]
        void Init(Contexts contexts)
        {
            _contexts = contexts;
            // Start and ARStateChanged use this cached reference, so injection must run before
            // Start.
            _gameObject = gameObject;
        }
        #endregion

        #region Unity Events

        public void Start()
        {
            GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Click);

            _service.AddARListener(this);

            _gameObject.SetActive(false);
        }
        #endregion

        #region Public methods

        public virtual void Click()
        {
            _contexts.ui.flagOpenRepositionPanel = true;
        }
        #endregion

        #region IARListener implementation

        public void ARStateChanged(bool newValue)
        {
            _gameObject.SetActive(newValue);
        }

        #endregion
    }
}
