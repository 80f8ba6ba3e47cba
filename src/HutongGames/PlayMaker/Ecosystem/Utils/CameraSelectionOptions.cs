/*
 * Where a helper gets its camera: main, owner, or a chosen object.
 */
namespace HutongGames.PlayMaker.Ecosystem.Utils
{
	public enum CameraSelectionOptions
	{
		MainCamera,
		Owner,
		SpecifyGameObject
	}
}
