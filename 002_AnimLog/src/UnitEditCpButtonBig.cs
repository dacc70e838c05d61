/*
 * Sets up a large CP/DP button. SetupProgress points the attached CommonButton at a method, called
 * by name on the given script, and shows either the CP header or the DP header. The SetupView
 * overloads fill in localized texts.
 */
using UnityEngine;

public class UnitEditCpButtonBig : MonoBehaviour {
  //==============================================
  //プロパティのテキスト表示設定
  //==============================================
  [SerializeField] SpriteText textRate;
  [SerializeField] SpriteText textUserValue;
  [SerializeField] SpriteText textNeedValue;
  
  [SerializeField] GameObject topCp;
  [SerializeField] GameObject topDp;
  
  public void SetupProgress(MonoBehaviour _tap_script, string _tap_method_name, bool _is_cp) {
    var _bt = gameObject.GetComponent<CommonButton>();
    _bt.scriptWithMethodToInvoke = _tap_script;
    _bt.methodToInvoke = _tap_method_name;
    
    topCp.gameObject.SetActive(_is_cp);
    topDp.gameObject.SetActive(!_is_cp);
  }

  public void SetupView(int _num_rate, int _num_need) {
    // Each number is formatted with N0 (group separators, no decimals) and replaces [VALUE_01] in
    // the localized string.
    textRate.Text     = MLTable.GetString(3239).Replace("[VALUE_01]", _num_rate.ToString("N0"));
		textNeedValue.Text = MLTable.GetString(3237).Replace("[VALUE_01]", _num_need.ToString("N0"));
	}
  
  public void SetupView(int _num_user) {
    textUserValue.Text = MLTable.GetString(3237).Replace("[VALUE_01]", _num_user.ToString("N0"));
  }
}
