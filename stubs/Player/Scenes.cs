// The scene list: each scene name with the root classes from the repo that the scene holds. There are no
// scene files; the player builds each scene from this table. A class that is not in the build is skipped.
using System;
using System.Collections.Generic;

namespace Player
{
	public static class Scenes
	{
		/// <summary>The global objects that bootstrap creates (object name, class), children of one KeepGlobalObject root.</summary>
		public static readonly string[,] Globals =
		{
			{ "AppGlobal", "AppGlobal" }, { "ResourceManager", "ResourceManager" }, { "ServerWebAccessMain", "ServerWebAccessMain" },
			{ "QuitManager", "QuitManager" }, { "SEManager", "SEManager" }, { "MemoryManager", "MemoryManager" },
			{ "MultiLanguageTableLoader", "MultiLanguageTableLoader" }, { "BGMManager", "BGMManager" }, { "Noah", "LormeniaNoahHandler" },
			{ "InformationBar", "InformationBarGlobalScript" },
		};

		/// <summary>
		/// "Class.field" (the object's name given here, its own class, or the class declaring the field) → the component that the field's object carries in the scene, where the code reads that
		/// component from it (for a component field: the subclass; for an array of objects: one a component).
		/// "Name:A+B" names the object, where the code finds it by name, and gives it the components A and B;
		/// "...>Method" makes the control send Method to the field's owner when used, as the scene wires it.
		/// A GameObject field named for a prefab gets an asset (outside the scene) that the code instantiates,
		/// carrying the class it is named for (m_XPrefab: XScript or X) unless listed here; "@NAME" gives it the
		/// prefab NAME of the prefab list, "@." the object itself.
		/// </summary>
		public static readonly Dictionary<string, string> FieldParts = new Dictionary<string, string>
		{
			{ "TitleControl.m_world_text", "SystemText_ActiveScript" },
			// The footer and side menus, in the order of SimUI.MENU_DIRECTION.
			{ "SimUI.m_Menu", "MenuD:UICommon,MenuL:UIMenuL,MenuR:UIMenuR" },
			{ "UIMenuR.m_BaseListScript", "BaseListScript" },
			// A window's frame: nine sprites (corners, edges, centre) and the plate behind it.
			{ "NinePartsWindow.m_WindowParts", "UL:PackedSprite,UC:PackedSprite,UR:PackedSprite,CL:PackedSprite,CC:PackedSprite,CR:PackedSprite,DL:PackedSprite,DC:PackedSprite,DR:PackedSprite" },
			{ "NinePartsWindow.m_BgPlate", "BgPlate:UIButton" },
			{ "PoleGenericWindowScript.prefabGenericWindow", "GenericWindow" },
			{ "GenericWindow.m_OkButton", "OkButton:UIButton" },
			{ "GenericWindow.m_CancelButton", "CancelButton:UIButton" },
			{ "GenericWindow.m_CloseButtonObject", "CloseButton:UIButton" },
			// The side menu's small windows: list rows made from prefabs.
			{ "UIInfoRoot.m_ScrollListLineSpacePrefab", "@ListRow" },
			{ "UIInfoRoot.m_TitleNamePrefab", "@ListRow" },
			{ "UIInfoTimeFacility.m_CompBuildButton", "UIButton" },
			{ "UIInfoTimeFacility.m_TimeTab", "UIPanelTab" },
			{ "UIInfoTimeFacility.m_SplitLine", "@ListRow" },
			{ "UIInfoTimeFacility.m_BuildPrefab", "@TimeBuildItem" },
			{ "UIInfoTimeMonster.m_TimeTab", "UIPanelTab" },
			{ "SharedSystemFontScript.m_SystemFontPrefab", "SimpleSpriteSystemFont" },
			// A text area's rows: one column, two and three columns.
			{ "ReportTextAreaSystemScript.m_ListItems", "@TextLine,@TextColumns,@TextColumns" },
			{ "SystemText_Active_ContainerScript.m_Items", "Column0:SystemText_Active_ItemScript,Column1:SystemText_Active_ItemScript,Column2:SystemText_Active_ItemScript" },
			// The information bar: a window made for each message, its text in a system font.
			{ "InformationBarImp2Script.m_WindowPrefab", "NinePartsWindow" },
			{ "InformationBarImp2Script.m_FontPrefab", "SimpleSpriteSystemFont" },
			// The arena point shop's rows: the row, the goods part under it and the kind's detail part.
			{ "ArenaPointShopApplication.objectListItem", "ListItem:UIListItemContainer+APS_ListItem" },
			{ "ArenaPointShopApplication.objectListItemNormal", "ListItemNormal:APS_ListItemN" },
			{ "ArenaPointShopApplication.objectListItemN_Unit", "ListItemN_Unit:APS_ListItemN_Unit" },
			{ "ArenaPointShopApplication.objectListItemN_Etc", "ListItemN_Etc:APS_ListItemN_Etc" },
			{ "ArenaPointShopApplication.objectListItemDebris", "ListItemDebris:APS_ListItemD" },
			// Each ranking view's row.
			{ "RankingViewAlliance.m_ListItem", "UIListItemContainer+RankingListItemScript" },
			{ "RankingViewPersonalAll.m_ListItem", "UIListItemContainer+RankingPersonalListItemScript" },
			{ "RankingViewPersonalAttack.m_ListItem", "UIListItemContainer+RankingPersonalListItemScript" },
			{ "RankingViewPersonalDefense.m_ListItem", "UIListItemContainer+RankingPersonalListItemScript" },
			{ "RankingViewNation.m_ListItem", "UIListItemContainer+RankingNationListItemScript" },
			{ "RankingViewArena.m_ListItem", "UIListItemContainer+RankingArenaListItemScript" },
			{ "RankingViewArenaLastWeek.m_ListItem", "UIListItemContainer+RankingArenaListItemScript" },
			{ "RankingViewRaid.m_ListItem", "UIListItemContainer+RankingRaidListItemScript" },
			{ "RankingViewRaidLastWeek.m_ListItem", "UIListItemContainer+RankingRaidListItemScript" },
			{ "RankingViewRank.m_ListItem", "UIListItemContainer+RankingRankListItemScript" },
			{ "RankingViewRankTotal.m_ListItem", "UIListItemContainer+RankingRankListItemScript" },
			{ "RankingViewRankLast.m_ListItem", "UIListItemContainer+RankingRankListItemScript" },
			{ "RankingViewEvent.m_ListItem", "UIListItemContainer+RankingEventListItemScript" },
			// The replay's stage: each team's six small and three large monster places.
			{ "AnimLogStageTeamScript.m_SlotMonsterS", "S0,S1,S2,S3,S4,S5" },
			{ "AnimLogStageTeamScript.m_SlotMonsterL", "L0,L1,L2" },
			{ "ArenaDebrisLevelDialog.itemBoss", "itemBoss:UIListItemContainer+ArenaDebrisLevelListItem" },
			{ "ArenaTopApplicationScript.m_ScrollItem", "ScrollItem:UIListItemContainer+ArenaModeItemScript" },
			{ "DuelListApplicationScript.m_PrefabListItem", "UIListItemContainer+DuelListItemScript" },
			{ "DuelListItemScript.m_Button", "DuelButton:UIButton>Tap" },
			// The alliance boards' tabs, each a row of the tab list.
			{ "AllianceBBS_TopAppScript.m_TabAllianceBBS", "TabAllianceBBS:UIPanelTab+UIListItemContainer" },
			{ "AllianceBBS_TopAppScript.m_TabJoinBBS", "TabJoinBBS:UIPanelTab+UIListItemContainer" },
			{ "AllianceBBS_TopAppScript.m_TabWorldBBS", "TabWorldBBS:UIPanelTab+UIListItemContainer" },
			{ "AllianceBBS_TopAppScript.m_TabWarLog", "TabWarLog:UIPanelTab+UIListItemContainer" },
			// Unit edit: the units' layout, and the cards (a button that keeps its own prefab, its data and drop handler; the card's face).
			{ "UnitEditApplicationScript.m_UnitLayoutPrefab", "UnitEditLayoutViewUUScript" },
			{ "UnitEditApplicationScript.m_MonsterCardPrefab", "@MonsterCard" },
			{ "UnitEditApplicationScript.m_CommanderCardPrefab", "@CommanderCard" },
			{ "UnitEditApplicationScript.m_MonsterCardSpritePrefab", "CardMonsterInitializeScript+CardSpriteSizeScript" },
			{ "UnitEditApplicationScript.m_CommanderCardSpritePrefab", "CardCommanderInitializeScript+CardSpriteSizeScript" },
			{ "UnitEditThisPrefabScript.This", "@." },
			{ "ShopPackAppScript.m_PackScrollItem", "PackRow:UIListItemContainer+ShopPackScript" },
			{ "ProfileHistoricaSelectWindowScript.m_PrefabItem", "UIListItemContainer+ProfileHistoricaListItemScript" },
			// A season's history: the jobs raised, one level and one name a slot.
			{ "ProfileHistoryWindowItemScript.m_JobLevels", "JobLevel0:SpriteText,JobLevel1:SpriteText,JobLevel2:SpriteText,JobLevel3:SpriteText" },
			{ "ProfileHistoryWindowItemScript.m_JobNames", "JobName0:SpriteText,JobName1:SpriteText,JobName2:SpriteText,JobName3:SpriteText" },
			{ "TabAllianceBBS.panel", "AllianceBBSPanel:UIPanel+AllianceBBS_TopBBSScript" },
			{ "AllianceBBS_TopBBSScript.m_ListItem", "ThreadRow:UIListItemContainer+AllianceBBS_TopBBSItemScript" },
			{ "AllianceJoinBBS_TopBBSScript.m_ListItem", "ThreadRow:UIListItemContainer+AllianceJoinBBS_TopBBSItemScript" },
			{ "AllianceWorldBBS_TopBBSScript.m_ListItem", "ThreadRow:UIListItemContainer+AllianceWorldBBS_TopBBSItemScript" },
			{ "TabJoinBBS.panel", "JoinBBSPanel:UIPanel+AllianceJoinBBS_TopBBSScript" },
			{ "TabWorldBBS.panel", "WorldBBSPanel:UIPanel+AllianceWorldBBS_TopBBSScript" },
			{ "TabWarLog.panel", "WarLogPanel:UIPanel+AllianceWarLog_TopBBSScript" },
			// The alliance top's panel of related alliances: a list under its base object.
			{ "AllianceTopAppBaseScript.m_AreaB_ListBase", "AreaB_ListBase:UIScrollList" },
			// The area select: the scene's root that EnterAreaScript reads the chosen area and the mode from.
			{ "EnterAreaScript.ApplicationObj", "HomeSelect:HomeSelectApplicationScript+AreaNumManager" },

			// [9] city, world map, area select, trade

			// [10] shop packs, collection, CP

			// [11] arena

			// [12] reports, replay viewer, alliance, boards, profile

			// [13] mail, presents, auction, ruins

			// [14] unit edit, status
			// Unit edit's cameras, of the cards and of the UI: both see the screen one unit a pixel (a dropped card is placed by them).
			{ "UnitEditApplicationScript.m_Camera3D", "Camera3D:Camera+Player.UICamera" },
			{ "UnitEditApplicationScript.m_Camera2D", "Camera2D:Camera+Player.UICamera" },
			// Unit edit's selectors: the card order (two keys), the synthesis and the town whose units are shown (a button a town).
			{ "UnitEditApplicationScript.m_SortSelectorPrefab", "UnitEditSortSelectorScript" },
			{ "UnitEditSortSelectorScript.m_SortKeyTextArray", "SortKey1:SpriteText,SortKey2:SpriteText" },
			{ "UnitEditSortSelectorScript.m_SortOrderTextArray", "SortOrder1:SpriteText,SortOrder2:SpriteText" },
			{ "UnitEditApplicationScript.m_SkillLayoutSelectorPrefab", "UnitEditSkillLayoutSelectorScript" },
			{ "UnitEditApplicationScript.m_TownSelectorPrefab", "UnitEditTownSelectorScript" },
			{ "UnitEditTownSelectorScript.m_ButtonTownArray", "Town0,Town1,Town2,Town3,Town4,Town5,Town6" },
			// A card's state label (in a unit, on another field) over the card of the card file.
			{ "UnitEditApplicationScript.m_CardStateResource", "@UnitEditCardState" },
			// The synthesis layouts, in the order of UnitEditCommonDefine.UnitLayout.
			{ "UnitEditApplicationScript.m_LayoutPrefabArray", "@UnitEditLayoutSkillUp,@UnitEditLayoutSkillLearn,@UnitEditLayoutMonsterAwake,@UnitEditLayoutCommanderAwake" },
			// The commander awakening: each awake item's count (C, UC, R, SR), the dialogs (each sized by its collider, with the places of its buttons and
			// message), the result marks.
			{ "UnitEditLayoutViewCAScript.objectAwakeItem", "AwakeItemC,AwakeItemUC,AwakeItemR,AwakeItemSR" },
			{ "UnitEditLayoutViewCAScript.textNumAwakeItem", "NumC:SpriteText,NumUC:SpriteText,NumR:SpriteText,NumSR:SpriteText" },
			{ "UnitEditLayoutViewCAScript.dialogTryNormal", "@UnitEditAwakeDialog" },
			{ "UnitEditLayoutViewCAScript.dialogTryWarning", "@UnitEditAwakeDialog" },
			{ "UnitEditLayoutViewCAScript.dialogRetry", "@UnitEditAwakeDialog" },
			{ "UnitEditLayoutViewCAScript.dialogSuccess", "@UnitEditAwakeDialog" },
			{ "UnitEditLayoutViewCAScript.dialogFailure", "@UnitEditAwakeDialog" },
			{ "UnitEditLayoutViewCAScript.topDialogMessage", "DialogMessage:SimpleSpriteSystemFont" },
			{ "UnitEditLayoutViewCAScript.objectSuccess", "Success:UnitEditCounterScript" },
			{ "UnitEditLayoutViewCAScript.objectFailed", "Failed:UnitEditCounterScript" },
			// The synthesis effect's card places: the card's front and back.
			{ "CompositionEffectCardHolderScript.m_FrontCardArray", "FrontCard" },
			{ "CompositionEffectCardHolderScript.m_BackCardArray", "BackCard" },
			// The item storage (its own requests beside the sell screen's): a row an item (its check box marks it for sale, its name shows the
			// detail), the detail, the sale window.
			{ "StatusWareApplicationScript.m_NetAccess", "WareNetAccess:StatusNetAccessScript" },
			{ "StatusWareApplicationScript.m_ListItemPrefab", "@StatusWareListItem" },
			{ "StatusWareApplicationScript.m_DetailPrefab", "UIListItemContainer+DetailWareListScript" },
			{ "StatusWareApplicationScript.m_SellWindowPrefab", "@StatusSellWindow" },
			{ "WareListScripts.m_EnableButton", "CheckButton:UIStateToggleBtn>ButtonTap" },
			{ "WareListScripts.m_ButtonName", "NameButton:UIButton>Tap" },
			{ "DetailWareListScript.m_ExpGaugeObj", "ExpGauge:StatusExpGaugeScript" },
			{ "DetailWareListScript.m_EffectTextPrefab", "SpriteText" },
			// The equipment strengthening: the slot the base is dropped on (its collider is the area), the rows' template (a row is pressed
			// on its drag button and dropped on the slot, its check box marks a material), the detail, the result window.
			{ "StatusEquipStrengthApplicartionScript.m_PowerupList", "PowerupList:BoxCollider" },
			{ "StatusEquipStrengthApplicartionScript.m_ListItem", "ListItem:UIListItemContainer+StrengthListScripts+StatusStrengthItemSetDraggedScript" },
			{ "StatusEquipStrengthApplicartionScript.m_PowerupWindowPrefab", "@StatusPowerupWindow" },
			{ "StatusEquipStrengthApplicartionScript.m_ResultWindowPrefab", "StatusEquipStrengthResultWindowScript" },
			{ "StatusStrengthItemSetDraggedScript.m_button", "DragButton:UIButton" },
			{ "StatusStrengthItemSetDraggedScript.m_Container", "@." },
			{ "StrengthListScripts.m_EnableButton", "CheckButton:UIStateToggleBtn>TapCheck" },
			{ "StrengthListScripts.m_DetailObj", "Detail:UIListItemContainer+ActUIDetailItem" },
			{ "StatusEquipStrengthResultWindowScript.m_GenericWindow", "GenericWindow:GenericWindow" },
			{ "StatusExpGaugeScript.m_GageBarLeft", "GageBarLeft:SimpleSprite" },
			{ "StatusExpGaugeScript.m_GageBarCenter", "GageBarCenter:SimpleSprite" },
			{ "StatusExpGaugeScript.m_GageBarRight", "GageBarRight:SimpleSprite" },
			// The generic window's text is its SimpleSpriteSystemFont child (the confirmations find it by that name).
			{ "GenericWindow.m_SystemFontSprite", "SimpleSpriteSystemFont:SimpleSpriteSystemFont" },
			// A commander card's window: the holder that pages through the commanders, around the card's window.
			{ "UnitEditApplicationScript.m_CommanderCardWindowPrefab", "UnitEditCommanderCardWindowScript" },
			{ "CommanderCardWindowScript.m_BaseWindowPrefab", "@Window/GenericWindow" },
			{ "CommanderCardWindowScript.m_CardSprite", "CardSprite:CommanderCardWindowCardSpriteScript+SimpleSprite" },
			// A monster card's window: its scroll arrows (forward, back), a skill row's detail button.
			{ "MonsterCardWindowScript.m_ArrowArray", "ArrowForward,ArrowBack" },
			{ "MonsterCardWindowSkillScript.m_DetailButton", "DetailButton:UIButton>TapDetail" },

			// [15] action game

			// [16] sound, start-up screens
		};

		/// <summary>Component → the components that its object always carries too, where the code reads them from it.</summary>
		public static readonly Dictionary<string, string> Companions = new Dictionary<string, string>
		{
			{ "SystemFontRenderManager", "MeshRenderer" },
			{ "SimpleSpriteSystemFontUV", "MeshRenderer" },
			{ "SimpleSpriteSystemFont", "MeshRenderer+SimpleSprite" },
		};

		/// <summary>
		/// Resources path → the prefab that the code loads from it: the components of its object ("A+B"), then one
		/// child object a further entry ("Name:A+B" names the object). A path not listed loads a blank object.
		/// </summary>
		public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
		{
			{ "SIM/InfoWindow/Prefabs/InfoWindow", new[] { "PoleGenericWindowScript", "InfoWindowScript" } },
			// Windows that ask or tell and record the button tapped.
			{ "Window/GenericWindow", new[] { "GenericWindow" } },
			{ "SIM/Alliance/AllianceTop/Prefabs/AlcWindow_Message", new[] { "PoleGenericWindowScript" } },
			{ "SIM/Arena/DuelList/Prefabs/DuelListConfirmWindow", new[] { "PoleGenericWindowScript" } },
			{ "SIM/Arena/DuelList/Prefabs/DuelListMessageWindow", new[] { "PoleGenericWindowScript" } },
			{ "SIM/Arena/DuelList/Prefabs/DuelListNoEntryWindow", new[] { "DuelListNoEntryWindowScript" } },
			{ "SIM/Shop/Prefabs/ShopPoleConfirmWindow", new[] { "PoleGenericWindowScript" } },
			{ "SIM/Shop/Prefabs/ShopPoleMessageWindow", new[] { "PoleGenericWindowScript" } },
			{ "SIM/Profile/ProfileTerritorySelectWindow", new[] { "ProfileTerritorySelectWindowScript" } },
			{ "SIM/Profile/ProfileHistoricaSelectWindow", new[] { "ProfileHistoricaSelectWindowScript" } },
			{ "Window/Window01", new[] { "NinePartsWindow" } },
			{ "Window/Window02", new[] { "NinePartsWindow" } },
			{ "Window/Window03", new[] { "NinePartsWindow" } },
			{ "Window/Window04", new[] { "NinePartsWindow" } },
			{ "Window/Window05", new[] { "NinePartsWindow" } },
			{ "SIM/CardMini/Prefabs/MonsterCardMiniPrefab", new[] { "CardMiniMonsterInitializeScript" } },
			{ "SIM/Mail/MailBoxListItemPrefab", new[] { "UIListItemContainer+MailListItemScript" } },
			{ "SIM/Ruin/RuinUnderCaptureListItemPrefab", new[] { "UIListItemContainer+RuinUnderCaptureListItemScript" } },
			{ "SIM/Ruin/RuinCaptureListItemPrefab", new[] { "UIListItemContainer+RuinCaptureListItemScript" } },
			{ "SIM/AnimationLog/Prefabs/Soft/Prop/PropTrap", new[] { "AnimLogTrapScript" } },
			{ "MonsterCard", new[] { "UnitEditUIButtonScript+UnitEditThisPrefabScript+UnitEditCardDragDropDelegateHolderScript+UnitEditMonsterDataHolderScript+UnitEditCardStateScript+UnitEditCardOnListScript+UnitEditCardLinkScript+UnitEditCounterScript+UnitEditCardDraggedScript" } },
			{ "CommanderCard", new[] { "UnitEditUIButtonScript+UnitEditThisPrefabScript+UnitEditCardDragDropDelegateHolderScript+UnitEditCommanderDataHolderScript+UnitEditCardStateScript+UnitEditCardOnListScript+UnitEditCardLinkScript+UnitEditCounterScript+UnitEditCardDraggedScript" } },
			{ "TextColumns", new[] { "UIListItemContainer+SystemText_Active_ContainerScript" } },
			{ "TextLine", new[] { "UIListItemContainer", "Text:SystemText_Active_ItemScript" } },
			{ "ListRow", new[] { "UIListItemContainer", "SpriteText" } },
			{ "TimeBuildItem", new[] { "UIInfoTimeBuildListItemContainer", "Lv:SpriteText", "Time:SpriteText", "CancelButton:UIButton", "Name:SimpleSpriteSystemFontUV" } },

			// [9] city, world map, area select, trade

			// [10] shop packs, collection, CP

			// [11] arena

			// [12] reports, replay viewer, alliance, boards, profile

			// [13] mail, presents, auction, ruins

			// [14] unit edit, status
			// Unit edit's sort key selector and its rows; the synthesis layouts (those that are not in the repo show nothing).
			{ "SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorPrefab", new[] { "UnitEditSortKeySelectorScript" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorListItemPrefab", new[] { "UIListItemContainer+UnitEditSortKeySelectorListItemScript" } },
			{ "UnitEditCardState", new[] { "SimpleSprite", "Text:SpriteText" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditCpButtonBig", new[] { "UnitEditCpButtonBig+CommonButton" } },
			{ "UnitEditAwakeDialog", new[] { "BoxCollider2D", "Buttons link", "Message link:BoxCollider2D" } },
			{ "StatusWareListItem", new[] { "UIListItemContainer+WareListScripts" } },
			// The sale and power-up windows: their buttons (TapOK, TapCancel, TapClose).
			{ "StatusSellWindow", new[] { "WareSellWindowScript", "OkButton:UIButton", "CancelButton:UIButton" } },
			{ "StatusPowerupWindow", new[] { "PowerupWindowScript", "OkButton:UIButton", "CancelButton:UIButton" } },
			// The commander awakening's effect: the card and the awake item, the light that plays (one second, no art); the other parts are blank.
			{ "CompositionEffect/Prefabs/ef_prefab_compose_kyouka_commander/compose_card", new[] { "CompositionEffectCardHolderScript" } },
			{ "CompositionEffect/Prefabs/ef_prefab_compose_kyouka_commander/compose_kyouka_card_01", new[] { "CompositionEffectCardHolderScript" } },
			{ "CompositionEffect/Prefabs/ef_prefab_compose_kyouka_commander/compose_kyouka_ripple", new[] { "Animation+Player.EffectAnimation" } },
			{ "CompositionEffect/Prefabs/ef_prefab_monster_card/front_card_commander", new[] { "CardCommanderInitializeScript+CardSpriteSizeScript" } },
			{ "CompositionEffect/Prefabs/ef_prefab_monster_card/front_card_stigma", new[] { "PackedSprite" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab", new[] { "UIScrollList" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditCardSynthesisEffectPrefab", new[] { "UnitEditCardSynthesisEffectScript" } },
			{ "UnitEditLayoutSkillUp", new[] { "UnitEditLayoutViewSUScript" } },
			{ "UnitEditLayoutSkillLearn", new[] { "UnitEditLayoutBase" } },
			{ "UnitEditLayoutMonsterAwake", new[] { "UnitEditLayoutBase" } },
			{ "UnitEditLayoutCommanderAwake", new[] { "UnitEditLayoutViewCAScript+UnitEditScrollListArrowScript" } },
			// A monster card's window: the card inside its list (the card's face, its level-up mark) and a skill's row.
			{ "SIM/MonsterCardWindow/MonsterCardWindowInnerPrefab", new[] { "MonsterCardWindowInnerScript" } },
			{ "SIM/MonsterCardWindow/MonsterCardFullSizeSSpritePrefab", new[] { "SimpleSprite+MonsterCardWindowCardSpriteScript+MonsterCardWindowCardParamScript" } },
			{ "SIM/MonsterCardWindow/MonsterCardFullSizeLSpritePrefab", new[] { "SimpleSprite+MonsterCardWindowCardSpriteScript+MonsterCardWindowCardParamScript" } },
			{ "SIM/MonsterCardWindow/MonsterCardLevelUpSpritePrefab2", new[] { "PackedSprite" } },
			{ "SIM/MonsterCardWindow/MonsterCardWindowSkillPrefab", new[] { "UIListItemContainer+MonsterCardWindowSkillScript" } },

			// [15] action game

			// [16] sound, start-up screens
		};

		/// <summary>Scenes whose root class is in the repo but that are not in the scene list yet (they load empty): scene → that class.</summary>
		public static readonly Dictionary<string, string> Unlisted = new Dictionary<string, string>
		{
			{ "CityBuild", "CityBuild" }, { "FieldMapDetail", "FieldMapDetail" },
			{ "ActStgTest", "ActStgTest" }, { "ActStgBase", "ActMain" },
			{ "ProfileTerritory", "ProfileTerritoryApplicationScript" },
		};

		/// <summary>
		/// Scene name → its root objects, one GameObject each: "A+B" puts the components A and B on one object
		/// (the first names it, or "Name:A+B"), as scripts that GetComponent their neighbours need; "A>Name:C,Name:D" puts
		/// children under it, as scripts that look for their parts below them need.
		/// </summary>
		public static readonly Dictionary<string, string[]> Roots = new Dictionary<string, string[]>
		{
			{ "preboot", new[] { "PreBoot" } },
			{ "bootstrap", new[] { "Player.BootstrapRoot" } },
			{ "IAPSetup", new[] { "Player.IAPSetupRoot" } },
			{ "LoadAsset", new[] { "Player.LoadAssetRoot" } },
			{ "SceneTransition", new[] { "SceneTransitionScript" } },
			{ "StartupCheck", new[] { "StartupCheckSequence" } },
			{ "title", new[] { "TitleControl" } },
			{ "KCIDEntry", new[] { "Player.KCIDEntryRoot" } },
			{ "WorldSelect", new[] { "Player.WorldSelectRoot" } },
			{ "UserNameEntry", new[] { "Player.UserNameEntryRoot" } },
			{ "AccountTop", new[] { "UserInfoApplicationScirpt" } },
			{ "HomeSelect", new[] { "EnterAreaScript" } },
			{ "NotificationSetup", new[] { "NotificationSetup" } },
			{ "City", new[] { "City+CityArea+CityFacility+CityMoveChip" } },
			{ "UICommon", new[] { "SimUI" } },
			{ "Shop", new[] { "ShopApplicationScript", "ShopPackAppScript" } },
			{ "ShopCollection", new[] { "ShopCollectionApplicationScript" } },
			{ "ArenaTop", new[] { "ArenaTopApplicationScript" } },
			{ "ArenaPointShop", new[] { "ArenaPointShopApplication" } },
			{ "DuelList", new[] { "DuelListApplicationScript" } },
			// The rankings: one view a kind, under the manager.
			{ "Ranking", new[] { "RankingViewManager>Alliance:RankingViewAlliance,PersonalAll:RankingViewPersonalAll,PersonalAttack:RankingViewPersonalAttack,"
				+ "PersonalDefense:RankingViewPersonalDefense,Nation:RankingViewNation,Arena:RankingViewArena,ArenaLastWeek:RankingViewArenaLastWeek,"
				+ "Raid:RankingViewRaid,RaidLastWeek:RankingViewRaidLastWeek,Rank:RankingViewRank,RankTotal:RankingViewRankTotal,RankLast:RankingViewRankLast" } },
			{ "RuinList", new[] { "RuinApplicationScript" } },
			{ "ReportBattle", new[] { "ReportBattleApplicationScript" } },
			{ "AnimationLog", new[] { "AnimLogApplicationScript" } },
			{ "AllianceBoot", new[] { "AllianceBootScript" } },
			{ "AllianceReboot", new[] { "AllianceRebootScript" } },
			{ "AllianceTOP", new[] { "AllianceTopAppScript" } },
			{ "AllianceTOPOthers", new[] { "AllianceTopOthersAppScript" } },
			{ "AllianceManage", new[] { "AllianceManageAppScript" } },
			{ "AllianceRequest", new[] { "AllianceRequestAppScript" } },
			{ "AllianceBBS_TOP", new[] { "AllianceBBS_TopAppScript" } },
			{ "AllianceBBS_Content", new[] { "AllianceBBS_ContentAppScript" } },
			{ "AllianceBBS_New", new[] { "AllianceBBS_NewAppScript" } },
			{ "AllianceBBS_Writing", new[] { "AllianceBBS_WritingAppScript" } },
			{ "AllianceBBS_Select", new[] { "AllianceBBS_SelectAppScript" } },
			{ "AllianceBBS_Recruiting", new[] { "AllianceBBS_RecruitingAppScript" } },
			{ "ProfileTop", new[] { "ProfileTopApplicationScript" } },
			{ "ProfileHistory", new[] { "ProfileHistoryApplicationScript" } },
			{ "Mail", new[] { "MailBoxScript" } },
			{ "UnitEdit", new[] { "UnitEditApplicationScript+UnitEditBootupScript", "UnitEditMenuBarScript+UICommon" } },

			// [9] city, world map, area select, trade

			// [10] shop packs, collection, CP

			// [11] arena

			// [12] reports, replay viewer, alliance, boards, profile

			// [13] mail, presents, auction, ruins

			// [14] unit edit, status
			// The status screens (StatusTop, which opens them, is not in the repo): the item sell screen with the item storage, and the
			// equipment strengthening; their requests find the screen as the object "Application".
			{ "StatusItemSell", new[] { "Application:StatusItemSellApplicationScript+StatusWareApplicationScript+StatusNetAccessScript+UICommon" } },
			{ "StatusEquipStrength", new[] { "Application:StatusEquipStrengthApplicartionScript+StatusNetAccessScript+UICommon" } },
			// The synthesis effect, loaded over unit edit: its root, which the effect finds by name.
			{ "compose", new[] { "_EffectRoot:CompositionEffectPrefabLoadScript" } },

			// [15] action game

			// [16] sound, start-up screens
		};
	}
}
