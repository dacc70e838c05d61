using UnityEngine;
using MagicaEnum;
using AllianceBBS;

// コンポーネントとしての機能が不要な場合、AddComponentMenu("") で
// ドロップダウンリストに表示されなくする
// 独自 Component は、scene にアタッチ しない限り MonoBehaviour の
// インスタンスは作成されずインスペクタで値を持たせる事も出来ない
[AddComponentMenu("")]
public class AllianceBBS_RecruitingAppScript : AllianceAppBaseScript 
{
	/// <summary>
	///   ボタンが押されたら呼ばれる
	/// </summary>
	private void TapReturn()
	{
		// Fades out before moving to the alliance top scene.
		StartCoroutine( WaitFadeOut( "AllianceTOP" ) );
	}
}
