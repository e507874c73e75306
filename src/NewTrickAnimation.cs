/*
 * Splash for a newly awarded trick. Init makes the canvas fully visible, shows the basic card mesh
 * instead of the silver one, sets the name and points labels, and loads the trick's card texture
 * asynchronously onto the card-face material.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex
{
    class NewTrickAnimation : SplashAnimation<TrickAward>
    {
        public GameObject card;
        public TextMeshProUGUI label;
        public TextMeshProUGUI points;
        public CanvasGroup canvasGroup;
        
        public MeshRenderer cardFace;
        public MeshRenderer basicCard;
        public MeshRenderer silverCard;

        public override void Init(TrickAward trickAward)
        {
            base.Init(trickAward);
            canvasGroup.alpha = 1;
            
            basicCard.enabled = true;
            silverCard.enabled = false;
            
            // The texture is applied later in the callback, so the face can briefly show the
            // texture it had before.
            ResourcesManager.LoadAsync(trickAward.Trick.CardTextureResource, 
            tex =>
            {
                cardFace.material.SetTexture(ShaderParams.mainTexture, 
                    (Texture2D) tex);
            });
            
            label.text = trickAward.Trick.LocalizedName;
            points.text = trickAward.Trick.Points.ToString();
        }
    }
}
