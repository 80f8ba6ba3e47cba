using ProtoBuf;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using game.scene;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
			StartCoroutine(loadScene());

    }

    IEnumerator loadScene()
    {
			// When loadName is null nothing is loaded and the current scene stays.
			if (Global.GetInstance().loadName!=null) {
				yield return SceneManager.LoadSceneAsync(Global.GetInstance().loadName);
			}
	
	}
    // Update is called once per frame
    void Update()
    {

    }
}
