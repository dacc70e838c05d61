/** 
 * @file	共通メニュー_ゲージ制御スクリプトファイル
 */

using UnityEngine;


/** 
 * CommonGauge
 * 共通メニュー_ゲージ制御スクリプトクラス
 * 現状では、EZggGaugeとやっていることはほとんど変わらず。
 */
[AddComponentMenu("Scripts/CommonMenu/Gauge")]
public class CommonGauge : MonoBehaviour
{
	public SpriteRoot scriptBarLeft;		//!< 描画スプライトの左側
	public SpriteRoot scriptBarCenter;		//!< 描画スプライトの中央（左右にくっつける）
	public SpriteRoot scriptBarRight;		//!< 描画スプライトの右側

	/**
	 * @param	_num		ゲージ量
	 * @param	_max		ゲージ最大値
	 */
	public void SetValue(float _num, float _max)
	{
		//ゲージ進捗度の計算
		float percent = _num / _max;
		//範囲の補正
		if (float.IsNaN(percent))
		{
			// 0/0 gives NaN and is treated as empty; a positive value divided by 0 gives infinity
			// and is clamped to 1.
			percent = 0;
		}
		if (percent < 0)
		{
			percent = 0;
		}
		else if (percent > 1)
		{
			percent = 1;
		}

		//ゲージ進捗が無い（_numが0)ならば非表示
		if (percent == 0)
		{
			scriptBarLeft.gameObject.SetActive(false);
			scriptBarCenter.gameObject.SetActive(false);
			scriptBarRight.gameObject.SetActive(false);
		}
		else
		{
			//スプライトのリンク化
			scriptBarLeft.gameObject.SetActive(true);
			scriptBarCenter.gameObject.SetActive(true);
			scriptBarRight.gameObject.SetActive(true);

			float baseWidth = scriptBarLeft.width + scriptBarCenter.width + scriptBarRight.width;
			// Example: with left 10, center 50 and right 10, the base is 70; at 0.5 the center
			// becomes 35 − 20 = 15, so its scale is 0.3.
			float centerPartWidth = (baseWidth * percent) - scriptBarLeft.width - scriptBarRight.width;
			if (centerPartWidth < 0)
			{
				// Below the combined width of the end pieces, the center is collapsed and the
				// right piece sits against it.
				centerPartWidth = 0;
			}
			scriptBarCenter.transform.localScale = new Vector3(centerPartWidth / (float)scriptBarCenter.width, 1, 1);
			float new_x = scriptBarCenter.transform.localPosition.x + centerPartWidth;
			// The right piece moves to the stretched center's right edge and keeps the left
			// piece's y and z.
			scriptBarRight.transform.localPosition = new Vector3(new_x, scriptBarLeft.transform.localPosition.y, scriptBarLeft.transform.localPosition.z);
		}

	}

}
