/*
 * Target selection: the FSM owner or a specified GameObject.
 */
namespace HutongGames.PlayMaker.Ecosystem.Utils
{
	public enum OwnerSelectionOptions
	{
		Owner,
		SpecifyGameObject
	}
}
