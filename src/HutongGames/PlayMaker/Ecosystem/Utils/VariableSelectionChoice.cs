/*
 * Variable types a selection can be limited to; Any allows all.
 */
namespace HutongGames.PlayMaker.Ecosystem.Utils
{
	public enum VariableSelectionChoice
	{
		Any,
		Float,
		Int,
		Bool,
		GameObject,
		String,
		Vector2,
		Vector3,
		Color,
		Rect,
		Material,
		Texture,
		Quaternion,
		Object,
		Array,
		Enum
	}
}
