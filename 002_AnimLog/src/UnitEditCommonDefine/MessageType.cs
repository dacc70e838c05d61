namespace UnitEditCommonDefine
{
	/// <summary>
	/// Message of the unit edit dialogs: the confirmations (UnitEditOkCancelWindowScript) first,
	/// then the notices (UnitEditOkWindowScript).
	/// </summary>
	public enum MessageType
	{
		Remove,						// 外す
		Replace,					// 入れ替え
		SkillUpCP,					// スキル強化 (CP)
		SkillUpDP,					// スキル強化 (DP)
		SkillLearnCP,				// スキル習得 (CP)
		SkillLearnDP,				// スキル習得 (DP)
		MonsterAwake,				// 覚醒
		Create,						// 生産
		CreateCancel,				// 生産中止
		Delete,						// 削除
		StatusUp,					// ステータス割り振り
		StatusReset,				// ステータスリセット
		UnitAutoSet,				// 自動編成
		DuelEntry,					// 決闘エントリー
		SkillLearnCPRetry,			// スキル習得の再挑戦 (CP)
		CommanderRemove,			// 将軍を外す
		CommanderReplace,			// 将軍の入れ替え

		SkillDelete,				// スキル削除
		SkillUpSccess,				// スキル強化成功
		SkillUpSccessLvUp,			// スキル強化成功 (レベルアップ)
		SkillUpGreatSuccess,		// スキル強化大成功
		SkillUpGreatSuccessLvUp,	// スキル強化大成功 (レベルアップ)
		SkillLearnSuccess,			// スキル習得成功
		SkillLearnFailure,			// スキル習得失敗
		MonsterAwakeExpUp,			// 覚醒経験値アップ
		MonsterAwakeSkillLvMaxUp,	// 覚醒でスキルレベル上限アップ
		MonsterAwakeLvMax,			// 覚醒レベル最大
		Tutorial1,
		Tutorial2,
		Tutorial3,
		Tutorial4,
		SysnthTutorial1,
		SysnthTutorial2,
		SysnthTutorial3,
		SysnthTutorial4,
		SysnthTutorialError1,
		SysnthTutorialError2,
		MonsterAwakeErrorOver,		// 覚醒経験値の超過
		MonsterAwakeErrorIncrease,	// 覚醒経験値が増えない
		MonsterAwakeErrorVariation,	// 覚醒素材の種類違い
		MonsterAwakeOnlyMarkOne,	// 覚醒マークは一つだけ
	}
}
