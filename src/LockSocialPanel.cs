/*
 * This Unity view covers the social panel with a lock overlay until the player reaches the
 * configured level. Injection registers it as a UI entity and as a network status listener. It
 * also fills the level texts, refills them on each language change, and builds a reusable tween
 * that plays on every click. Open and Close record the requested state and apply it, and network
 * status changes reapply that recorded state. The overlay is swapped through two CanvasGroups
 * rather than by activating objects.
 */
using DG.Tweening;
using Zalvevex.Common;
using Zalvevex.Network;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class LockSocialPanel : MonoBehaviour, INetworkStatusListener, Zalvevex.IView, Zalvevex.IPanelView  {

  public GameObject _socialPanel;
  public Transform _icon; 
  public TextMeshProUGUI _levelValue; 
  public TextMeshProUGUI _levelDescription;
  private Contexts _contexts;
  private Sequence _seq;
  private Zalvevex.LockSocialPanelConfig _config;
  private const string LOCK_SOCIAL_PANEL_DESCRIPTION = "LOCK_SOCIAL_PANEL_DESCRIPTION";
  private CanvasGroup _socialPanelGroup;
  private CanvasGroup _lockSocialPanelGroup;
  private bool _isOpen;
  [Inject]
  public void Inject(Contexts contexts, Zalvevex.GameConfig config)
  {
    // Both objects must carry a CanvasGroup, because ShowLock writes to each of them.
    _socialPanelGroup = _socialPanel.GetComponent<CanvasGroup>();    
    _lockSocialPanelGroup = GetComponent<CanvasGroup>();

    _contexts = contexts;
    contexts.meta.CreateEntity().AddNetworkStatusListener(this);    
    _config = config.lockSocialPanelConfig;
    _levelValue.text = config.lockSocialPanelConfig.unlockLevel.ToString();
    // The handler is removed in OnDestroy so the static event never calls into a destroyed view.
    LocalizationManager.OnLanguageChange += SetupText;    
    SetupText();
    RegisterView();
    CreateTween();
    AttachButtonCallback();
  }

  private void RegisterView()
  {
    _contexts.ui.CreateEntity().AddLockSocialPanelPanel(this);
  }

  private void CreateTween()
  {
    // The sequence is built once with auto-kill off and left paused, so Restart can replay it on
    // every click.
    _seq = DOTween.Sequence();
    _seq.Insert(0,_icon.DOShakePosition(0.9f, 8f, 10, 90, false));
    // The text turns red and back in two yoyo loops while the icon shakes, since both are inserted
    // at time 0.
    _seq.Insert(0,_levelValue.DOColor(Color.red, 0.4f).SetLoops(2, LoopType.Yoyo));
    _seq.SetAutoKill(false).Pause();
  }

  private void AttachButtonCallback()
  {
      Button button = GetComponent<Button>();
      button.onClick.AddListener( () => Clicked() );
  }
	
  private void Clicked()
  {
    _seq.Restart();
  }

  private void ShowLock(bool show)
  {
    // With show set to true, the social panel becomes invisible and stops taking input, and the
    // lock overlay becomes visible and takes clicks; false reverses this.
    _socialPanelGroup.alpha = show ? 0 : 1;
    _socialPanelGroup.blocksRaycasts = !show;

    _lockSocialPanelGroup.alpha = show ? 1 : 0;
    _lockSocialPanelGroup.blocksRaycasts = show;
  }

  public void Open()
  {    
    _isOpen = true;
    // The lock is drawn only when this object is active in the hierarchy; otherwise the social
    // panel stays visible.
    ShowLock(this.gameObject.activeInHierarchy);
  }  

  public void Close()
  {
    _isOpen = false;
    ShowLock(false);
  }

  private void SetupText()
  {
    _levelDescription.text = string.Format(LocalizationManager.GetLocalizedText(LOCK_SOCIAL_PANEL_DESCRIPTION), _config.unlockLevel);    
  }

  private void OnDestroy()
  {
    LocalizationManager.OnLanguageChange -= SetupText;
  }

  public void NetworkStatusChanged(NetworkStatus current)
  {    
    // The new status is not inspected; the last Open or Close state is simply reapplied.
    ShowLock(_isOpen);
  }  
}
