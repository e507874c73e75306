/*
 * A ScriptableObject that lists weighted award entries. It is loaded from Resources under
 * "AwardsConfig" on first access and then cached in a static field. Each entry turns its class
 * name and amount into an Award through AwardUtils.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
    public class AwardsPackConfig : ScriptableObject
    {
        [SerializeField] protected List<AwardsPackElement> _awardPacks;
        
        public static AwardsPackConfig Instance
        {
            get
            {
                if (_awardsPackConfig == null)
                {
                    // If the asset is missing, Load returns null, so Instance yields null and
                    // tries the load again on the next access.
                    _awardsPackConfig = Resources.Load<AwardsPackConfig>("AwardsConfig");
                }

                return _awardsPackConfig;
            }
        }
        
        private static AwardsPackConfig _awardsPackConfig;
        
        public List<AwardsPackElement> Awards => _awardPacks;
    }
    
    [Serializable]
    public class AwardsPackElement
    {
        [SerializeField] public string type;

        [SerializeField] public int amount;

        /// <summary>
        /// A relative weight, summed against the other entries in AwardsPack.CreateAward.
        /// </summary>
        [SerializeField] public int probability;

        public Award GetAward(string reason)
        {
            return AwardUtils.CreateFromClassName(type, amount, reason);
        }
    }
}
