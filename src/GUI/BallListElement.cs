/*
 * Renders one ball entry in a scrolled list, showing its name, texture and mesh, and a rotator
 * flagged when that ball is equipped. A static RefreshRequest event links every live element, so a
 * click equips the ball and refreshes all entries, moving the equipped flag and the disabled
 * button. Clicking an unowned ball previews it and opens a confirm modal. When that modal closes,
 * the previous ball is equipped again unless the purchase succeeded.
 */
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class BallListElement : ScrolledListElement<BallAsset>
	{
		[SerializeField]
		protected TextMeshProUGUI _label;

        [SerializeField]
		protected Button _button;

		Material _material;
		MeshFilter _meshFilter;
		private BallRotator _rotator;

		static event System.Action RefreshRequest;

		protected void Awake()
		{
			_material = GetComponentInChildren<MeshRenderer>(true).material;
			_meshFilter = GetComponentInChildren<MeshFilter>(true);
			_rotator = GetComponentInChildren<BallRotator>(true);
			// Each instance joins the shared event here and leaves it in OnDestroy.
			RefreshRequest += Refresh;
		}

		protected void OnDestroy()
		{
			RefreshRequest -= Refresh;
		}

		public override void SetData(BallAsset data, Transform parentTransform)
		{
			base.SetData(data, parentTransform);
			Refresh();
		}

		private void Refresh() {
			// Elements that have no data or are inactive skip the refresh; SetData calls it again
			// once data arrives.
			if (DataCache == null || !gameObject.activeInHierarchy)
            {
				return;
			}

			_rotator.IsSelected = BallController.Instance.EquippedBall == DataCache;

			_label.text = DataCache.LocalizedName;

			// The equipped ball's button is disabled.
			_button.interactable = BallController.Instance.EquippedBall != DataCache;

			_material.mainTexture = (Texture2D)(object)ResourcesManager.Load(DataCache.MainTexturePath);
			_meshFilter.sharedMesh = ResourcesManager.LoadMesh(DataCache.MeshPath);

        }

		public override void Click()
		{
			// The previous ball is kept so the modal's close handler can restore it.
			var equipped = BallController.Instance.EquippedBall;
			BallController.Instance.Equip(DataCache);
			RefreshRequest();

			if (!DataCache.IsOwned)
			{
                ModalManager.PushWindow().Show(new BlurredModalParams
				{
                    Header = LocalizationManager.GetLocalizedText("Confirm_Buy"),
                    Content = string.Format(LocalizationManager.GetLocalizedText("Buy_Message"), DataCache.LocalizedName, DataCache.Price.coins, DataCache.Price.gems),
                    Position = TextAnchor.LowerCenter,
                    Pause = false,
                    CloseEnable = true,
                    OnClosed = () =>
                    {
                        if (!DataCache.IsOwned)
                        {
                            BallController.Instance.Equip(equipped);
                        }

                        RefreshRequest();
                    }
                },
                    new ButtonSetUp(
                        LocalizationManager.GetLocalizedText("OK"), 
                        () =>
                        {
                            // A failed Buy leaves the modal open and shows the in-app panel. A
                            // successful one closes the modal, and OnClosed then keeps the new
                            // ball because it is owned.
                            if (DataCache.Buy())
                            {
                                ModalManager.CloseCurrentModal();
                            }
                            else
                            {
                                InAppPanel.Show();
                            }
                        },
                        null, false, true, 15f), 
                    new ButtonSetUp(
                        LocalizationManager.GetLocalizedText("Cancel"),
                        null,
                        null, true, true, 15f));
            }
		}
	}
}
