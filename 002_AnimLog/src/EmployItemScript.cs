using UnityEngine;

/// <summary>
/// 雇用リスト項目の基底クラス
/// A row of an employ list (officers to hire): the card illustration, name, job, rarity and
/// command texts, and the price and rarity the list sorts its rows by.
/// </summary>
public abstract class EmployItemScript : MonoBehaviour {
	/// <summary>
	/// カードスプライト
	/// </summary>
	[SerializeField]
	protected SimpleSprite spriteCard;

	/// <summary>
	/// 名前
	/// </summary>
	[SerializeField]
	protected SpriteText textName;

	/// <summary>
	/// 職種
	/// </summary>
	[SerializeField]
	protected SpriteText textJob;

	/// <summary>
	/// レアリティ
	/// </summary>
	[SerializeField]
	protected SpriteText textRarity;

	/// <summary>
	/// 指揮（効果名）
	/// </summary>
	[SerializeField]
	protected SpriteText textCommand;

	/// <summary>
	/// 価格の取得（並べ替え用）
	/// </summary>
	public abstract int GetPrice();

	/// <summary>
	/// レアリティの取得（並べ替え用）
	/// </summary>
	public abstract int GetNumRarity();

	/// <summary>
	/// カードイラストの設定
	/// Puts the large card illustration of texture id _texture_id on _sprite: the texture is
	/// "Cards/L/c{first three digits}/c{id}" with the shared large-card alpha mask. Ids shorter than
	/// four digits leave the card without a main texture.
	/// </summary>
	public static void SetupCardIllust(SimpleSprite _sprite, int _texture_id) {
		if (_sprite == null) {
			return;
		}
		_sprite.SetUVs(new Rect(0, 0, 1, 1));
		MeshRenderer rend = _sprite.GetComponent<MeshRenderer>();
		if (rend == null) {
			return;
		}
		Shader shader = Shader.Find("Lormenia/Constant color and alpha");
		rend.material = new Material(shader);

		string id = _texture_id.ToString();
		if (id.Length >= 4) {
			string path = string.Format("Cards/L/c{0}/c{1}", id.Substring(0, 3), id);
			Texture2D mainTexture = ResourceManager.Load(path, typeof(Texture2D)) as Texture2D;
			rend.material.SetTexture("_MainTex", mainTexture);
		}

		Texture2D alpha = ResourceManager.Load("Cards/L/mxxx/s00000000_a", typeof(Texture2D)) as Texture2D;
		rend.material.SetTexture("_A", alpha);
	}

	/// <summary>
	/// この項目のカードイラストの設定
	/// </summary>
	protected void SetupCardIllust(int _texture_id) {
		EmployItemScript.SetupCardIllust(this.spriteCard, _texture_id);
	}

	/// <summary>
	/// 名前の設定
	/// </summary>
	protected void SetupName(string _text_name) {
		this.textName.Text = _text_name;
	}

	/// <summary>
	/// 職種の設定
	/// </summary>
	protected void SetupJob(string _text_job) {
		this.textJob.Text = _text_job;
	}

	/// <summary>
	/// レアリティの設定
	/// </summary>
	protected void SetupRarity(string _text_rarity) {
		this.textRarity.Text = _text_rarity;
	}

	/// <summary>
	/// 指揮（効果名）の設定
	/// </summary>
	protected void SetupCommand(string _text_command) {
		this.textCommand.Text = _text_command;
	}
}
