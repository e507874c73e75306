/// <summary>
/// Saves the meta component selected by GetComponentIDX under "tbs.playerTotalRoundsCounter", the
/// same key that InitPlayerTotalRoundsCounterSystem reads at startup.
/// </summary>
public class SavePlayerTotalRoundsCounterSystem : Zalvevex.SaveComponentSystem<MetaEntity>
{
	public SavePlayerTotalRoundsCounterSystem(Contexts contexts) : base(contexts, contexts.meta, "tbs.playerTotalRoundsCounter")
	{
	}

	protected override int GetComponentIDX()
	{
		return 59;
	}
}
