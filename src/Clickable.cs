/*
 * Forwards each pointer click on this object to the clicked delegate, if one is set, passing the
 * event data along.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalvevex
{
    public class Clickable : MonoBehaviour, IPointerClickHandler
    {
        public Action<PointerEventData> clicked;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (clicked != null)
                clicked(eventData);
        }
    }
}
