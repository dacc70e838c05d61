/*
 * Looks up display text for an alliance's recruitment flag in MLTable by string ID: a short state
 * name, or a one-line recruiting comment.
 */
using UnityEngine;

public static class Alliance
{
	public static string GetRecruitmentStateName(int recruit_flg)
	{
		switch(recruit_flg)
		{
		case 0:		return MLTable.GetString(1516);		// 勧誘拒否
		case 1:		return MLTable.GetString(1514);		// 誰でも歓迎
		case 2:		return MLTable.GetString(1515);		// 審査して参加
		case 3:		return MLTable.GetString(1517);		// 課金で参加
		}
		// Any flag outside 0 to 3, negatives included, gets this fallback string.
		return MLTable.GetString(969);
	}

	public static string GetRecruitmentStateCommentShort(int recruit_flg)
	{
		switch(recruit_flg)
		{
		case 0:		return MLTable.GetString(107);		// 我々は勧誘はしていない。敢えて来たい奴だけ来い。
		case 1:		return MLTable.GetString(105);		// 誰でも歓迎。新たな仲間をお待ちしています。
		case 2:		return MLTable.GetString(106);		// 審査して参加。我々の公約を守れるか？
		case 3:		return MLTable.GetString(108);		// 課金で参加。課金すれば歓迎します。
		}
		// Any other flag falls back to this default comment.
		return MLTable.GetString(100);
	}
}
