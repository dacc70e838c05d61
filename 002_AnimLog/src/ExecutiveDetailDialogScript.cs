/*
 * Detail dialog for one executive. It hides itself in Awake. OpenDialog shows it and fills in the
 * card image, rarity, job, name, contract and standby periods, plus one list row per line of each
 * effect description. CloaseDialog empties the list, drops the card material and hides it again.
 * OpenDialog clears the list and builds a new material on every call, so it can be called again
 * without closing first.
 */
using UnityEngine;
using System;

[AddComponentMenu("Scripts/Executive/DetailDialog")]
/// <summary>
/// 幹部詳細ダイアログクラス
/// </summary>
public class ExecutiveDetailDialogScript : MonoBehaviour {
	/// <summary>
	/// カードスプライト
	/// </summary>
	public SimpleSprite spriteCard;

	/// <summary>
	/// レア
	/// </summary>
	public SpriteText textRarity;

	/// <summary>
	/// 職種
	/// </summary>
	public SystemText_Active2Script textJob;

	/// <summary>
	/// 名前
	/// </summary>
	public SystemText_Active2Script textName;

	/// <summary>
	/// 雇用期間
	/// </summary>
	public SystemText_Active2Script textPeriodEmploy;

	/// <summary>
	/// 待機期間
	/// </summary>
	public SystemText_Active2Script textPeriodWait;

	/// <summary>
	/// 効果
	/// </summary>
	public GameObject listItemEffect;

	/// <summary>
	/// 効果：リスト
	/// </summary>
	public UIScrollList listEffect;

	/// <summary>
	/// 効果：スライダー
	/// </summary>
	public ArrowSliderScript listSlider;

	/// <summary>
	/// 起動時処理
	/// </summary>
	private void Awake() {
		// 非アクティブ化
		gameObject.SetActive(false);
	}

	/// <summary>
	/// ダイアログ開始
	/// </summary>
	/// <param name="_num_executive_id">幹部ID</param>
	/// <param name="_data_executive">幹部データ</param>
	public void OpenDialog(int _num_executive_id, SIM_Executive _data_executive) {
		OfficerDataBase.Officer officer = AppGlobal.GetOfficer(_num_executive_id);

		// アクティブ化
		gameObject.SetActive(true);

		// テクスチャ設定
		spriteCard.SetUVs(new Rect(0, 0, 1, 1));
		MeshRenderer rend;
		rend = spriteCard.GetComponent<MeshRenderer>();
		// The card material is set up only when spriteCard has a MeshRenderer; the text fields are
		// filled either way.
		if (rend != null) {
			Shader shader = Shader.Find("Lormenia/Constant color and alpha");
			rend.material = new Material(shader);

			// The main texture is loaded only for texture ids with four or more digits; for
			// example, 30100200 gives "Cards/L/c301/c30100200". Shorter ids leave _MainTex unset
			// on the new material.
			if (officer.t_id.ToString().Length >= 4) {
				string job = officer.t_id.ToString().Substring(0,3);
				string path = string.Format("Cards/L/c{0}/c{1}", job, officer.t_id);
				Texture2D mainTexture = ResourceManager.Load(path, typeof(Texture2D)) as Texture2D;
				rend.material.SetTexture("_MainTex", mainTexture);
			}

			// The shared alpha texture is loaded whether or not a main texture was set.
			Texture2D alpha = ResourceManager.Load("Cards/L/mxxx/s00000000_a", typeof(Texture2D)) as Texture2D;
			rend.material.SetTexture("_A", alpha);
		}

		// レア設定
		this.textRarity.Text = Report.GetRarity(officer.rarity);

		// 職種設定
		this.textJob.Text = officer.post_name;

		// 名前設定
		this.textName.Text = _data_executive.textName;

		// 期間設定
		this.textPeriodEmploy.Text = ServerWebAccessMain.GetStringFromSecondToDay(_data_executive.secondContract);
		this.textPeriodWait.Text = ServerWebAccessMain.GetStringFromSecondToDay(_data_executive.secondStandby);

		// 効果リスト設定
		this.listEffect.ClearList(true);
		foreach (int numEffect in _data_executive.numEffectID) {
			OfficerEffectDataBase.OfficerEffect officerEffect = AppGlobal.GetOfficerEffect(numEffect);
			// Each description is split into lines, and every line becomes its own list row:
			// "A<BR>B" yields the rows "A" and "B".
			string[] descs = officerEffect.desc.Replace("<BR>", "\n").Split('\n');
			foreach (string desc in descs) {
				GameObject objectItem = Instantiate(this.listItemEffect) as GameObject;
				// Each copy is activated explicitly, whatever the active state of the
				// listItemEffect template.
				objectItem.SetActive(true);
				objectItem.transform.localPosition = Vector3.zero;
				if (objectItem != null) {
					SystemText_Active2Script systemText2 = objectItem.GetComponentInChildren<SystemText_Active2Script>();
					if (systemText2 != null) {
						systemText2.Text = desc;
					}
				}
				this.listEffect.AddItem(objectItem);
			}
		}
		// The slider is adjusted once, after all rows exist, so it measures the full list.
		this.listSlider.AdjustSlider();
	}

	/// <summary>
	/// ダイアログ終了
	/// </summary>
	public void CloaseDialog() {
		// リストを消去
		this.listEffect.ClearList(true);

		// アタッチしている情報を解放
		MeshRenderer rend;
		// Setting the material to null releases the one OpenDialog created; opening again builds a
		// new one.
		rend = spriteCard.GetComponent<MeshRenderer>();
		if (rend != null) {
			// マテリアルの解放
			rend.material = null;
		}

		// 非アクティブ化
		gameObject.SetActive(false);
	}
}
