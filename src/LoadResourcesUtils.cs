/*
 * Loads game assets from Resources, one folder per kind: each public method adds its folder prefix
 * and calls load for GameObjects or loadSprite for sprites. When Resources.Load finds nothing, a
 * placeholder named after the full path is returned instead of null. GetInstance creates the one
 * instance lazily, and it holds no state.
 */
using UnityEngine;

/// <summary>
/// 资源加载: 各类资源从 Resources 下各自的目录加载, 缺少的美术资源用空白占位
/// </summary>
public class LoadResourcesUtils
{
    private static LoadResourcesUtils instance;

    public static LoadResourcesUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new LoadResourcesUtils();
        }
        return instance;
    }

    private GameObject load(string path)
    {
        // A found asset is the prefab itself, not an instance; the fallback below is a new empty
        // object already placed in the scene.
        GameObject go = Resources.Load(path, typeof(GameObject)) as GameObject;
        if (go == null)
        {
            go = new GameObject(path);
        }
        return go;
    }

    private Sprite loadSprite(string path)
    {
        Sprite sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        if (sprite == null)
        {
            sprite = new Sprite();
            sprite.name = path;
        }
        return sprite;
    }

    public GameObject loadAssetBundlesUI(string name)
    {
        return load("UI/" + name);
    }

    public GameObject loadAssetBundles(string name)
    {
        return load(name);
    }

    public GameObject loadAssetBundlesJiaose(string name)
    {
        // For example, name "a" loads "jiaose/a".
        return load("jiaose/" + name);
    }

    public GameObject loadAssetBundlesJineng(string name)
    {
        return load("jineng/" + name);
    }

    public GameObject loadAssetBundlesShengyin(string name)
    {
        return load("shengyin/" + name);
    }

    public GameObject loadAssetBundlesRenwuShengyin(string name)
    {
        return load("renwushengyin/" + name);
    }

    public GameObject loadAssetBundlesTexiao(string name)
    {
        return load("texiao/" + name);
    }

    public GameObject loadAssetBundlesChangjing(string name)
    {
        return load("changjing/" + name);
    }

    public Sprite loadAssetBundlesAsSprite(string name)
    {
        return loadSprite(name);
    }

    /// <summary>
    /// Returns the sprite typed as Object, so callers must cast it.
    /// </summary>
    public Object loadAssetBundlesAsSpriteKpai(string name)
    {
        return loadSprite("kapai/" + name);
    }

    public Object loadAssetBundlesAsSpriteJiaose(string name)
    {
        return loadSprite("jiaose/" + name);
    }

    public Object loadAssetBundlesAsSpriteTubiao(string name)
    {
        return loadSprite("tubiao/" + name);
    }
}
