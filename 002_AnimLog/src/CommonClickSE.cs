/** 
 * @file	共通合成メニュー、クリックSE用スクリプト化ファイル
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * CommonClickSE
 * 共通合成メニュー、クリックSE用スクリプト化汎用コード
 * （SEの初めが無音なので、SEの再生遅延が発生するのを抑制するためにこのクラスを用意。）
 */
[AddComponentMenu("Scripts/CommonMenu/ClickSE")]
public class CommonClickSE : MonoBehaviour
{
	//! SE種別判定用
	public enum SE_TYPE
	{
		/// <summary>
		/// Fallback value that makes GetAudioSource return null and Start skip the wiring.
		/// </summary>
		NONE = -1,
		SELECT,
		DECIDE,
		CANCEL,
		OPEN,		//(BGM用)ウィンドウ展開時サウンド
		CLOSE,		//(BGM用)ウィンドウ消滅時サウンド
		CARD_SET,
		MAX
	}

	public MonoBehaviour componentLink;		//!< 連結コンポーネントの割当て（鳴らすGameObject）
	public SE_TYPE enumSE;					//!< 判断用列挙型の格納
	public string nameInitialSE;			//!< エディタから与える初期SE格納用

	/// <summary>
	/// One instance is shared by every CommonClickSE through the static field below;
	/// reference_count tracks live components.
	/// </summary>
	protected class ReferenceManager
	{
		public int reference_count;
		/// <summary>
		/// Caches one instantiated SE object per type, so components that ask for the same type
		/// share one AudioSource.
		/// </summary>
		protected Dictionary<SE_TYPE, GameObject> dic_prefab = new Dictionary<SE_TYPE, GameObject>(6);

		public AudioSource GetAudioSource(SE_TYPE _enum_type)
		{
			bool new_data = (!dic_prefab.ContainsKey(_enum_type));
			if (new_data)
			{
				string path_se = "SE/AudioSources/SE_00_";
				switch (_enum_type)
				{
				case SE_TYPE.SELECT:	path_se += "SELECT";	break;
				// Uses the same path as SELECT but is cached under its own key, so it gets a
				// separate instance.
				case SE_TYPE.DECIDE:	path_se += "SELECT";	break;
				case SE_TYPE.CANCEL:	path_se += "CANCEL";	break;
				case SE_TYPE.OPEN:		path_se += "WINDOW";	break;
				case SE_TYPE.CLOSE:		path_se += "CLOSE";		break;
				case SE_TYPE.CARD_SET:	path_se += "CARD_SET_01";	break;
				}

				// If the resource is missing or instantiation fails, nothing is cached and the
				// next call tries again.
				if (ResourceManager.Load(path_se) != null)
				{
					GameObject obj_se = SEManager.LoadSeInstantiate(path_se);
					if(obj_se != null)
					{
						dic_prefab.Add(_enum_type, obj_se);
					}
				}
			}

			if (dic_prefab.ContainsKey(_enum_type))
			{
				AudioSource component = dic_prefab[_enum_type].GetComponent<AudioSource>();
				// Only a freshly created source is silenced, so one that is already playing is not
				// stopped.
				if (new_data)
				{
					component.playOnAwake = false;
					component.Stop();
				}
				return component;
			}

			return null;
		}

		public void Destroy()
		{
			foreach (KeyValuePair<SE_TYPE, GameObject> pair in dic_prefab)
			{
				UnityEngine.Object.Destroy(pair.Value);
			}
			dic_prefab.Clear();
		}
	};
	protected static CommonClickSE.ReferenceManager manageReference = null;

	public AudioSource GetAudioSource()
	{
		if (enumSE != SE_TYPE.NONE)
		{
			// Assumes Awake has already created the shared manager.
			return manageReference.GetAudioSource(enumSE);
		}
		return null;
	}

	void Awake()
	{
		if (manageReference == null)
		{
			manageReference = new CommonClickSE.ReferenceManager();
		}
		// Counts every live component; OnDestroy releases the cache when the count reaches 0.
		++manageReference.reference_count;

		// The editor string must match an SE_TYPE name exactly, for example "CANCEL".
		object obj_tmp = System.Enum.Parse(typeof(SE_TYPE), nameInitialSE);
		if (obj_tmp != null)
		{
			enumSE = (SE_TYPE)obj_tmp;
		}
		else
		{
			enumSE = SE_TYPE.NONE;
		}

		
	}

	void Start()
	{
		if (componentLink != null && enumSE != CommonClickSE.SE_TYPE.NONE)
		{
			AudioSource component_GetAudioSource = manageReference.GetAudioSource(enumSE);

			// Exact type comparison, so a subclass of these controls does not match and gets no
			// sound.
			if ((componentLink).GetType() == typeof(UIButton))
			{
				UIButton component_button = (UIButton)componentLink;
				component_button.soundOnClick = component_GetAudioSource;
			}
			else if ((componentLink).GetType() == typeof(UIPanelTab ))
			{
				UIPanelTab component_button = (UIPanelTab)componentLink;
				component_button.soundToPlay = component_GetAudioSource;
			}
			else if ((componentLink).GetType() == typeof(UIStateToggleBtn))
			{
				UIStateToggleBtn component_button = (UIStateToggleBtn)componentLink;
				component_button.soundToPlay = component_GetAudioSource;
			}
		}
	}

	void OnDestroy()
	{
		//参照が他にも存在しているか調べる。
		if (manageReference != null)
		{
			--manageReference.reference_count;
			// The last component destroyed releases the cached SE objects; the next Awake creates
			// a new manager.
			if (manageReference.reference_count <= 0)
			{
				//自分が持たせたリソースを削除する。
				manageReference.Destroy();
				manageReference = null;
			}
		}
	}

}
