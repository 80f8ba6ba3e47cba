/*
 * Raises a game object's draw order by setting its first child's MeshRenderer sorting order to 86;
 * that child and renderer must exist.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Type = System.Type;
using ProtoBuf;
using cylemex;
using gprotocol.logic;

/// <summary>
/// 士兵工具类
/// </summary>
public class SoilderUtils :MonoBehaviour
{
    public SoilderUtils()
    {
    }

    public void setGo(GameObject go)
    {
        Debug.Log("go.name:" + go.transform.GetChild(0).name);
        go.transform.GetChild(0).GetComponent<MeshRenderer>().sortingOrder = 86;
    }
}
