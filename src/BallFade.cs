/*
 * After each finished round, waits delay seconds and then until the kicker stops moving before
 * fading the ball back in. The subscription is made in Awake and dropped on destroy or on game
 * restart.
 */
using System.Collections;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class BallFade : MonoBehaviour, IGameRestart
    {
        public float delay = 1.5f;
        
        private void Awake()
        {
            RoundManager.Finished.Add(HandleRoundFinish);
        }

        public void OnGameRestart()
        {
	        // Reuses the OnDestroy unsubscribe, so no handler survives a restart.
	        OnDestroy();
        }

        private void OnDestroy()
        {
            RoundManager.Finished.Remove(HandleRoundFinish);
        }

        private void HandleRoundFinish()
        {
            StartCoroutine(Coroutine());
        }

        private IEnumerator Coroutine()
        {
	        yield return new WaitForSeconds(delay);
            yield return new WaitWhile(() => Manager<KickerController>.Instance.IsMoving);
            BallController.Instance.FadeIn();
        }
    }
}
