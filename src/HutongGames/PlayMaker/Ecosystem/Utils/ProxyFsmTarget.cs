/*
 * Which FSM a proxy targets: owner, object, or specific component.
 */
namespace HutongGames.PlayMaker.Ecosystem.Utils
{
	public enum ProxyFsmTarget
	{
		Owner,
		GameObject,
		FsmComponent
	}
}
