/*
 * Shows a team's name, league, points and stars, and animates the change from an old score to a
 * new one. LoadView(old, new) first draws the old state, then picks one animation by comparing
 * league ids and star counts. Star gains run through GainStars, which adds one star per
 * _starsDelay and then calls _gainStarsAnimationFinished. Init lazily caches the star images, rank
 * transform and particle transform the animations use, so it must run before SetStars or any
 * animation.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Zalvevex.Common;
using Zalvevex.Http;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Timer = Zalvevex.Common.Timer;

namespace Zalvevex.GUI
{
    public class TeamSummaryPanel : MonoBehaviour
    {
        [SerializeField] protected int _maxStarsCount;
        [SerializeField] protected TextMeshProUGUI _teamName;
        [SerializeField] protected TextMeshProUGUI _rank;
        [SerializeField] protected TextMeshProUGUI _score;
        [SerializeField] protected float _starsDelay = 1.2f;
        [SerializeField] protected List<Transform> _starsToGet;
        [SerializeField]protected ParticleSystem _starsParticle;


        private bool _firstBonusStarAwarded;
        /// <summary>
        /// Called when GainStars has no stars left to add; it does nothing by default and is
        /// replaced only for the lower-league-id sequence.
        /// </summary>
        private event Action _gainStarsAnimationFinished = () => { };
        /// <summary>
        /// Holds one image per entry of _starsToGet, in the same order, so a single star index
        /// addresses both lists.
        /// </summary>
        private List<Image> _starsWonImages = null;
        private Transform _rankTransform = null;
        private Transform _particleTransform = null;
        private GameObject _gameObject = null;
        private bool _gameObjectIsCached;

        private void HideAll()
        {
            _teamName.Hide();
            _rank.Hide();
            _score.Hide();

            Init();
        }

        private void ShowAll()
        {
            _teamName.Show();
            _rank.Show();
            _score.Show();
        }

        public void LoadView(TeamScore score)
        {
            Init();

            // A null score hides the texts, but the panel itself is still shown.
            if (score != null)
            {
                ShowAll();
                _teamName.text = score.TeamName;
                SetStars(score.Stars, score.MaxStars);
                _rank.text = score.LeagueId.ToString();
                _score.SetText("{0}<sprite name=\"Point\">", score.Score);
            }
            else
            {
                HideAll();
            }
            
            this.Show();
        }
        public void LoadView(TeamScore oldScore, TeamScore newScore)
        {
            // Draws the old score first so every animation starts from it; both scores must be
            // non-null because their fields are read directly.
            LoadView(oldScore);

            if (newScore.LeagueId < oldScore.LeagueId)
            {
                // New league id lower than the old: stars first fill from oldScore.Stars up to
                // oldScore.MaxStars, and only then does this callback empty the stars, swap the
                // rank after 0.3 seconds and gain the new stars after 0.6 seconds.
                _gainStarsAnimationFinished = () =>
                {
                    SetStars(0, newScore.MaxStars);
                    Timer.InvokeDelayed(0.3f, () =>
                    {
                        _rank.text = newScore.LeagueId.ToString();
                        _rankTransform.DOScale(0f, 0.8f).From().SetEase(Ease.OutElastic);
                        _particleTransform.position = _rankTransform.position;
                        _starsParticle.Play();
                    });
                    
                    Timer.InvokeDelayed(0.6f,
                        () =>
                        {
                            // Reset before the second GainStars run so that its end does not start
                            // this sequence again.
                            _gainStarsAnimationFinished = () => { };
                            GainStars(0, newScore.Stars);
                        });
                };

                Timer.InvokeDelayed(_starsDelay, () => { GainStars(oldScore.Stars, oldScore.MaxStars); });
            }
            else if (newScore.LeagueId > oldScore.LeagueId)
            {
                // New league id higher: the old stars fade out and the rank changes after
                // _starsDelay, then the new stars fade in 0.3 seconds later, without the per-star
                // gain animation.
                Timer.InvokeDelayed(_starsDelay, () =>
                {
                    for (int i = 0; i < oldScore.Stars; i++)
                    {
                        _starsWonImages[i].DOFade(0f, 0.3f);
                    }

                    _rank.text = newScore.LeagueId.ToString();
                    _rankTransform.DOScale(0.8f, 0.5f).From().SetEase(Ease.OutBack);
                });
                Timer.InvokeDelayed(_starsDelay + 0.3f, () => 
                {
                    for (int i = 0; i < newScore.Stars; i++)
                    {
                        _starsWonImages[i].DOFade(1f, 0.3f);
                    }
                });
            }
            else if (oldScore.Stars > newScore.Stars)
            {
                // Same league with fewer stars: only the image of the highest old star fades out,
                // for example index 2 when the old count was 3.
                _starsWonImages[oldScore.Stars-1].DOFade(0.0f, 0.7f).SetDelay(_starsDelay);
            }
            else if (newScore.Stars > 0)
            {
                // Same league otherwise; when the counts are equal, GainStars adds nothing and
                // goes straight to the callback.
                Timer.InvokeDelayed(_starsDelay, () => { GainStars(oldScore.Stars, newScore.Stars); });
            }
        }

        private void GainStars(int oldScore, int newScore)
        {
            // Each call lights star oldScore and schedules the next one after _starsDelay; going
            // from 1 to 3 stars lights indexes 1 and 2, then runs the callback.
            if (oldScore < newScore)
            {
                var gainedStar = _starsToGet[oldScore];
                gainedStar.DOScale(0f, 0.8f).From().SetEase(Ease.OutElastic);
                _starsWonImages[oldScore].DOFade(1f, 0.5f);
                _particleTransform.localPosition = gainedStar.localPosition;
                _starsParticle.Play();
                
                Timer.InvokeDelayed(_starsDelay, () => { GainStars(oldScore + 1, newScore); });
            }
            else
            {
                _gainStarsAnimationFinished();
            }
        }

        void SetStars(int enabled, int max)
        {
            for (int i = 0; i < _starsWonImages.Count; i++)
            {
                // Unearned stars stay in place with alpha zero, and star slots from index max
                // onward are deactivated.
                _starsWonImages[i].color = (i < enabled ? Color.white : new Color(1f, 1f, 1f, 0f));
            }

            for (int i = 0; i < _starsToGet.Count; i++)
            {
                _starsToGet[i].gameObject.SetActive(i < max);
            }
        }
        
        private void Init()
        {
            var go = gameObjectCached;
            if( _starsWonImages == null)
            {
                _starsWonImages = new List<Image>();
                foreach (var star in _starsToGet)
                {
                    _starsWonImages.Add( star.GetChild( 0 ).GetComponent<Image>() );
                }
            }

            if (_rankTransform == null)
            {
                _rankTransform = _rank.transform;
            }

            if (_particleTransform == null && _starsParticle != null)
            {
                _particleTransform = _starsParticle.transform;
            }
        }
        
        public GameObject gameObjectCached
        {
            get
            {
                if( _gameObjectIsCached == false )
                {
                    _gameObject = gameObject;
                    _gameObjectIsCached = true;
                }
                return _gameObject;
            }
        }
    }
}
