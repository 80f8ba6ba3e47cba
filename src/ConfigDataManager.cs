/*
 * Loads protobuf-serialized configuration tables from the DataConfig folder under streaming assets
 * and indexes their rows into dictionaries on Global. It also stores the player id as raw bytes
 * and reads it back. loadAllConfig and loadSensitiveNameConfig each call ReadOneDataConfig, which
 * takes a stream from GetDataFileStream (path from GetDataConfigPath) and deserializes it with
 * ProtoBuf's Serializer; the per-platform branch there decides how a missing file is handled.
 * SavePlayer writes the id to persistent storage, wwwLoad fetches bytes as a coroutine, and
 * readByte decodes bytes into Global.player_id.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Type = System.Type;
using System.IO;
using System.Collections;
using ProtoBuf;
using cylemex;
using System.Collections.Generic;
using gprotocol.logic;

/// <summary>
/// 数据加载
/// </summary>
public class ConfigDataManager
{
    public static string PLAYER = "player.bytes";
    public static string TREASURY = "treasury.bytes";

    private static ConfigDataManager instance = null;

    public ConfigDataManager()
    {

    }

    /// <summary>
    /// Lazily creates the single shared instance on the first call and returns that same one
    /// afterwards.
    /// </summary>
    public static ConfigDataManager GetInstance()
    {
        if (null == instance)
        {
            instance = new ConfigDataManager();
        }
        return instance;
    }

    /// <summary>
    /// 加载所有配置文件的信息
    /// </summary>
    public void loadAllConfig()
    {
        Global.GetInstance().crazy_infos = ReadOneDataConfig<CRAZY_INFO_ARRAY>("crazy_info");
        // If crazy_info cannot be read, the method returns here without loading local_info either.
        if (Global.GetInstance().crazy_infos == null)
        {
            return;
        }

        // Rows with id below 1100 are keyed by their id as text, e.g. id 1011 gives "1011"; all
        // others are keyed by the UTF-8 text of bingzhong followed by dengji, so a row whose
        // bingzhong decodes to N with dengji 3 gets "N3". SoilderManager reads both key forms.
        // Only the first row for a key is kept and later duplicates are skipped.
        foreach (CRAZY_INFO crazy_info in Global.GetInstance().crazy_infos.items)
        {//同一兵种 id相同 兵种实体id相同
            if (crazy_info.id < 1100)
            {
                if (!Global.GetInstance().d_crazy_infos.ContainsKey(crazy_info.id + ""))
                {
                    Global.GetInstance().d_crazy_infos.Add(crazy_info.id + "", crazy_info);
                }
            }
            else
            {
                if (!Global.GetInstance().d_crazy_infos.ContainsKey(System.Text.Encoding.UTF8.GetString(crazy_info.bingzhong) + "" + crazy_info.dengji))
                {
                    Global.GetInstance().d_crazy_infos.Add(System.Text.Encoding.UTF8.GetString(crazy_info.bingzhong) + "" + crazy_info.dengji, crazy_info);
                }
            }
           
           
        }

        Global.GetInstance().local_infos = ReadOneDataConfig<LOCAL_INFO_ARRAY>("local_info");
        // local_info rows are keyed by KEY, and a repeated KEY keeps the first row.
        foreach (LOCAL_INFO local_info in Global.GetInstance().local_infos.items)
        {//同一兵种 id相同 兵种实体id相同
            if (!Global.GetInstance().d_local_infos.ContainsKey(local_info.KEY))
            {
                Global.GetInstance().d_local_infos.Add(local_info.KEY, local_info);
            }
        }
    }

    public void loadSensitiveNameConfig()
    {
        Global.GetInstance().sensitivename_infos = ReadOneDataConfig<SENSITIVENAME_INFO_ARRAY>("sensitivename_info");
        // Same first-wins indexing by KEY as local_info, into d_sensitivename_infos.
        foreach (SENSITIVENAME_INFO sensitivename_info in Global.GetInstance().sensitivename_infos.items)
        {
            if (!Global.GetInstance().d_sensitivename_infos.ContainsKey(sensitivename_info.KEY))
            {
                Global.GetInstance().d_sensitivename_infos.Add(sensitivename_info.KEY, sensitivename_info);
            }
        }
    }

	/// <summary>
	/// Returns default(T), which is null for reference types, when GetDataFileStream yields no
	/// stream; otherwise it deserializes the whole stream and then closes it.
	/// </summary>
	private T ReadOneDataConfig<T>(string FileName)
	{
		Stream stream = GetDataFileStream(FileName);
        if (stream != null)
        {
            T config = Serializer.Deserialize<T>(stream);
            stream.Close();
            return config;
        }
		return default(T);
	}

	/// <summary>
	/// 从streamingAssetPath目录读取数据配置文件
	/// </summary>
	/// <param name="fileName"></param>
	/// <returns></returns>
	private Stream GetDataFileStream(string fileName)
    {
        string file_path = GetDataConfigPath(fileName);

        // On Android the streaming assets path is read through WWW instead of File; the loop spins
        // until the download finishes, so the call blocks until the bytes are in memory.
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(file_path);

            while (!www.isDone) { }
            byte[] bytes = www.bytes;

            return new MemoryStream(bytes);
        }
        // On iOS the file is opened directly with no existence check, so a missing file throws
        // instead of returning null.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return File.OpenRead(file_path);

        }
        // Other platforms return null for a missing file, which ReadOneDataConfig turns into
        // default(T).
        if (File.Exists(file_path))
        {
            return new FileStream(file_path, FileMode.Open);
        }
        return null;
    }

	/// <summary>
	/// 数据配置文件路径
	/// </summary>
	/// <param name="fileName"></param>
	/// <returns></returns>
	private string GetDataConfigPath(string fileName)
	{
        // For "crazy_info" this gives <streamingAssetsPath>/DataConfig/crazy_info.data, and the
        // path is logged on every call.
        Debug.Log(Application.streamingAssetsPath + "/DataConfig/" + fileName + ".data");
		return Application.streamingAssetsPath + "/DataConfig/" + fileName + ".data";
	}





    /// <summary>
    /// 存储玩家数据信息
    /// </summary>
    public void SavePlayer(long data)
    {
        string file_path = Application.persistentDataPath + "/";
        string file_name = PLAYER;

        // BitConverter yields exactly eight bytes for a long, in the machine's byte order;
        // WriteAllBytes overwrites any earlier file.
        byte[] bytes_array = System.BitConverter.GetBytes(data);

        System.IO.File.WriteAllBytes(file_path + file_name, bytes_array);
    }

    public IEnumerator wwwLoad(string _path, Action<byte[]> action)
    {
        WWW www = new WWW(_path);
        // Yielding the WWW suspends the coroutine until the request completes, then the callback
        // gets the bytes; it only runs when started with StartCoroutine.
        yield return www;
        Debug.Log("wwwLoad:" + www.text);
        action(www.bytes);
    }

    public void readByte(byte[] b)
    {
        using (BinaryReader reader = new BinaryReader(new MemoryStream(b)))
        {
            try
            {
                // Reads the first eight bytes as an Int64; fewer bytes throw EndOfStreamException,
                // a SystemException, which is logged and leaves player_id unchanged.
                long playerid = reader.ReadInt64();
                Global.GetInstance().player_id = playerid;
                Debug.Log("本地持久化数据:" + playerid);
            }
            catch (SystemException ex)
            {
                Debug.LogError(ex);
            }
            reader.Close();
        }
    }







}
