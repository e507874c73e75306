/*
 * A ScriptableObject that describes a ball: texture and mesh resource paths, an unlock level and
 * buff entries. Inject must supply the BuffFactory before Init runs. Init wraps the asset in a
 * durable item, grants it when it is free and creates one buff instance per entry. SetEquipped
 * then activates or deactivates those buffs. Id, price and ownership all read the item, so they
 * only work after Init.
 */
using System;
using System.Collections.Generic;
using Zalvevex.Common.PropertyDrawers;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    [Serializable]
    public class BallAsset : ScriptableObject
    {
        [SerializeField] [Resource(typeof(Texture2D))]
        protected string _textureResource;

        [SerializeField] [Resource(typeof(Mesh))]
        protected string _meshResource;

        [SerializeField] protected int _unlocksAtLevel;

        [HideInInspector] [SerializeField] protected List<BuffEntry> _buffs;
        
        public const string idPrefix = "Ball.";
        private GenericDurableItem _item;
        private List<BuffBase> _buffInstances;
        private bool _isEquipped;
        private BuffFactory _buffFactory;

        public string Id => _item.ItemId;

        [Inject]
        private void Inject(BuffFactory buffFactory)
        {
            _buffFactory = buffFactory;
        }

        public void Init()
        {
            _isEquipped = false;
            // An asset named "Red" gets the item id "Ball.Red".
            _item = new GenericDurableItem(idPrefix + name);
            // A free ball that is not yet owned becomes owned here, so it never needs buying.
            if (Price.IsFree && !IsOwned)
            {
	            _item.SetOwned(true);
            }

            _buffInstances = new List<BuffBase>();
            foreach (var buff in _buffs)
            {
                _buffInstances.Add(_buffFactory.Create(buff));
            }
        }

        public List<BuffEntry> Buffs => _buffs;

        public void SetEquipped(bool isEquipped)
        {
            // Buffs are toggled only when the state changes, so calling twice with true activates
            // them once.
            if (isEquipped != _isEquipped)
            {
                foreach (var buffInstance in _buffInstances)
                {
                    if (isEquipped)
                    {
                        buffInstance.Activate();
                    }
                    else
                    {
                        buffInstance.Deactivate();
                    }
                }
            }
            _isEquipped = isEquipped;
        }

        public int UnlocksAtLevel => _unlocksAtLevel;

        public bool Buy()
        {
            return _item.Buy();
        }

        public void SetOwned()
        {
            _item.SetOwned(true);
        }

        public bool IsOwned => _item.IsOwned;

        public Price Price => _item.GetPrice();

        public string LocalizedName => _item.LocalizedName;
        public string MainTexturePath => _textureResource;
        public string MeshPath => _meshResource;
    }
}
