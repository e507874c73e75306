/*
 * Turns a finished Endless round into experience. When the meta round state reaches Finished and
 * the game is in Endless, the system counts the round's tricks, leaving out any scripted tutorial
 * tricks, and prices them with the experience config. It then creates one ExperienceChange entity,
 * which ExperienceBuffSystem and RefreshExperienceLabelSystem pick up.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.EntitasExtensions;
using UnityEngine;

namespace Zalvevex
{
    public class AddExperienceForRoundSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        GameConfig _config;

        public AddExperienceForRoundSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Outside Endless, a finished round awards nothing here.
            if (_contexts.meta.gameState.current != GameState.Endless)
            {
                return;
            }

            // Only one change entity is created per batch, however many finished-state entities
            // were collected.
            var expValue = CalculateExpValue();
            _contexts.meta.CreateEntity().AddExperienceChange(expValue);
        }

        protected int CalculateExpValue()
        {
            var trickCount = CalucalteNumberOfTricks();

            // A round with no tricks gives no experience at all, not even the perfect bonus.
            if (trickCount < 1)
            {
                return 0;
            }

            float baseExp = trickCount * _config.experienceConfig.expPerEndlessTrick;
            float bonusForPerfects = ((int) RoundManager.PerfectCount) * _config.experienceConfig.expBonusPerPerfectTrick;
            // This adds a bonus per block of tricks. With blocks of 4 and an amount of 10, 8
            // tricks give 8 / 4 * 10 = 20.
            float lenghtBonus = (trickCount / _config.experienceConfig.expLenghtBonusEveryTricks) *
                                        _config.experienceConfig.expLenghtBonusAmount;
            
            // The parts are summed as floats and rounded once. For example, 8 tricks at 5 each, 2
            // perfects at 3 each and the 20 above give 40 + 6 + 20 = 66.
            return Mathf.RoundToInt(baseExp + bonusForPerfects + lenghtBonus);
        }

        protected int CalucalteNumberOfTricks()
        {
            var result = RoundManager.TrickStatesDone.Value;
            if (_contexts.meta.hasNewTrickTutorial)
            {
                // Scripted tutorial tricks earn nothing: 12 tricks done with a 3-trick script
                // count as 9.
                result -= Common.Manager<SemiScriptedStrategy>.Instance.Script.tricks.Count;
            }
            // The count is clamped, so a script longer than the tricks done yields 0, which
            // CalculateExpValue turns into no experience.
            return Mathf.Max(0, result);
        }
    }
}
