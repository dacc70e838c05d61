/*
 * Manages sound-effect GameObjects through a static instance. LoadStaticResources instantiates a
 * fixed set of prefabs once, parents them under this object and keeps them across scene loads.
 * Lookups by name check the persistent set first and the scene-scoped set second. Three static
 * volume factors multiply into the effective volume, which is applied when an instance is fetched
 * or created. Setup reads the master and SE levels from saved user preferences.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEManager : MonoBehaviour
{
	public static float m_Volume = 1.0f;
	public static float m_MasterVolume = 1.0f;
	public static float m_SEVolume = 1.0f;
	
	protected static readonly string m_sysPrefabPath = "SE/AudioSources/";

	// 他シーン跨って持っておく名前定義済み
	protected static readonly string[] m_staticSeName = 
	{
		 "SE_00_CANCEL"
		 , "SE_00_CLOSE"
		 , "SE_00_SELECT"
		 , "SE_00_WINDOW"
	};

	protected static SEManager m_instance = null;

	//他シーン跨って持っておく名前定義済み
	protected Dictionary<string, GameObject> m_static = null;
	//シーンスコープのみ
	protected Dictionary<string, GameObject> m_dynamic = null;

	//実行キューイング
	protected List<string> m_req = null;

	//-------------------------------- 参照系




	//-------------------------------- 設定系

	public static void LoadStaticResources()
	{
		foreach (string name in m_staticSeName)
		{
			// Names that are already loaded are skipped, so calling this again only fills in
			// missing entries.
			if (m_instance.m_static.ContainsKey(name))
			{
				continue;
			}

			GameObject obj_prefab = ResourceManager.Load(m_sysPrefabPath + name) as GameObject;
			GameObject obj = (GameObject)Instantiate(obj_prefab);
			AudioSource source = obj.GetComponent<AudioSource>();

			//絶対止める
			source.playOnAwake = false;
			source.Stop();

			m_instance.setInstance(obj, name);
			m_instance.m_static.Add(name, obj);
		}
	}

	public static GameObject GetSEInstance(string name)
	{
		GameObject inst = null;
		// Static entries take precedence, so a name present in both dictionaries returns the
		// static object.
		if (!m_instance.m_static.TryGetValue(name, out inst) && !m_instance.m_dynamic.TryGetValue(name, out inst))
		{
			return null;
		}
		if (inst != null)
		{
			AudioSource source = inst.GetComponent<AudioSource>();
			if (source != null)
			{
				// Volume is overwritten on each fetch, not scaled: 0.8 master, 0.5 SE and 1.0
				// volume give 0.4.
				source.volume = m_MasterVolume*m_SEVolume*m_Volume;
			}
		}

		return inst;
	}

	public static void UnloadStaticResources()
	{
		// Clearing the map and destroying every child removes all instances parented here; Destroy
		// takes effect at the end of the frame.
		m_instance.m_static.Clear();

		foreach(Transform child in m_instance.transform)
		{
			Destroy(child.gameObject);
		}
	}

	public static void UnloadDynamicResources()
	{
		m_instance.m_dynamic.Clear();
	}

	public static void Unload()
	{
		UnloadStaticResources();
		UnloadDynamicResources();
	}

	public static GameObject LoadSeInstantiate(string prefab_path)
	{
		GameObject obj_prefab = ResourceManager.Load(prefab_path) as GameObject;
		GameObject obj = (GameObject)Instantiate(obj_prefab);
		AudioSource source = obj.GetComponent<AudioSource>();

		if(source != null)
		{
			// Here the prefab's own volume is scaled instead: a prefab at 0.6 with factors 0.5, 1
			// and 1 plays at 0.3.
			source.volume *= m_MasterVolume*m_SEVolume*m_Volume;
		}

		return obj;
	}

	public static void Setup()
	{
		m_MasterVolume = ServerComWork.UserPrefs.GetVolumeMaster();
		m_SEVolume = ServerComWork.UserPrefs.GetVolumeSE();
	}

	protected void setInstance(GameObject obj, string name)
	{
		obj.transform.parent = transform;
		obj.name = name;

		DontDestroyOnLoad(obj);
	}

	//-------------------------------- 内部定義
	
	//-------------------------------- サポート関数

	//-------------------------------- メンバ

	private void Awake()
	{
		m_instance = this;

		m_static = new Dictionary<string, GameObject>();
		m_dynamic = new Dictionary<string, GameObject>();
		m_req	 = new List<string>();
	}

	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}

	private void OnDestroy()
	{
		Unload();
		m_instance = null;
	}
	
	static public void SetVolume(float volume)
	{
		m_Volume = volume;
	}
	static public void SetMasterVolume(float volume)
	{
		m_MasterVolume = volume;
	}
	
	static public void SetSEVolume(float volume)
	{
		m_SEVolume = volume;
	}
}
