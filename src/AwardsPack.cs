/*
 * An award that, when shown, plays a pack splash and then shows one award drawn from the
 * AwardsPackConfig list, weighted by each entry's probability. The draw runs in the constructor
 * and runs again lazily if its result is null. randomIndex is static, so it holds the index chosen
 * by the most recent draw of any pack, or -1 when the list was empty.
 */
using UnityEngine;

namespace Zalvevex
{
    [System.Serializable]
    class AwardsPack : Award
    {
        [SerializeField] public const int packSize = 1;

        private static int randomIndex = -1;

        public AwardsPack(string reason)
            : base(reason)
        {
            CreateAward();
        }

        public int RandomIndex
        {
            get { return randomIndex; }
        }

        public Award RandomAwardPack { get; private set; }

        protected void CreateAward()
        {
            AwardsPackConfig config = AwardsPackConfig.Instance;
            if (config.Awards.Count == 0)
            {
                randomIndex = -1;
                RandomAwardPack = null;
                return;
            }

            int sum = 0;
            for (int i = 0; i < config.Awards.Count; i++)
            {
                sum += config.Awards[i].probability;
            }

            // Range on ints excludes its upper bound. With weights 3 and 1 the sum is 4: a roll of
            // 0 to 2 goes negative on the first entry, and a roll of 3 reaches 0 there and then -1
            // on the second.
            int index = UnityEngine.Random.Range(0, sum);
            for (int i = 0; i < config.Awards.Count; i++)
            {
                index -= config.Awards[i].probability;
                if (index < 0)
                {
                    randomIndex = i;
                    RandomAwardPack = config.Awards[i].GetAward(_reason);
                    return;
                }
            }

            // This is reached only when no subtraction went negative. For example, if every weight
            // is 0, then Range(0,0) returns 0 and the last entry is chosen.
            randomIndex = config.Awards.Count-1;
            RandomAwardPack = config.Awards[config.Awards.Count - 1].GetAward(_reason);
        }

        protected Award RandomAward()
        {
            if (RandomAwardPack == null)
            {
                CreateAward();
            }

            return RandomAwardPack;
        }

        public override void Double()
        {
        }
        
        public override void Show(System.Action callback = null)
        {
            SplashAnimation<string>.CreateAndStart<SplashAnimationString>(ShrekinhioAlertManager.Instance.awardsPackAnimationPrefab,
                ToString(),
                () =>
                {
                    OpenPack(callback);
                });
        }

        private void OpenPack(System.Action callback)
        {
            // Runs packSize times and passes the same callback to every alert it shows.
            for (int i = 0; i < packSize; i++)
                ShrekinhioAlertManager.Instance.ShowAlert(RandomAward(), callback);
        }
    }
}
