/*
 * Static helpers that place card objects under given slot transforms. Each setter first destroys
 * everything under its slot and wraps the data together with the unit list. It then asks the
 * caller's factory delegate to build the card from the monster or commander prefab and applies the
 * optional extra setup. Finally it parents the card to the slot, copies the slot's position and
 * rotation, and moves the card 2 units along negative z. SetCardPlateSize picks a sprite pattern
 * for the plate size.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 指定カードユーティリティ
/// </summary>
public class UnitEditTargetCard {
	// ------------------------------------------------------
	#region メインカードにモンスターをセットします.

	/// <summary>
	/// メインカードにモンスターをセットします.
	/// </summary>
	/// <param name="monster">モンスターデータ</param>
	/// <param name="transform">カード生成場所の座標</param>
	/// <param name="instantiateCardButton">カードオブジェクト生成メソッド</param>
	/// <param name="setCardOption">カードオブジェクトに対する追加オプション設定</param>
	/// <param name="unitlist">編成ユニットリスト</param>
	public static void SetBaseCard(
			SIM_Monster monster,
			Transform transform,
			Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonDelegate,
			Action<GameObject> setCardOptionDelegate,
			List<SIM_MonsterUnit> unitlist
			) {
		// The slot is cleared even when monster is null, so passing null empties it.
		GameObjectUtility.DestroyGameObjectChildren(transform);

		if (monster != null) {
			var monsterData = new UnitEditMonsterData(monster, unitlist);

			// ダミーのモンスターカードを生成
			GameObject addMonsterCardButtonObject = instantiateCardButtonDelegate(
					UnitEditApplicationScript.MonsterCardPrefab,
					new UnitEditCommonDefine.CardData(monsterData)
					);

			// モンスターカードに対して追加オプションの設定があれば行う
			if (setCardOptionDelegate != null) {
				// The extra setup runs before the card is parented and positioned.
				setCardOptionDelegate(addMonsterCardButtonObject);
			}

			// 指定位置へ配置
			addMonsterCardButtonObject.transform.parent = transform;
			addMonsterCardButtonObject.transform.position = transform.position;
			addMonsterCardButtonObject.transform.rotation = transform.rotation;
			// Translate works in the card's local space, which now matches the slot's rotation, so
			// the offset runs along the slot's own z axis.
			addMonsterCardButtonObject.transform.Translate( 0, 0, -2.0f );
		}
	}
	/// <summary>
	/// メインカードに司令官をセットします.
	/// </summary>
	/// <param name="commander">司令官データ</param>
	/// <param name="transform">カード生成場所の座標</param>
	/// <param name="instantiateCardButton">カードオブジェクト生成メソッド</param>
	/// <param name="setCardOption">カードオブジェクトに対する追加オプション設定</param>
	public static void SetBaseCard(
			SIM_Commander commander,
			Transform transform,
			Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonDelegate,
			Action<GameObject> setCardOptionDelegate,
			List<SIM_MonsterUnit> unitlist
			) {
		// Same clearing rule as the monster overload: a null commander leaves the slot empty.
		GameObjectUtility.DestroyGameObjectChildren(transform);

		if (commander != null) {
			var commanderData = new UnitEditCommanderData(commander, unitlist);

			// ダミーの司令官カードを生成
			GameObject addMonsterCardButtonObject = instantiateCardButtonDelegate(
					UnitEditApplicationScript.CommanderCardPrefab,
					new UnitEditCommonDefine.CardData(commanderData)
					);

			// カードに対して追加オプションの設定があれば行う
			if (setCardOptionDelegate != null) {
				setCardOptionDelegate(addMonsterCardButtonObject);
			}

			// 指定位置へ配置
			addMonsterCardButtonObject.transform.parent = transform;
			addMonsterCardButtonObject.transform.position = transform.position;
			addMonsterCardButtonObject.transform.rotation = transform.rotation;
			addMonsterCardButtonObject.transform.Translate( 0, 0, -2.0f );
		}
	}

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region サブカードにモンスターをセットします.

	/// <summary>
	/// サブカードにモンスターをセットします.
	/// </summary>
	/// <param name="monsterList">モンスターデータリスト</param>
	/// <param name="transform">カード生成場所の座標</param>
	/// <param name="instantiateCardButton">カードオブジェクト生成メソッド</param>
	/// <param name="setCardOption">カードオブジェクトに対する追加オプション設定</param>
	/// <param name="unitlist">編成ユニットリスト</param>
	public static void SetAddCards(
			List<SIM_Monster> monsterList,
			Transform[] transformArray,
			Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonDelegate,
			Action<GameObject> setCardOptionDelegate,
			List<SIM_MonsterUnit> unitlist
			) {
		// 指定された transformArray にぶら下がっているゲームオブジェクトをすべて削除します.
		for (int i = 0; i < transformArray.Length; i++) {
			// Every slot is cleared before any is filled, including slots with no monster to show.
			GameObjectUtility.DestroyGameObjectChildren(transformArray[i]);
		}

		// モンスタ一覧から
		for (var i = 0; i < transformArray.Length; i++) {

			// Slot i shows monsterList[i]. Slots past the list's end stay empty, and monsters
			// beyond the last slot are not shown; with 3 slots and 5 monsters, only the first 3
			// appear.
			if (i < monsterList.Count) {

				SIM_Monster monsterData = monsterList[i];
				// A null entry leaves its slot empty without shifting later monsters.
				if (monsterData != null) {

					UnitEditMonsterData monster = new UnitEditMonsterData(monsterData, unitlist);
					// ダミーのモンスターカードを生成
					GameObject addMonsterCardButtonObject = instantiateCardButtonDelegate(
							UnitEditApplicationScript.MonsterCardPrefab,
							new UnitEditCommonDefine.CardData(monster)
							);

					// モンスターカードに対して追加オプションの設定があれば行う
					if (setCardOptionDelegate != null) {
						setCardOptionDelegate(addMonsterCardButtonObject);
					}


					// 指定位置へ配置
					addMonsterCardButtonObject.transform.parent = transformArray[i];
					addMonsterCardButtonObject.transform.position = transformArray[i].position;
					addMonsterCardButtonObject.transform.rotation = transformArray[i].rotation;
					// Same placement as SetBaseCard: the slot's rotation, then 2 units along its
					// negative local z.
					addMonsterCardButtonObject.transform.Translate( 0, 0, -2.0f );
				}
			}
		}

	}

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region カードプレートのサイズ変更

	/// <summary>
	/// カードプレートのサイズ変更
	/// </summary>
	/// <param name="sprite">スプライト</param>
	/// <param name="sizeL">Lサイズならトゥルー</param>
	public static void SetCardPlateSize( PackedSprite sprite, bool sizeL ) {
		// Pattern 1 is used for the large plate and pattern 0 otherwise.
		int index = sizeL ? 1 : 0;
		SpriteUtility.SetPattern(sprite, index);
	}
	// ------------------------------------------------------
	#endregion
}
