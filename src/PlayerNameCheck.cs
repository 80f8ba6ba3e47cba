/*
 * Loads the sensitive-name config, finds the name input text and the name-exists tip, and hides
 * that tip whenever the input changes.
 */
using UnityEngine;

public class PlayerNameCheck : SingletonMonoBehaviour<PlayerNameCheck>
{
	UnityEngine.UI.Text player_name;
	GameObject check_tips;
	public string temp_name = string.Empty;

	void Start () 
	{
		ConfigDataManager.GetInstance().loadSensitiveNameConfig();
		player_name = transform.Find ("wanjiashurulan/mingzishurukuang/Text").GetComponent<UnityEngine.UI.Text> ();
		check_tips = transform.Find ("wanjiashurulan/Text_Name_Exists").gameObject;
	}

	void Update () {
		// temp_name holds the name the tip applied to, so any edit to the input hides the tip.
		if (player_name.text != temp_name) 
		{
			check_tips.SetActive (false);
		} 
	}

	// 场景卸载
	protected override void OnDestroy()
	{
		// Drops the sensitive-name data loaded in Start.
		Global.GetInstance().d_sensitivename_infos.Clear ();
	}
}
