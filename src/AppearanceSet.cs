/*
 * Groups one body, torso, legs, feet and hair asset into a starting outfit whose sex follows its
 * body. Equip hands each piece to AppearanceManager, where each replaces its category and raises
 * ItemEquipped.
 */
using UnityEngine;

namespace Zalvevex
{
    public class AppearanceSet : ScriptableObject
    {
        public BodyAsset body;
        public ClothAsset torso;
        public ClothAsset legs;
        public ClothAsset feet;
        public HairAsset hair;

        public bool IsMale
        {
            get { return body.IsMale; }
        }

        public string LocalizedName
        {
            get { return body.LocalizedName; }
        }

        public void Equip()
        {
            AppearanceManager.Instance.Equip(body);
            AppearanceManager.Instance.Equip(torso);
            AppearanceManager.Instance.Equip(legs);
            AppearanceManager.Instance.Equip(feet);
            AppearanceManager.Instance.Equip(hair);
        }
    }
}
