/*
 * Where a proxy finds variables: owner, object, globals, or FSM component.
 */
namespace HutongGames.PlayMaker.Ecosystem.Utils
{
	public enum ProxyFsmVariableTarget
	{
		Owner,
		GameObject,
		GlobalVariable,
		FsmComponent
	}
}
