/*
 * Keeps a table of asset bundles, fetches them over HTTP through Unity's version-keyed cache, and
 * serves object loads from an opened bundle or else from Resources. Awake registers the component
 * as the single instance that every static method forwards to, so those calls need it to have
 * woken first. LoadVersionXML fills m_assetBundles from a version list. LoadAssets then downloads
 * each listed bundle once into the cache, and PauseLoad and ResumeLoad can interrupt and continue
 * that pass. Afterwards LoadAssetBundle opens a bundle and Load reads objects from it, while
 * unload requests are queued and drained in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using UnityEngine;

public class ResourceManager : MonoBehaviour {
	/// <summary>
	/// One row of the bundle table. version is the cache key given to LoadFromCacheOrDownload;
	/// bundle stays null until the bundle is opened and again after it is unloaded. is_ext records
	/// which version list the row came from.
	/// </summary>
	public class BundleData {
		public int version;
		public AssetBundle bundle;
		public bool is_ext;
		public string name = string.Empty;
		public BundleData() {
			name = string.Empty;
			version = 0;
			bundle = null;
		}
	}
	/// <summary>
	/// Key of the streamed scene bundle in m_assetBundles; RemoveStreamedSceneBundle deletes that
	/// entry.
	/// </summary>
	public static readonly string			STREAMED_BUNDLE_NAME		= "Scenes";
	/// <summary>
	/// Copied into m_staticBundles by Awake; UnloadAssetBundleAll skips these bundles, while
	/// UnloadAssetBundleComplete still unloads them.
	/// </summary>
	private static readonly string[]		m_staticBundleName			=
	{ 
		"BGM",
		"SpriteAtlases"
	};
	/// <summary>
	/// Maps bundle name to BundleData in the order parseVersionXML added them; loadAssetBundles
	/// depends on that order because it reads entries by index.
	/// </summary>
	protected OrderedDictionary			m_assetBundles				= new OrderedDictionary();
	// Streamed SceneはAssetに含まれない
	protected AssetBundle				m_streamedSceneBundle		= null;
	protected HashSet<string>			m_staticBundles				= null;

	/// <summary>
	/// The request in flight, which cancelLoadAssetBundleOne disposes; a coroutine clears it only
	/// while it still refers to its own request.
	/// </summary>
	protected WWW			m_currentWWW;
	protected float			m_progress;
	/// <summary>
	/// Progress counters: m_totalNum is set by loadAssets, and m_finishNum counts bundles already
	/// cached. m_finishNum is kept across a pause, so resumeLoad continues from it.
	/// </summary>
	protected int			m_totalNum;
	protected int			m_finishNum;
	/// <summary>
	/// Null after a success, otherwise the error text of the last failed request.
	/// </summary>
	protected string		m_lastErrorMessage;
	/// <summary>
	/// Asset paths whose bundles Update unloads on its next run.
	/// </summary>
	protected Queue<string>	m_unloadRequest;
	protected bool			m_useDynamicBundle;
	/// <summary>
	/// m_cancelLoad stops the bundle loop. m_cancelWWW ends waitWWW and makes the loaders return
	/// without recording a result.
	/// </summary>
	protected bool			m_cancelLoad;
	protected bool			m_cancelWWW;

	protected static ResourceManager	m_instance;
	public    bool						m_debugDispBundle;

	#region interface
	public static IEnumerator WaitWWW(WWW www) {
		return m_instance.waitWWW(www);
	}

	public static IEnumerator LoadVersionXML(bool is_ext) {
		return m_instance.loadVersionXML(is_ext);
	}

	public static IEnumerator LoadAssets() {
		return m_instance.loadAssets();
	}

	public static void PauseLoad() {
		m_instance.pauseLoad();
	}

	public static IEnumerator ResumeLoad() {
		return m_instance.resumeLoad();
	}

	public static void CacheClear() {
		Caching.CleanCache();
	}

	public static IEnumerator LoadAssetsForTest() {
		return m_instance.loadAssetsForTest();
	}

	public static void DebugDispBundle(float xx, float yy) {
		m_instance.debugDispBundle(xx, yy);
	}

	public static IEnumerator LoadAssetBundleOne(string bundleName) {
		// OrderedDictionary gives null for an unknown key, so a name missing from the table loads
		// nothing.
		var bd = m_instance.m_assetBundles[bundleName] as BundleData;
		if (bd != null) {
			yield return m_instance.StartCoroutine(m_instance.loadAssetBundleOne(bd));
		}
	}

	public static IEnumerator LoadAssetBundleOne(BundleData bd) {
		yield return m_instance.StartCoroutine(m_instance.loadAssetBundleOne(bd));
	}

	public static float GetProgress() {
		return m_instance.m_progress;
	}

	/// <summary>
	/// Returns a generic unknown-error message from ServerConst whenever an error is recorded, not
	/// the recorded text itself; returns null after a success.
	/// </summary>
	public static string GetLastErrorMessage() {
		if (m_instance.m_lastErrorMessage != null) {
			return ServerConst.GetUnknownErrorMessage();
		}
		return null;
	}

	public static int GetTotalNum() {
		return m_instance.m_totalNum;
	}

	public static int GetFinishNum() {
		return m_instance.m_finishNum;
	}

	public static IEnumerator LoadAssetBundle(string assetPath) {
		return m_instance.loadAssetBundle(assetPath);
	}

	/// <summary>
	/// Update later maps the path to a bundle name and unloads it, keeping its already loaded
	/// objects.
	/// </summary>
	public static void UnloadAssetBundleRequest(string assetPath) {
		// Sound.Loadの途中でアンロードするので、
		// 次のフレームに行うことにしました
		m_instance.m_unloadRequest.Enqueue(assetPath);
	}

	public static void UnloadAssetBundleImm(string assetPath, bool unloadObjects = false) {
		m_instance.unloadAssetBundle(assetPath, unloadObjects);
	}

	public static bool IsStaticAssetBundle(string name) {
		return m_instance.m_staticBundles.Contains(name);
	}

	public static HashSet<string> GetStaticBundles() {
		return m_instance.m_staticBundles;
	}

	/// <summary>
	/// Static bundles stay open; the others are closed, but their rows remain in the table so they
	/// can be opened again.
	/// </summary>
	public static void UnloadAssetBundleAll(bool unloadObjects) {
		foreach (BundleData bd in m_instance.m_assetBundles.Values) {
			if (bd != null) {
				if (IsStaticAssetBundle(bd.name)) {
					continue;
				}
				if (bd.bundle != null) {
					bd.bundle.Unload(unloadObjects);
					bd.bundle = null;
				}
			}
		}
	}

	/// <summary>
	/// Closes everything, static bundles and the streamed scene bundle included, destroying their
	/// loaded objects too.
	/// </summary>
	public static void UnloadAssetBundleComplete() {
		foreach (BundleData bd in m_instance.m_assetBundles.Values) {
			if (bd != null && bd.bundle != null) {
				bd.bundle.Unload(true);
				bd.bundle = null;
			}
		}
		if (m_instance.m_streamedSceneBundle != null) {
			m_instance.m_streamedSceneBundle.Unload(true);
			m_instance.m_streamedSceneBundle = null;
		}
	}
	
	public static bool IsUseDynamicBundle() {
		return m_instance.m_useDynamicBundle;
	}

	public static OrderedDictionary GetAssetBundlesData() {
		return m_instance.m_assetBundles;
	}
	
	public static void SetStreamedSceneBundle() {
	}
	
	public static void RemoveStreamedSceneBundle() {
		m_instance.m_assetBundles.Remove(STREAMED_BUNDLE_NAME);
	}
	#endregion

	#region protected method
	/// <summary>
	/// Runs until cancelled, finished or failed, copying the request's progress into m_progress
	/// once per frame.
	/// </summary>
	protected IEnumerator waitWWW(WWW www) {
		while(!m_cancelWWW && !www.isDone && www.error == null) {
			m_progress = www.progress;
			yield return null;
		}
	}

	protected IEnumerator waitCaching() {
		while(!Caching.ready) {
			yield return null;
		}
	}

	protected IEnumerator loadVersionXML(bool is_ext) {
		string body_name = string.Empty;
		if(is_ext) {
			body_name = "version_ext";
		} else {
			body_name = "version";
		}
		// For example, with is_ext false the URL is the base URL followed by "version_assets.xml";
		// with is_ext true, by "version_ext_assets.xml".
		var url = getAssetBaseURL(is_ext) + body_name + getVersionSuffix() + ".xml";
		Debug.Log("AB version text url=" + url);
		m_cancelWWW    = false;
		m_currentWWW    = new WWW(url);
		yield return StartCoroutine("waitWWW", m_currentWWW);
		// A cancelled request was already disposed by cancelLoadAssetBundleOne, so only the fields
		// are reset and m_lastErrorMessage is left as it was.
		if (m_cancelWWW) {
			m_cancelWWW   = false;
			m_currentWWW   = null;
			yield break;
		}
		// ヌルか
		if(m_currentWWW.error == null) {
			if(string.IsNullOrEmpty(m_currentWWW.text)) {
				m_lastErrorMessage = "loadVersion: WWW text null or empty";
				Debug.Log("AB : version text load error0");
			} else {
				// バンドルの管理テーブルを作成する
				parseVersionXML(m_currentWWW.text, is_ext);
				m_lastErrorMessage = null;
			}
		} else {
			m_lastErrorMessage = m_currentWWW.error;
			Debug.Log("AB : version text load error1:" + m_lastErrorMessage);
		}
		m_currentWWW.Dispose();
		m_currentWWW = null;
	}

	// バンドルを1つずつ読み込んで分解して…
	protected IEnumerator loadAssetBundles() {
		// m_finishNum is not reset here, so the loop starts at the first bundle not yet cached;
		// after a pause at index 3 of 10, resumeLoad begins again at index 3.
		m_cancelLoad = false;
		int numBundles = m_assetBundles.Values.Count;
		while(m_finishNum < numBundles) {
			var bd = m_assetBundles[m_finishNum] as BundleData;
			yield return StartCoroutine(loadAssetBundleOne(bd));
			// On failure or cancel the index is not advanced, so a later resume retries the same
			// bundle.
			if(m_lastErrorMessage != null) {
				yield break;
			}
			m_progress = 0.0f;
			if(m_cancelLoad) {
				yield break;
			}
			// Each bundle is opened only to place it in the disk cache, then closed with its
			// objects.
			unloadAssetBundle(bd.name, true);
			++m_finishNum;
		}
	}
	
	protected IEnumerator loadAssets() {
		// Restarts the counters, so a new pass covers every row from the first.
		m_totalNum    = m_assetBundles.Count;
		m_finishNum   = 0;
		yield return StartCoroutine(loadAssetBundles());
	}

	protected IEnumerator resumeLoad() {
		yield return StartCoroutine(loadAssetBundles());
	}

	/// <summary>
	/// Sets the loop flag and cancels the current request; loadAssetBundles returns once the
	/// pending bundle coroutine ends.
	/// </summary>
	protected void pauseLoad() {
		m_cancelLoad = true;
		cancelLoadAssetBundleOne();
	}
	
	/// <summary>
	/// Opens and closes each listed bundle once and stops at the first error, without touching the
	/// progress counters.
	/// </summary>
	protected IEnumerator loadAssetsForTest() {
		foreach (BundleData bd in m_assetBundles.Values) {
			yield return StartCoroutine(loadAssetBundleOne(bd));
			if(m_lastErrorMessage != null) {
				break;
			}
			unloadAssetBundle(bd.name, true);
		}
	}
	
	protected void parseVersionXML(string text, bool is_ext) {
		var xmlDoc = new XmlDocument();
		// With no resolver, external DTDs and entities named in the list are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(text);
		var nodeList = xmlDoc.SelectNodes("/bundles/bundle");
		foreach (XmlNode node in nodeList) {
			// Only bundle nodes with ignore and noasset both "0" enter the table. A node lacking
			// either attribute, or with a non-numeric ver, throws.
			if(node.Attributes["ignore"].Value == "0" && node.Attributes["noasset"].Value == "0") {
				var bd = new BundleData();
				bd.name		= node.InnerText;
				bd.version	= int.Parse(node.Attributes["ver"].Value);
				bd.bundle	= null;
				bd.is_ext = is_ext;
				// A repeated name replaces the earlier row in place, so parsing both version lists
				// merges them into one table.
				m_assetBundles[bd.name] = bd;
			}
		}
	}

	protected static string getFileSuffix() {
		string ext = string.Empty;
		ext = "_assets";
		return ext;
	}

	/// <summary>
	/// Examples: "Cards/L/a/b" gives "Cards_L_a", "Cards/S/x" gives "Cards_S", "SIM/town/y" gives
	/// "SIM_town", and "Sound/z" gives "Sound"; a path with no slash is returned unchanged.
	/// </summary>
	protected static string path2BundleName(string path) {
		var paths = path.Split('/');
		switch(paths.Length) {
		case 0:
			return path;
		case 1:
			return paths[0];
		default:
			if (paths[0] == "Cards") {
				if (paths[1] == "L") {
					return paths[0] + "_" + paths[1] + "_" + paths[2];
				} else {
					return paths[0] + "_" + paths[1];
				}
			} else if (paths[0] == "SIM") {
				return paths[0] + "_" + paths[1];
			}
			return paths[0];
		}
	}
	
	/// <summary>
	/// The main and extension lists share one base URL, because is_ext is ignored here.
	/// </summary>
	protected static string getAssetBaseURL(bool is_ext) {
		return ServerComWork.stBundleURLFull;
	}

	protected static string getAssetSuffix() {
		return getFileSuffix() + ".unity3d";
	}

	protected static string getVersionSuffix() {
		return getFileSuffix();
	}

	/// <summary>
	/// For a row named "BGM" this gives the base URL followed by "BGM_assets.unity3d".
	/// </summary>
	protected static string getAssetURL(BundleData bd) {
		// 拡張アセットでも、名前はリモートとの比較に使うため、相対URLになっている
		return getAssetBaseURL(bd.is_ext) + bd.name + getAssetSuffix();
	}

	protected IEnumerator loadAssetBundle(string assetPath) {
		// Waits until Update has drained pending unloads, so a queued unload cannot close the
		// bundle opened here.
		while(m_unloadRequest.Count > 0) {
			yield return null;
		}
		// AssetBundle名
		string assetName = path2BundleName(assetPath);
		// 該当のAssetBundleのデータのみを見つけてそのバンドルをロードする
		var bd = m_assetBundles[assetName] as BundleData;
		// An unknown name does nothing here, and Load then falls back to Resources; an already
		// open bundle is not reopened.
		if (bd != null) {
			if (bd.bundle != null) {
				yield break;
			}
			yield return StartCoroutine(m_instance.loadAssetBundleOne(bd));
		}
	}

	protected IEnumerator loadAssetBundleOne(BundleData bd) {
		var url = getAssetURL(bd);
		m_cancelWWW   = false;
		// The cached copy is reused when URL and version match; otherwise the bundle is downloaded
		// and cached.
		var www       = WWW.LoadFromCacheOrDownload(url, bd.version);
		m_currentWWW  = www;
		// 追加パック含め、一応キャッシュを使用して読み込み…
		yield return StartCoroutine("waitCaching");
		yield return StartCoroutine("waitWWW", www);
		if (m_cancelWWW) {
			m_cancelWWW   = false;
			// Another load may have replaced m_currentWWW meanwhile, so it is cleared only while
			// it still refers to this request.
			if (m_currentWWW == www) {
				m_currentWWW   = null;
			}
			yield break;
		}
		
		// ヌルか
		if(www.error != null) {
			m_lastErrorMessage = www.error;
		} else if(www.assetBundle == null) {
			m_lastErrorMessage = "loadAssets:" + bd.name + " error";
		} else {
			bd.bundle          = www.assetBundle;
			m_lastErrorMessage = null;
		}
		www.Dispose();
		if (m_currentWWW == www) {
			m_currentWWW = null;
		}
	}
	
	protected void cancelLoadAssetBundleOne() {
		if (m_currentWWW != null) {
			// 部分読み込みでDisposeしていいのかわかならいのでキャンセルフラグを使用する
			m_cancelWWW = true;
			m_currentWWW.Dispose();
		}
	}
	
	protected void unloadAssetBundle(string assetPath, bool unloadObjects) {
		// AssetBundle名
		string assetName = path2BundleName(assetPath);
		// Paths served by Resources.Load have no row, so nothing is unloaded for them.
		if (m_assetBundles[assetName] != null) {
			var bd = m_assetBundles[assetName] as BundleData;
			// Resource.Loadだと、bdはnull
			if (bd != null && bd.bundle != null) {
				bd.bundle.Unload(unloadObjects);
				bd.bundle = null;
			}
		}
	}

	protected void debugDispBundle(float xx, float yy){
	}
	#endregion

	#region static method
	public static ResourceManager GetInstance() {
		return m_instance;
	}

	public static UnityEngine.Object Load(string path) {
		return loadFromBundle(path);
	}

	public static UnityEngine.Object Load(string path, System.Type type) {
		return loadFromBundle(path, type);
	}

	protected static UnityEngine.Object loadFromBundle(string path) {
		return loadFromBundle(path, typeof(UnityEngine.Object));
	}

	static private bool findStringList(string[] array, string item) {
		bool findFlag = false;
		for (int i=0; i<array.Length; ++i) {
			if (item.CompareTo(array[i]) == 0) {
				findFlag = true;
				break;
			}
		}
		
		return findFlag;
	}

	/// <summary>
	/// Example: for "BGM/title" the directory "BGM" maps to bundle "BGM". If that bundle is open,
	/// the object is loaded from it by the full path; otherwise Resources.Load(path, type) is
	/// tried.
	/// </summary>
	protected static UnityEngine.Object loadFromBundle(string path, System.Type type) {
		if(path == null || path.Length <= 0) {
			return null;
		}

		UnityEngine.Object obj = null;
			// ディレクトリまでがバンドル名
			var dir	= Path.GetDirectoryName(path);
			// アセットバンドル名に変換
			var name = path2BundleName(dir);
			var bd	= m_instance.m_assetBundles[name] as BundleData;
			if(bd != null && bd.bundle != null) {
				var bundle = bd.bundle;
				obj = bundle.Load(path, type);
			} else {
				obj = loadFromResources(path, type);
			}

		return obj;
	}

	protected static UnityEngine.Object loadFromResources(string path) {
		return Resources.Load(path);
	}

	protected static UnityEngine.Object loadFromResources(string path, System.Type type) {
		return Resources.Load(path, type);
	}
	#endregion

	#region implementations
	void Awake() {
		// The static API works only after this runs.
		m_instance    = this;
		m_staticBundles = new HashSet<string>();
		foreach(var name in m_staticBundleName) {
			m_staticBundles.Add(name);
		}
		m_streamedSceneBundle = null;
		m_unloadRequest = new Queue<string>();
		// リソースを外部から読み込むかどうか
		m_useDynamicBundle = true;
		// Cache limit of 1073741824 bytes, which is 1 GiB.
		Caching.maximumAvailableDiskSpace = 1073741824;
	}

	void Update() {
		bool unloaded = false;
		// The whole batch is unloaded keeping loaded objects, followed by a single
		// Resources.UnloadUnusedAssets pass.
		while (m_unloadRequest.Count > 0) {
			string assetPath = m_unloadRequest.Dequeue();
			// 名前のついたObjectを含めて開放すると、何か2重に開放されて落ちる時があるっぽい・・・でIOS4で落ちたり、6でローディングが終わらなくなったり・・・
			unloadAssetBundle(assetPath, false);
			unloaded = true;
		}
		if (unloaded) {
			Resources.UnloadUnusedAssets();
		}
		if(m_debugDispBundle) {
			debugDispBundle (130, 300);
		}
	}

	void OnDestroy() {
		// Static calls made after this would find no instance.
		m_instance = null;
	}
	#endregion
}
