/*
 * Where a proxy sends events: owner, object, broadcast, or FSM component.
 */
namespace HutongGames.PlayMaker.Ecosystem.Utils
{
	public enum ProxyEventTarget
	{
		Owner,
		GameObject,
		BroadCastAll,
		FsmComponent
	}
}
