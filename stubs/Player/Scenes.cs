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
		/// "...>Method" makes the control send Method to the field's owner when used, as the scene wires it; "-" leaves the field empty;
		/// "=VALUE" gives a number or string field the value the scene sets, and a component field the object of that name made
		/// already under the owner (one object that two fields name; also an item of an array of objects).
		/// "!..." keeps the object hidden at first, as the scene does with a dialog that the code shows when it opens it;
		/// "~A" gives the component A switched off, until the code turns it on.
		/// A GameObject field named for a prefab gets an asset (outside the scene) that the code instantiates,
		/// carrying the class it is named for (m_XPrefab: XScript or X) unless listed here; "@NAME" gives it the
		/// prefab NAME of the prefab list, "@." the object itself, "@.." the object above it.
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
			{ "GenericWindow.m_OkButton", "OkButton:UIButton>TapOK" },
			{ "GenericWindow.m_CancelButton", "CancelButton:UIButton>TapCancel" },
			{ "GenericWindow.m_CloseButtonObject", "CloseButton:UIButton>TapClose" },
			// The side menu's small windows: list rows made from prefabs.
			{ "UIInfoRoot.m_ScrollListLineSpacePrefab", "@ListRow" },
			{ "UIInfoRoot.m_TitleNamePrefab", "@ListRow" },
			{ "UIInfoTimeFacility.m_CompBuildButton", "CompBuildButton:UIButton>PushCompBuildButton" },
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
			// A war log row: its date; a tap shows the war's summary (ScrollTextDialog).
			{ "AllianceWarLog_TopBBSScript.m_ListItem", "@WarLogRow" },
			{ "ScrollTextDialog.m_BaseText", "m_BaseText:SystemText_Active2Script+UIListItemContainer" },
			// The alliance top's panel of related alliances: a list under its base object.
			{ "AllianceTopAppBaseScript.m_AreaB_ListBase", "AreaB_ListBase:UIScrollList" },
			// The area select: the scene's root that EnterAreaScript (under it) reads the chosen area and the mode from.
			{ "EnterAreaScript.ApplicationObj", "@.." },

			// city, world map, area select, trade
			// The town camera: the object that a scroll moves carries the camera, which looks down on the town.
			{ "CityCamera.m_TranslateObject", "TownCamera:Camera" },
			// A facility's window: level up (or rebuild / remove, as the code sets it), pull down, the facility's own action (the code names it), a spare.
			{ "CityFacilityWindowBase.m_Button", "LevelUp:UIButton>PushLevelUp,Break:UIButton>PushBreak,Action:UIButton>,Other:UIButton" },
			{ "CityFacilityWindow.m_CloseButton", "CloseButton:UIButton>PushClose" },
			// The side menu's build button lists the facilities the town may build (CityBuild), one row a kind.
			{ "UIMenuR.m_BuildButton", "m_BuildButton:UIButton>PushBuildButton" },
			{ "CityBuild.m_ItemPrefab", "@CityBuildRow" },
			// The monster timers' rows: a monster being made, a unit marching out or back (its commander's picture), the headings' buttons.
			{ "UIInfoTimeMonster.m_MonsterPrefab", "@TimeMonsterItem" },
			{ "UIInfoTimeMonster.m_Sally", "@TimeSortieItem" },
			{ "UIInfoTimeMonster.m_Return", "@TimeSortieItem" },
			{ "UIInfoTimeMonster.m_SallyButtonPrefab", "@TimeHeadButton" },
			{ "UIInfoTimeMonster.m_ReturnButtonPrefab", "@TimeHeadButton" },
			{ "UIInfoTimeMonster.m_SallyNumberTextPrefab", "@ListRow" },
			{ "UIInfoTimeMonster.m_SplitLine", "@ListRow" },
			{ "UIInfoTimeMonster.m_SplitLineCreate", "@ListRow" },
			{ "UIInfoTimeSortieListItemContainer.m_commanderSprite", "CommanderSprite:MeshRenderer" },
			// The trade window: per resource (stone, wood, iron) a slider and a number field, each sending the window its handler when moved or typed; the town's UI is found when it opens.
			{ "TradeApplicationScript.m_Sliders", "StoneSlider:UISlider>SlideStone,WoodSlider:UISlider>SlideWood,IronSlider:UISlider>SlideIron" },
			{ "TradeApplicationScript.m_NumInputFields", "StoneField:UITextField>EventStoneInputField,WoodField:UITextField>EventWoodInputField,IronField:UITextField>EventIronInputField" },
			{ "TradeApplicationScript.m_GameObjectSliders", "StoneSliderObject,WoodSliderObject,IronSliderObject" },
			{ "TradeApplicationScript.m_ConfirmationWindow", "ConfirmationWindow:GenericWindow" },
			{ "TradeApplicationScript.m_SimUI", "-" },
			{ "TradeApplicationScript.m_uiManager", "-" },
			// The world map (WorldControl): its camera, the chip of each kind of field, the square's status window and the bookmark's name input.
			{ "WorldCameraControl.m_Camera", "MapCamera:Camera" },
			{ "MapChipController.m_chips", "@MapChipPlain,@MapChipCastle,@MapChipFortress,@MapChipRuins,@MapChipDungeon" },
			{ "MasuStatusWindow.m_sysFontSprite", "TextSprite:MeshRenderer+SimpleSprite" },
			{ "MasuStatusWindow.m_sysFontAnchor", "Anchor0:SpriteText,Anchor1:SpriteText,Anchor2:SpriteText,Anchor3:SpriteText,Anchor4:SpriteText,Anchor5:SpriteText,Anchor6:SpriteText,Anchor7:SpriteText,Anchor8:SpriteText,Anchor9:SpriteText,Anchor10:SpriteText,Anchor11:SpriteText,Anchor12:SpriteText,Anchor13:SpriteText,Anchor14:SpriteText,Anchor15:SpriteText" },
			{ "MasuStatusWindow.m_iconBuild", "IconBuild:MeshRenderer+PackedSprite" },
			{ "MasuStatusWindow.m_detailButton", "DetailButton:UIButton>PushDetail" },
			{ "MasuStatusWindow.m_closeButton", "StatusCloseButton:UIButton>PushClose" },
			{ "MasuStatusWindow.m_coordButton", "BookmarkButton:UIButton>PushBookmark" },
			{ "MasuStatusWindow.m_dispatchButton", "DispatchButton:UIButton>PushDispatch" },
			{ "BookmarkInput.m_okButton", "BookmarkOkButton:UIButton>OkButton_cb" },
			{ "BookmarkInput.m_cancelButton", "BookmarkCancelButton:UIButton>CancelButton_cb" },
			{ "BookmarkInput.m_sprite", "BookmarkSprite:MeshRenderer+SimpleSprite" },
			// The right menu's move points: the tab's panel makes its body, the bookmarks one row each; the minimap switch.
			{ "m_MovePointTab.panel", "MovePointPanel:UIPanel+UIInfoMovePointProxy" },
			{ "UIInfoMovePointProxy.m_UICommon", "-" },
			{ "UIInfoMovePoint.m_UICommon", "-" },
			{ "UIInfoMovePoint.m_BookmarkItemPrefab", "@MovePointItem" },
			{ "UIInfoMovePointListItemContainer.m_DeleteButton", "DeleteButton:UIButton>PushDeleteButton" },
			{ "UIMenuR.m_MiniMapSw", "m_MiniMapSw:UIStateToggleBtn>PushMinimapButton" },
			// The units at a field (DispatchDetail): ten rows a page, the row template, one tab (three where the field's attribute asks).
			{ "DispatchDetail.num_list_item_max", "=10" },
			{ "DispatchDetail.list_item", "ListItem:DispatchListItem+UIListItemContainer" },
			{ "DispatchDetail.list_tabs", "Tab0:UIPanelTab,Tab1:UIPanelTab,Tab2:UIPanelTab" },
			{ "DispatchDetail.field_name_text", "FieldName:SystemText_Active2Script" },
			// The field detail's right menu: sortie, build (or detail), the town, destroy, back to the map.
			{ "UIMenuR_FieldMapDetail.m_Button", "SortieButton:UIButton,BuildButton:UIButton,OperateButton:UIButton>PushOperateButton,DestroyButton:UIButton,ReturnButton:UIButton>PushBackButton" },
			// The area select's rows, one an area.
			{ "HomeSelectApplicationScript.m_ItemPrefab", "@CityBuildRow" },
			{ "OfficerFinishWindowScript.PrefabItem", "@OfficerFinishItem" },

			// shop packs, collection, CP
			// The shop's pack list: where it comes to rest, that pack is chosen; the chosen pack's draw buttons, each its own handler.
			{ "ShopPackAppScript.PackScrollList", "PackScrollList:ShopUIScrollList>OnSelectPack" },
			{ "ShopPackBuyButtonsScript.m_Buttons", "BuyButton1:ShopBuyPackButtonScript+UIButton>TapButton1,BuyButton2:ShopBuyPackButtonScript+UIButton>TapButton2,BuyButton3:ShopBuyPackButtonScript+UIButton>TapButton3" },
			{ "ShopBuyPackButtonScript.m_CenterText", "CenterText:SpriteText+MeshRenderer" },
			// The pack page's buttons.
			{ "ShopPackAppScript.m_LineupButton", "LineupButton:UIButton>TapLineup" },
			{ "ShopPackAppScript.m_DropRateButton", "DropRateButton:UIButton>TapRate" },
			{ "ShopPackAppScript.PackHistoryButton", "PackHistoryButton:UIButton>TapPackHistory" },
			{ "ShopPackAppScript.CollectionButton", "CollectionButton:UIButton>TapCollection" },
			{ "ShopPackAppScript.m_BtnCancel", "SkipButton:UIButton>TapCancel" },
			// A pack's lineup: its cards a page at a time, a card's window paging through them; the draws' history as rows.
			{ "ShopPackLineupWindowScript.m_PrefabCard", "ShopPackLineupCardScript" },
			{ "ShopPackLineupWindowScript.m_PrefabCardWindow", "ShopPackLineupCardWindowScript" },
			{ "ShopPackLineupWindowScript.m_AttachPoints", "Point1,Point2,Point3,Point4,Point5,Point6,Point7,Point8" },
			{ "ShopPackLineupWindowScript.m_PageLeft", "PageLeft:UIButton>PageScrollLeft" },
			{ "ShopPackLineupWindowScript.m_PageRight", "PageRight:UIButton>PageScrollRight" },
			{ "ShopPackLineupCardWindowScript.m_PrefabMonsterWindow", "MonsterCardWindowScript" },
			{ "ShopPackLineupCardWindowScript.m_BtnBefore", "BeforeButton:UIButton>TapBefore" },
			{ "ShopPackLineupCardWindowScript.m_BtnNext", "NextButton:UIButton>TapNext" },
			{ "m_PrefabMonsterWindow.m_ArrowArray", "ArrowRight,ArrowLeft" },
			{ "ShopPackHistoryWindowScript.PrefabHistoryItem", "UIListItemContainer+ShopPackHistoryItemScript" },
			// The collection: a page of its cards (ShopCollectionPage.PAGE_NUM_S places), a card's window paging through them.
			{ "ShopCollectionCardAppScript.m_PrefabCard", "ShopPackLineupCardScript" },
			{ "ShopCollectionCardAppScript.m_PrefabCardWindow", "ShopPackLineupCardWindowScript" },
			{ "ShopCollectionCardAppScript.m_AttachPoints", "Point1,Point2,Point3,Point4,Point5,Point6,Point7,Point8,Point9,Point10,Point11,Point12,Point13,Point14,Point15,Point16,Point17,Point18,Point19,Point20,Point21,Point22,Point23,Point24" },
			{ "ShopCollectionCardAppScript.m_PageLeft", "PageLeft:UIButton>PageScrollLeft" },
			{ "ShopCollectionCardAppScript.m_PageRight", "PageRight:UIButton>PageScrollRight" },
			// A selection pack's window: the cards drawn, each held or not; keep them or draw the others again.
			{ "SelectionPackWindowScript.m_ButtonOK", "OKButton:UIButton>TapOK" },
			{ "SelectionPackWindowScript.m_ButtonRetry", "RetryButton:UIButton>TapRetry" },
			{ "SelectionPackWindowScript.m_DropRateButton", "DropRateButton:UIButton>TapRate" },
			{ "SelectionPackWindowScript.m_CpPurchaseFlowPrefab", "CPPurchaseFlowScript" },
			{ "SelectionPackWindowListScript.m_AttachPoints", "Point1,Point2,Point3,Point4,Point5,Point6,Point7,Point8,Point9,Point10" },
			{ "SelectionPackWindowListScript.m_PageLeft", "PageLeft:UIButton>PageScrollLeft" },
			{ "SelectionPackWindowListScript.m_PageRight", "PageRight:UIButton>PageScrollRight" },
			{ "SelectionPackCardScript.m_CheckBtn", "CheckBtn:UIStateToggleBtn>TapCheck" },
			{ "SelectionPackCardScript.m_HoldBG", "HoldBG:PackedSprite" },
			{ "SelectionPackCardScript.m_PrefabCard", "CardMonsterInitializeScript+CardSpriteSizeScript" },
			{ "SelectionPackHoldListScript.PrefabHistoryItem", "UIListItemContainer+SelectionPackHoldItemScript" },
			// An interceptor pack's draw: the boss's HP and the cards that struck it, as rows.
			{ "ShopPackInterceptorWindowScript.m_ButtonOK", "OKButton:UIButton>TapOK" },
			{ "ShopPackInterceptorWindowScript.m_ButtonRepeat", "RepeatButton:UIButton>TapRepeat" },
			{ "ShopPackInterceptorWindowScript.m_CardPrefab", "UIListItemContainer+ShopPackInterceptorCardScript" },
			{ "ShopPackInterceptorCardScript.m_PrefabCard", "CardMonsterInitializeScript+CardSpriteSizeScript" },
			// A box pack's window: what is left in the box, a row a card with its counts, and the box's draw buttons.
			{ "ShopPackBoxGachaWindowScript.m_Buttons", "BuyButton1:ShopBuyPackButtonScript+UIButton>TapButton1,BuyButton2:ShopBuyPackButtonScript+UIButton>TapButton2,BuyButton3:ShopBuyPackButtonScript+UIButton>TapButton3" },
			{ "ShopPackBoxGachaWindowScript.m_ButtonRefresh", "RefreshButton:UIButton>TapRefresh" },
			{ "ShopPackBoxGachaWindowScript.m_PrefabMonsterItem", "UIListItemContainer+SpriteText+ShopPackLineupCardScript" },
			// A draw's card window: its buttons, and the monster's card window it opens inside.
			{ "ShopPackCardWindowScript.OKButton", "OKButton:UIButton>TapOK" },
			{ "ShopPackCardWindowScript.RepeatButton", "RepeatButton:UIButton>TapRepeat" },
			{ "ShopPackCardWindowScript.SellButton", "SellButton:UIButton>TapSell" },
			{ "ShopPackCardWindowScript.DungeonButton", "DungeonButton:UIButton>TapDungeon" },
			{ "ShopPackCardWindowScript.PrefabMonsterWindow", "MonsterCardWindowScript" },
			{ "PrefabMonsterWindow.m_ArrowArray", "ArrowRight,ArrowLeft" },
			// Ten draws' window: its buttons, and its cards a page at a time.
			{ "ShopPackMultipleCardWindowScript.m_ButtonOK", "OKButton:UIButton>TapOK" },
			{ "ShopPackMultipleCardWindowScript.m_ButtonRepeat", "RepeatButton:UIButton>TapRepeat" },
			{ "ShopPackMultipleCardWindowScript.m_ButtonDungeon", "DungeonButton:UIButton>TapDungeon" },
			{ "ShopPackMultipleCardWindowListScript.m_PrefabCard", "ShopPackLineupCardScript" },
			{ "ShopPackMultipleCardWindowListScript.m_AttachPoints", "Point1,Point2,Point3,Point4,Point5" },
			{ "ShopPackMultipleCardWindowListScript.m_PageLeft", "PageLeft:UIButton>PageScrollLeft" },
			{ "ShopPackMultipleCardWindowListScript.m_PageRight", "PageRight:UIButton>PageScrollRight" },
			{ "ShopPackLineupCardScript.m_PrefabCard", "CardMonsterInitializeScript+CardSpriteSizeScript" },

			// arena
			// The mode list tells the arena top which mode it stopped on.
			{ "ArenaTopApplicationScript.m_ScrollList", "m_ScrollList:ShopUIScrollList>OnSelect" },
			// The prize window's separator row between its texts.
			{ "PrizeWindowScript.m_Line", "Line:UIListItemContainer" },
			// The unit window's cards, put in its slots.
			{ "ArenaUnitWindowScript.m_PrefabCommander", "CardCommanderInitializeScript+CardSpriteSizeScript" },
			{ "ArenaUnitWindowScript.m_PrefabMonster", "CardMonsterInitializeScript+CardSpriteSizeScript" },
			// The raid, trial and debris raid lists' rows: a list item that is tapped.
			{ "ArenaListApplicationScript.m_ListItem", "ListItem:UIListItem" },
			// Unit edit's menu bar: the buttons that start the arena's raid, trial and debris raid flows.
			{ "UnitEditMenuBarScript.m_TrialButton", "TrialButton:UIButton>TapTrial" },
			{ "UnitEditMenuBarScript.m_RaidButton", "RaidButton:UIButton>TapRaid" },
			{ "UnitEditMenuBarScript.m_DebrisRaidButton", "DebrisRaidButton:UIButton>TapDebrisRaid" },
			// The arena point shop's dialogs, hidden until the code opens them.
			{ "ArenaPointShopApplication.dialogCommonDetail", "!dialogCommonDetail:ArenaCommonDetailDialog" },
			{ "ArenaPointShopApplication.dialogCheckBuy", "!dialogCheckBuy:ArenaCheckBuyDialog" },
			{ "ArenaPointShopApplication.dialogResultBuy", "!dialogResultBuy:ArenaResultBuyDialog" },
			// The rankings' event view (copied for each event tab, hidden) and the title an event ranking shows.
			{ "RankingViewManager.m_EventView", "!EventView:RankingViewEvent" },
			{ "RankingViewManager.m_BGNormalTitle2", "BGNormalTitle2:SimpleSpriteSystemFont" },

			// reports, replay viewer, alliance, boards, profile
			// The report list's rows: a row that makes its body (the report's texts and buttons) once shown.
			{ "ReportApplicationScript.m_PrefabListItem", "UIListItemContainer+ReportListItemProxyScript" },
			{ "ReportListItemProxyScript.m_PrefabBody", "ReportListItemScript" },
			{ "ReportListItemScript.m_SearchBtn", "SearchBtn:UIButton>TapSearch" },
			{ "ReportListItemScript.m_LocationBtn", "LocationBtn:UIButton>TapLocation" },
			{ "ReportSelectWindowScript.m_PrefabReport", "UIListItemContainer+ReportListItemScript" },
			// A board thread's posts: a row each, with its buttons; the whole post's window.
			{ "AllianceBBS_ContentAppScript.m_BBSMessageItem", "!MessageRow:UIListItemContainer+AllianceBBS_ContentItemScript" },
			{ "AllianceBBS_ContentAppScript.m_BBSMessageItem_alliance", "!JoinMessageRow:UIListItemContainer+AllianceBBS_ContentItemScript" },
			{ "AllianceBBS_ContentItemScript.m_DetailButton", "DetailButton:UIButton>TapDetail" },
			{ "AllianceBBS_ContentItemScript.m_DeleteButton", "DeleteButton:UIButton>TapDelete" },
			{ "AllianceBBS_ContentItemScript.m_AllianceButton", "AllianceButton:CommonButton>TapAlliance" },
			{ "AllianceBBS_ContentItemScript.m_LogShow", "LogShow:UIButton>TapLogShow" },
			{ "AllianceBBS_ContentAppScript.m_WindowTextAll", "@BBSResWindow" },
			{ "AllianceBBS_ResWindowScript.dialogCheck", "!dialogCheck:GenericWindow" },
			{ "AllianceBBS_ResWindowScript.dialogResult", "!dialogResult:GenericWindow" },
			// The replay viewer's battle: two commanders and two monsters, and its commands in order (their values the scene's defaults).
			{ "AnimLogViewerApplicationScript.m_ViewerFolder", "ViewerFolder:AnimLogViewerContextScript+AnimLogViewerCommanderScript+AnimLogViewerCommanderScript+AnimLogViewerMonsterScript+AnimLogViewerMonsterScript" },
			{ "AnimLogViewerContextScript.m_Commands", "Start:AnimLogViewerCmdSTARTScript,Turn:AnimLogViewerCmdTURNScript,Damage:AnimLogViewerCmdM_DMGScript,"
				+ "Kill:AnimLogViewerCmdM_KILLScript,End:AnimLogViewerCmdBTL_ENDScript" },
			// The alliance's requests on the manage page: a row that makes its body once shown; its buttons.
			{ "AllianceManagePanelAllianceRootScript.m_PrefabRequest", "UIListItemContainer+AllianceManageItemAllianceProxyScript+UIButton" },
			{ "AllianceManageItemAllianceProxyScript.m_PrefabBody", "AllianceManageItemAllianceScript+NinePartsWindow" },
			{ "AllianceManageItemAllianceScript.m_ButtonYesRed", "ButtonYesRed:UIButton+BoxCollider>TapYes" },
			{ "AllianceManageItemAllianceScript.m_ButtonYesYellow", "ButtonYesYellow:UIButton+BoxCollider>TapYes" },
			{ "AllianceManageItemAllianceScript.m_ButtonNo", "ButtonNo:UIButton>TapNo" },
			// The manage page's member choice: one row a member.
			{ "AllianceManageWindowMemberSelectScript.m_PrefabItem", "UIListItemContainer+AllianceManageItemMemberScript" },
			// Another alliance's request page: the towers' and subordinates' tabs load when shown, hidden at first.
			{ "AllianceRequestAppScript.m_PanelManageTower", "!m_PanelManageTower:AllianceRequestPanelTowerScript" },
			{ "AllianceRequestAppScript.m_PanelManageSlave", "!m_PanelManageSlave:AllianceRequestPanelSlaveScript" },
			{ "AllianceRequestPanelRequestScript.m_ButtonState", "m_ButtonState:UIButton>TapState" },
			{ "AllianceRequestPanelRequestScript.m_ButtonState2", "m_ButtonState2:UIButton>TapState2" },
			{ "AllianceRequestPanelRequestScript.m_ButtonBbsState", "m_ButtonBbsState:UIButton>TapBbsState" },
			// The profile's comment input: the panel's, which the screen edits.
			{ "ProfileTopWindowItemScript.m_InputComment", "InputComment:SystemTextFieldScript" },
			{ "ProfileTopApplicationScript.m_EditComment", "=InputComment" },
			// The profile's territories: a row each (its template hidden in the scene), whose change button opens the territory's window.
			{ "ProfileTerritoryApplicationScript.m_ListItem", "!TerritoryRow:UIListItemContainer+ProfileTerritoryResourseList" },
			{ "ProfileTerritoryResourseList.changeButtonObj", "ChangeButton:UIButton>Tap" },
			// The report search's error note, hidden until a search is refused.
			{ "ReportSearchWindowScript.m_ErrorDialog", "!ErrorDialog:NinePartsWindow" },

			// mail, presents, auction, ruins
			// The mail compose window's address book rows, and the address book window's check-box rows.
			{ "MailNewWindowScript.m_AddressItemPrefab", "UIListItem" },
			{ "MailAddressBookScript.m_ListItemPrefab", "UIListItemContainer+UIStateToggleBtn" },
			// A present's check box tells its row; the sort window's two choice lists (conditions 0-8, order oldest / newest first).
			{ "PresentListItemScript.m_CheckButton", "m_CheckButton:UIStateToggleBtn>TapCheck" },
			{ "PresentSortWindowManagerScript.ConditionsFilterObj", "ConditionsFilter:PresentFilerWindowScript" },
			{ "PresentSortWindowManagerScript.OrderFilterObj", "OrderFilter:PresentFilerWindowScript" },
			{ "ConditionsFilter.m_Buttons", "Condition0:UIRadioBtn,Condition1:UIRadioBtn,Condition2:UIRadioBtn,Condition3:UIRadioBtn,Condition4:UIRadioBtn,"
				+ "Condition5:UIRadioBtn,Condition6:UIRadioBtn,Condition7:UIRadioBtn,Condition8:UIRadioBtn" },
			{ "OrderFilter.m_Buttons", "OldestFirst:UIRadioBtn,NewestFirst:UIRadioBtn" },
			// The auction's lineup row: its card, skill texts (three skills) and the panel of each mode, whose button calls the panel's Tap.
			{ "AuctionApplicationScript.m_LineupCardPrefab", "UIListItemContainer+AuctionLineupCardScript" },
			{ "AuctionLineupCardScript.m_SkillNameText", "SkillName0:SystemText_Active2Script,SkillName1:SystemText_Active2Script,SkillName2:SystemText_Active2Script" },
			{ "AuctionLineupCardScript.m_SkillLvText", "SkillLv0:SpriteText,SkillLv1:SpriteText,SkillLv2:SpriteText" },
			{ "AuctionLineupCardScript.m_SkillLvValueText", "SkillLvValue0:SpriteText,SkillLvValue1:SpriteText,SkillLvValue2:SpriteText" },
			{ "AuctionCardPrefabs.m_MonsterCardPrefab", "@SIM/CardMini/Prefabs/MonsterCardMiniPrefab" },
			{ "AuctionCardPrefabs.m_PrefabBid", "AuctionBidInfoBidScript" },
			{ "AuctionCardPrefabs.m_PrefabSellBefore", "AuctionBidInfoSellBeforeScript" },
			{ "AuctionCardPrefabs.m_PrefabSellAfter", "AuctionBidInfoSellAfterScript" },
			{ "AuctionCardPrefabs.m_PrefabSellAfterBid", "AuctionBidInfoSellAfterBidScript" },
			{ "AuctionBidInfoBidScript.m_Button", "BidButton:UIButton>Tap" },
			{ "AuctionBidInfoSellBeforeScript.m_Button", "SellButton:UIButton>Tap" },
			// A generic window's text, which windows find by its object's name.
			{ "GenericWindow.m_SystemFontSprite", "SimpleSpriteSystemFont:SimpleSpriteSystemFont" },

			// unit edit, status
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
			// The skill up and skill learn layouts: their material places (five, one) and the choice of the base's skill to raise.
			{ "UnitEditLayoutViewSUScript.transAddCard", "AddCard0,AddCard1,AddCard2,AddCard3,AddCard4" },
			{ "UnitEditLayoutViewSLScript.transAddCard", "AddCard0" },
			{ "UnitEditLayoutViewSUScript.m_SkillSelectorPrefab", "UnitEditSkillSelectorScript" },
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
			// A commander card's window: the holder that pages through the commanders, around the card's window.
			{ "UnitEditApplicationScript.m_CommanderCardWindowPrefab", "UnitEditCommanderCardWindowScript" },
			{ "CommanderCardWindowScript.m_BaseWindowPrefab", "@Window/GenericWindow" },
			{ "CommanderCardWindowScript.m_CardSprite", "CardSprite:CommanderCardWindowCardSpriteScript+SimpleSprite" },
			// A monster card's window: its scroll arrows (forward, back), a skill row's detail button.
			{ "MonsterCardWindowScript.m_ArrowArray", "ArrowForward,ArrowBack" },
			{ "MonsterCardWindowSkillScript.m_DetailButton", "DetailButton:UIButton>TapDetail" },
			// A monster card's level-up mark (its monster has status points left), which opens the status point window; the window's buttons
			// (share out, undo, give all back) and its rows' plus and minus.
			{ "UnitEditApplicationScript.m_CardLevelUpResource", "@UnitEditCardLevelUp" },
			{ "UnitEditApplicationScript.m_StatusPointWindowPrefab", "UnitEditStatusPointWindowScript" },
			{ "UnitEditStatusPointWindowScript.m_StatusUpButton", "StatusUpButton:UIButton>TapButtonOk" },
			{ "UnitEditStatusPointWindowScript.m_StatusResetButton", "StatusResetButton:UIButton>TapButtonReset" },
			{ "UnitEditStatusPointWindowScript.m_AllResetButton", "AllResetButton:UIButton>TapStatusReset" },
			{ "UnitEditStatusPointButtonScript.m_ButtonPlus", "PlusButton:UIButton>TapPlus" },
			{ "UnitEditStatusPointButtonScript.m_ButtonMinus", "MinusButton:UIButton>TapMinus" },

			// action game
			// The touch controls' attack buttons (places on the screen), the players' markers and chat balloons, one a player.
			{ "ActUIControllerScript.m_AttackBtnList", "AttackBtn1,AttackBtn2,AttackBtn3,AttackBtn4" },
			{ "ActUIControllerScript.spritePlayerMakers", "Marker0:PackedSprite,Marker1:PackedSprite,Marker2:PackedSprite,Marker3:PackedSprite" },
			{ "ActUIControllerScript.objectChatBalloons", "Balloon0:ActChatBalloon,Balloon1:ActChatBalloon,Balloon2:ActChatBalloon,Balloon3:ActChatBalloon" },
			// The stage's doors, one a floor: the one a cleared floor opens is the one the next floor is entered by; its script
			// is off until the code opens the door.
			{ "ActStageDoorSet.m_DoorOutObject", "Door0:~ActStageDoor,Door1:~ActStageDoor" },
			{ "ActStageDoorSet.m_DoorInObject", "=Door0,=Door1" },
			// The boot menu's stage list (a text in Resources).
			{ "ActBootMenuScript.m_StageList", "Action/ActStageList" },

			// sound, start-up screens
			// A pop-up window (made when it opens) sounds as it opens.
			{ "prefabGenericWindow.m_WindowOpenSE", "=true" },
			// The account and name fields of the start-up screens.
			{ "KCIDEntry.m_kcid", "KCID:UITextField" },
			{ "KCIDEntry.m_password", "Password:UITextField" },
			{ "UserNameEntry.m_name", "Name:UITextField" },

			// card windows, confirmations, names, trade, bookmarks, drops
			// A point shop's goods row: its four info lines (title, contents, and the kind's own).
			{ "APS_ListItemN.textInfo", "Info0:SpriteText,Info1:SpriteText,Info2:SpriteText,Info3:SpriteText" },
			// The right menu's minimap switch: hidden until the map shows it.
			{ "m_MiniMapSw.hideAtStart", "=true" },
			// The notice window's three messages, each a system-font text.
			{ "InfoWindowScript.m_MessageTexts", "Message0:SystemText_Active2Script,Message1:SystemText_Active2Script,Message2:SystemText_Active2Script" },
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
		/// child object a further entry ("Name:A+B" names the object; "...>Method" makes its control send Method to the
		/// prefab's component that has it, as the prefab wires it); "DIR/*" stands for each prefab of that folder that is
		/// not listed itself. A path not listed loads a blank object.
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
			{ "SIM/Ruin/RuinCaptureListItemPrefab", new[] { "UIListItemContainer+RuinCaptureListItemScript", "ExaminationButton:UIButton>TapExamination" } },
			{ "SIM/AnimationLog/Prefabs/Soft/Prop/PropTrap", new[] { "AnimLogTrapScript" } },
			{ "MonsterCard", new[] { "UnitEditUIButtonScript+UnitEditThisPrefabScript+UnitEditCardDragDropDelegateHolderScript+UnitEditMonsterDataHolderScript+UnitEditCardStateScript+UnitEditCardOnListScript+UnitEditCardLinkScript+UnitEditCounterScript+UnitEditCardDraggedScript" } },
			{ "CommanderCard", new[] { "UnitEditUIButtonScript+UnitEditThisPrefabScript+UnitEditCardDragDropDelegateHolderScript+UnitEditCommanderDataHolderScript+UnitEditCardStateScript+UnitEditCardOnListScript+UnitEditCardLinkScript+UnitEditCounterScript+UnitEditCardDraggedScript" } },
			{ "TextColumns", new[] { "UIListItemContainer+SystemText_Active_ContainerScript" } },
			{ "TextLine", new[] { "UIListItemContainer", "Text:SystemText_Active_ItemScript" } },
			{ "ListRow", new[] { "UIListItemContainer", "SpriteText" } },
			{ "TimeBuildItem", new[] { "UIInfoTimeBuildListItemContainer", "Lv:SpriteText", "Time:SpriteText", "CancelButton:UIButton", "Name:SimpleSpriteSystemFontUV" } },

			// city, world map, area select, trade
			// The town's start-up windows, each closed as its code says (the feed window's OK, the others' close).
			{ "SIM/City/Prefabs/RecommendAlliance", new[] { "RecommendAllianceApp" } },
			{ "SIM/City/Prefabs/InvitationAlliance", new[] { "InvitationAllianceApp" } },
			{ "SIM/City/Prefabs/DebrisCommander", new[] { "DebrisCommanderApp" } },
			{ "SIM/City/Prefabs/FeedWindow", new[] { "PoleGenericWindowScript+FeedWindowScript" } },
			{ "SIM/City/Prefabs/OfficerFinishWindow", new[] { "OfficerFinishWindowScript" } },
			{ "OfficerFinishItem", new[] { "UIListItemContainer+OfficerFinishWindowItemScript" } },
			{ "SIM/City/Prefabs/FacilityWindow", new[] { "CityFacilityWindow" } },
			{ "CityBuildRow", new[] { "UIListItem" } },
			{ "TimeMonsterItem", new[] { "UIListItemContainer", "Count:SpriteText", "Time:SpriteText", "Name:SystemText_Active2Script" } },
			{ "TimeSortieItem", new[] { "UIInfoTimeSortieListItemContainer", "Position:SpriteText", "Time:SpriteText", "CancelButton:UIButton" } },
			{ "TimeHeadButton", new[] { "UIListItemContainer", "Button:UIButton" } },
			{ "SIM/City/Prefabs/TradeWindow", new[] { "", "Trade:TradeApplicationScript" } },
			{ "MapChipPlain", new[] { "" } },
			{ "MapChipCastle", new[] { "" } },
			{ "MapChipFortress", new[] { "" } },
			{ "MapChipRuins", new[] { "" } },
			{ "MapChipDungeon", new[] { "" } },
			{ "SIM/UI/MenuR_MovePointPanel", new[] { "UIInfoMovePoint" } },
			{ "MovePointItem", new[] { "UIInfoMovePointListItemContainer+UIButton>PushBookmarkButton" } },
			{ "SIM/UI/MenuR_FieldMapDetail", new[] { "UIMenuR_FieldMapDetail" } },
			{ "SIM/UI/MenuL_FieldMapDetail", new[] { "UIInfoTerritory" } },

			// shop packs, collection, CP
			// The shop's dialogs that ask or tell, and call back the button tapped.
			{ "SIM/Shop/Prefabs/ShopConfirmWindow", new[] { "ShopGenericWindowScript", "Window:GenericWindow" } },
			{ "SIM/Shop/Prefabs/ShopMessageWindow", new[] { "ShopGenericWindowScript", "Window:GenericWindow" } },
			// Paid currency: the window telling the CP lacks (buy or not), the purchase window (the store answers), the CP held.
			{ "SIM/CPPurchase/Prefabs/CPLackingWindow", new[] { "ShopGenericWindowScript+CPLackingWindowScript", "Window:GenericWindow" } },
			{ "SIM/CPPurchase/Prefabs/CPPurchaseWindow", new[] { "CPPurchaseWindowScript", "PurchaseButton:UIButton>TapPurchase", "CloseButton:UIButton>TapClose" } },
			{ "SIM/CPPurchase/Prefabs/CPCheckingWindow", new[] { "CPCheckingWindowScript" } },
			{ "SIM/Shop/Prefabs/ShopPackCardWindow", new[] { "ShopPackCardWindowScript" } },
			{ "SIM/Shop/Prefabs/ShopPackMultipleCardWindow", new[] { "ShopPackMultipleCardWindowScript" } },
			// The ten draws' effect: it plays, then the cards are shown.
			{ "GachaEffect/Prefabs/GachaMultiple", new[] { "GachaMultipleCard+Animation" } },
			{ "SIM/Shop/Prefabs/ShopPackLineupWindow", new[] { "ShopPackLineupWindowScript" } },
			{ "SIM/SelectionPack/Prefabs/SelectionPackWindow", new[] { "SelectionPackWindowScript" } },
			{ "SIM/SelectionPack/Prefabs/SelectionPackCard", new[] { "SelectionPackCardScript" } },
			{ "SIM/SelectionPack/Prefabs/SelectionPackConfirmWindow", new[] { "SelectionPackConfirmWindowScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			{ "SIM/SelectionPack/Prefabs/SelectionPackConfirmWindowS", new[] { "SelectionPackConfirmWindowScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			{ "SIM/SelectionPack/Prefabs/SelectionPackConfirmWindowM", new[] { "SelectionPackConfirmWindowScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			{ "SIM/SelectionPack/Prefabs/SelectionPackMessage", new[] { "SimpleSpriteSystemFont" } },
			{ "SIM/SelectionPack/Prefabs/SelectionPackHoldList", new[] { "SelectionPackHoldListScript" } },
			{ "SIM/Shop/Prefabs/ShopPackHighLowWindow", new[] { "ShopPackHighLowWindowScript" } },
			{ "SIM/Shop/Prefabs/ShopPackInterceptorWindow", new[] { "ShopPackInterceptorWindowScript" } },
			{ "SIM/Shop/Prefabs/ShopBoxGachaWindow", new[] { "PoleGenericWindowScript", "Box:ShopPackBoxGachaWindowScript" } },
			{ "SIM/Shop/Prefabs/ShopPackHistoryWindow", new[] { "ShopPackHistoryWindowScript+ShopGenericWindowScript", "Window:GenericWindow" } },
			{ "SIM/Shop/Prefabs/ShopPackRateWindow", new[] { "ShopGenericWindowScript", "Window:GenericWindow", "RateView:ShopPackRateView" } },

			// arena
			{ "SIM/Arena/Prefabs/PrizeWindow", new[] { "PrizeWindowScript" } },
			{ "SIM/Arena/Prefabs/ArenaUnitWindow", new[] { "ArenaUnitWindowScript" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditMenuBarPrefab", new[] { "UnitEditMenuBarScript+UICommon" } },
			// The arena's battle flows, started from unit edit's menu bar, and their confirmation.
			{ "SIM/Arena/ExecFlow/Prefabs/TrialExecFlow", new[] { "TrialExecFlowImpScript" } },
			{ "SIM/Arena/ExecFlow/Prefabs/RaidExecFlow", new[] { "RaidExecFlowImpScript" } },
			{ "SIM/Arena/ExecFlow/Prefabs/DebrisRaidExecFlow", new[] { "DebrisRaidExecFlowImpScript" } },
			{ "SIM/Arena/ExecFlow/Prefabs/ExecConfirmWindow", new[] { "PoleGenericWindowScript" } },

			// reports, replay viewer, alliance, boards, profile
			{ "SIM/UI/ReportSearchWindow", new[] { "ReportSearchWindowScript" } },
			{ "WarLogRow", new[] { "UIListItem+CommonObjectDelegateInt>Tap", "Text_Days:SpriteText" } },
			{ "SIM/UI/ScrollTextDialog", new[] { "ScrollTextDialog" } },
			{ "SIM/Report/Prefabs/ReportSelectSearchWindow", new[] { "ReportSelectSearchWindowScript" } },
			{ "BBSResWindow", new[] { "AllianceBBS_ResWindowScript" } },
			// The alliance top's donation and renaming.
			{ "SIM/Alliance/AllianceTop/Prefabs/Window_Donation", new[] { "AllianceDonationWindowScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			{ "SIM/Alliance/AllianceTop/Prefabs/AlcWindow_AlcNameChange", new[] { "AllianceNameChangeWindowEditScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			// The manage page's windows: a question (its generic window's buttons answer it), a member to choose, the recruiting state.
			{ "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Confirm", new[] { "AllianceWindowBaseScript+GenericWindow" } },
			{ "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Withdrawal", new[] { "AllianceWindowBaseScript+GenericWindow" } },
			{ "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Estrangement", new[] { "AllianceWindowBaseScript+GenericWindow" } },
			{ "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_ChangeLeader", new[] { "AllianceManageWindowMemberSelectScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			{ "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_ChangeSubleader", new[] { "AllianceManageWindowMemberSelectScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			{ "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_BanishMember", new[] { "AllianceManageWindowMemberSelectScript", "OkButton:UIButton>TapOK", "CancelButton:UIButton>TapCancel" } },
			{ "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_StateRecruitment", new[] { "AllianceManageWindowRecruitmentScript", "RecruitmentButton:UIButton>TapRecruitment",
				"RejectionButton:UIButton>TapRejection", "WaitButton:UIButton>TapWait", "CloseButton:UIButton>TapClose" } },
			// The board's report choice: the alliance's reports in rows, with their tabs and pages.
			{ "SIM/Alliance/AllianceBBS/Prefabs/ReportSelectWindow", new[] { "ReportSelectWindowScript" } },

			// mail, presents, auction, ruins
			{ "SIM/Mail/MailNewWindowPrefab", new[] { "MailNewWindowScript" } },
			{ "SIM/Mail/MailShowWindowPrefab", new[] { "MailShowWindowScript" } },
			{ "SIM/Mail/MailMessageWindowPrefab", new[] { "MailMessageWindowScript" } },
			{ "SIM/Mail/MailAddressBookPrefab", new[] { "MailAddressBookScript" } },
			{ "SIM/Present/PresentListItem", new[] { "UIListItemContainer+PresentListItemScript" } },
			{ "SIM/Present/PresentSortWindow", new[] { "PresentSortWindowManagerScript" } },
			{ "SIM/Present/PresentInputPageWindow", new[] { "PresentInputPageWindowScript" } },

			// unit edit, status
			// Unit edit's sort key selector and its rows (each on its plate, which gives the row its height); the synthesis layouts (the
			// monster awakening's is not in the repo and shows nothing).
			{ "SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorPrefab", new[] { "UnitEditSortKeySelectorScript" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorListItemPrefab", new[] { "UIListItemContainer+UnitEditSortKeySelectorListItemScript+SimpleSprite" } },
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
			// The skill up and skill learn effects: their cards (every prefab of the folder holds a card), the animation that plays; a monster's card.
			{ "CompositionEffect/Prefabs/ef_prefab_compose_kyouka/*", new[] { "CompositionEffectCardHolderScript" } },
			{ "CompositionEffect/Prefabs/ef_prefab_compose_kyouka/compose_kyouka_ripple", new[] { "Animation+Player.EffectAnimation" } },
			{ "CompositionEffect/Prefabs/ef_prefab_compose_fuyo/*", new[] { "CompositionEffectCardHolderScript" } },
			{ "CompositionEffect/Prefabs/ef_prefab_compose_fuyo/compose_fuyo_ripple", new[] { "Animation+Player.EffectAnimation" } },
			{ "CompositionEffect/Prefabs/ef_prefab_monster_card/front_card", new[] { "CardMonsterInitializeScript+CardSpriteSizeScript" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab", new[] { "UIScrollList" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditCardSynthesisEffectPrefab", new[] { "UnitEditCardSynthesisEffectScript" } },
			{ "UnitEditLayoutSkillUp", new[] { "UnitEditLayoutViewSUScript" } },
			{ "UnitEditLayoutSkillLearn", new[] { "UnitEditLayoutViewSLScript" } },
			{ "UnitEditLayoutMonsterAwake", new[] { "UnitEditLayoutBase" } },
			{ "UnitEditLayoutCommanderAwake", new[] { "UnitEditLayoutViewCAScript+UnitEditScrollListArrowScript" } },
			// A card's level-up mark (a button) and the status point window's rows (the siege's has no plus and minus).
			{ "UnitEditCardLevelUp", new[] { "UIButton+UnitEditCardLevelUpScript>TapLevelUp" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditStatusPointButtonPrefab", new[] { "UnitEditStatusPointButtonScript" } },
			{ "SIM/UnitEdit/Prefabs/UnitEditStatusPointButtonSiegePrefab", new[] { "UnitEditStatusPointButtonScript" } },
			// A monster card's window: the card inside its list (the card's face, its level-up mark) and a skill's row.
			{ "SIM/MonsterCardWindow/MonsterCardWindowInnerPrefab", new[] { "MonsterCardWindowInnerScript" } },
			{ "SIM/MonsterCardWindow/MonsterCardFullSizeSSpritePrefab", new[] { "SimpleSprite+MonsterCardWindowCardSpriteScript+MonsterCardWindowCardParamScript" } },
			{ "SIM/MonsterCardWindow/MonsterCardFullSizeLSpritePrefab", new[] { "SimpleSprite+MonsterCardWindowCardSpriteScript+MonsterCardWindowCardParamScript" } },
			{ "SIM/MonsterCardWindow/MonsterCardLevelUpSpritePrefab2", new[] { "PackedSprite" } },
			{ "SIM/MonsterCardWindow/MonsterCardWindowSkillPrefab", new[] { "UIListItemContainer+MonsterCardWindowSkillScript" } },

			// action game
			// The stage's screen: the touch controls on their own camera, and the signs shown over the stage.
			{ "Action/ActMainUI", new[] { "UIManager", "ActMainUI:Camera+ActUIControllerScript", "SignBattle:SignAnimationScript", "SignFloorClear:SignAnimationScript",
				"SignClear:SignAnimationScript", "SignGameOver:SignAnimationScript" } },
			// The first tower's stage (blank art): its doors and its two floors.
			{ "Stages/Tower0", new[] { "MeshRenderer", "ActStageDoorSet:ActStageDoorSet", "Floor0:MeshRenderer", "Floor1:MeshRenderer" } },

			// sound, start-up screens
			// Each sound effect (every prefab of its folder): an audio source with its clip.
			{ "SE/AudioSources/*", new[] { "AudioSource" } },

			// card windows, confirmations, names, trade, bookmarks, drops
			// A selection pack candidate's card: the draw's card window (its buttons hidden by the code).
			{ "SIM/SelectionPack/Prefabs/SelectionPackCardWindow", new[] { "ShopPackCardWindowScript" } },
			// The duel list's confirmation of a duel paid with CP (no tries left): the question and the CP held.
			{ "SIM/Arena/DuelList/Prefabs/DuelListCPConfirmWindow", new[] { "PoleGenericWindowScript", "CPNumber:SpriteText" } },
		};

		/// <summary>
		/// Object name → where the scene (or the prefab) places it, where the code reads it from the object: "x,y,z" (its local position),
		/// then "/rx,ry,rz" (its rotation in degrees) and "/TAG" (its tag). An object not listed stands at its parent's origin.
		/// </summary>
		public static readonly Dictionary<string, string> Placed = new Dictionary<string, string>
		{
			// The city: straight above the open areas, a chip 32 pixels wide: the screen's centre (480, 320) is the castle's corner (31, 30).
			{ "TownCamera", "31,17.32,30/90,0,0/MainCamera" },
			// The world map: straight above the map's centre field (the code moves it there), a field 64 pixels wide.
			{ "MapCamera", "0,8.66,0/90,0,0/MainCamera" },
			// Unit edit's synthesis layouts: the list on the left, the base's place (the drop target) and the materials' places on the right.
			{ "transListMonster", "-280,0,0" },
			{ "spriteDropTarget", "200,80,0" },
			{ "AddCard0", "0,-160,0" }, { "AddCard1", "100,-160,0" }, { "AddCard2", "200,-160,0" }, { "AddCard3", "300,-160,0" }, { "AddCard4", "400,-160,0" },
			// The action game's stage camera, the main one.
			{ "ActMainCamera", "0,0,0/0,0,0/MainCamera" },
		};

		/// <summary>Scenes whose root class is in the repo but that are not in the scene list yet (they load empty): scene → that class.</summary>
		public static readonly Dictionary<string, string> Unlisted = new Dictionary<string, string>
		{
		};

		/// <summary>
		/// Scene name → its root objects, one GameObject each: "A+B" puts the components A and B on one object
		/// (the first names it, or "Name:A+B"), as scripts that GetComponent their neighbours need; "A>Name:C,Name:D" puts
		/// children under it, as scripts that look for their parts below them need. An app screen's root carries the
		/// footer menu (UICommon) beside it, as its code reaches it.
		/// </summary>
		public static readonly Dictionary<string, string[]> Roots = new Dictionary<string, string[]>
		{
			{ "preboot", new[] { "PreBoot" } },
			{ "bootstrap", new[] { "Player.BootstrapRoot" } },
			{ "IAPSetup", new[] { "Player.IAPSetupRoot" } },
			{ "LoadAsset", new[] { "LoadAsset" } },
			{ "SceneTransition", new[] { "SceneTransitionScript" } },
			{ "StartupCheck", new[] { "StartupCheckSequence" } },
			{ "title", new[] { "TitleControl" } },
			{ "KCIDEntry", new[] { "KCIDEntry" } },
			{ "WorldSelect", new[] { "WorldSelect" } },
			{ "UserNameEntry", new[] { "UserNameEntry" } },
			{ "AccountTop", new[] { "UserInfoApplicationScirpt" } },
			{ "HomeSelect", new[] { "HomeSelectApplicationScript+AreaNumManager>EnterArea:EnterAreaScript" } },
			{ "NotificationSetup", new[] { "NotificationSetup" } },
			{ "City", new[] { "City+CityArea+CityFacility+CityMoveChip" } },
			{ "UICommon", new[] { "SimUI" } },
			{ "Shop", new[] { "ShopApplicationScript+UICommon", "ShopPackAppScript" } },
			{ "ShopCollection", new[] { "ShopCollectionApplicationScript+UICommon" } },
			{ "ArenaTop", new[] { "ArenaTopApplicationScript+UICommon" } },
			{ "ArenaPointShop", new[] { "ArenaPointShopApplication" } },
			{ "DuelList", new[] { "DuelListApplicationScript+UICommon" } },
			// The rankings: one view a kind, under the manager.
			{ "Ranking", new[] { "RankingViewManager+UICommon>Alliance:RankingViewAlliance,PersonalAll:RankingViewPersonalAll,PersonalAttack:RankingViewPersonalAttack,"
				+ "PersonalDefense:RankingViewPersonalDefense,Nation:RankingViewNation,Arena:RankingViewArena,ArenaLastWeek:RankingViewArenaLastWeek,"
				+ "Raid:RankingViewRaid,RaidLastWeek:RankingViewRaidLastWeek,Rank:RankingViewRank,RankTotal:RankingViewRankTotal,RankLast:RankingViewRankLast" } },
			{ "RuinList", new[] { "RuinApplicationScript+UICommon" } },
			{ "ReportBattle", new[] { "ReportBattleApplicationScript+UICommon" } },
			{ "AnimationLog", new[] { "AnimLogApplicationScript+UICommon" } },
			{ "AllianceBoot", new[] { "AllianceBootScript" } },
			{ "AllianceReboot", new[] { "AllianceRebootScript" } },
			{ "AllianceTOP", new[] { "AllianceTopAppScript+UICommon" } },
			{ "AllianceTOPOthers", new[] { "AllianceTopOthersAppScript+UICommon" } },
			{ "AllianceManage", new[] { "AllianceManageAppScript+UICommon" } },
			{ "AllianceRequest", new[] { "AllianceRequestAppScript+UICommon" } },
			{ "AllianceBBS_TOP", new[] { "AllianceBBS_TopAppScript+UICommon" } },
			{ "AllianceBBS_Content", new[] { "AllianceBBS_ContentAppScript+UICommon" } },
			{ "AllianceBBS_New", new[] { "AllianceBBS_NewAppScript+UICommon" } },
			{ "AllianceBBS_Writing", new[] { "AllianceBBS_WritingAppScript+UICommon" } },
			{ "AllianceBBS_Select", new[] { "AllianceBBS_SelectAppScript+UICommon" } },
			{ "AllianceBBS_Recruiting", new[] { "AllianceBBS_RecruitingAppScript+UICommon" } },
			{ "ProfileTop", new[] { "ProfileTopApplicationScript+UICommon" } },
			{ "ProfileHistory", new[] { "ProfileHistoryApplicationScript+UICommon" } },
			{ "Mail", new[] { "MailBoxScript+UICommon" } },
			{ "UnitEdit", new[] { "UnitEditApplicationScript+UnitEditBootupScript+UICommon", "UnitEditAwakeMenuScript" } },

			// city, world map, area select, trade
			{ "CityBuild", new[] { "CityBuild" } },
			{ "Map", new[] { "WorldCameraControl+MapChipController" } },
			{ "DispatchDetail", new[] { "DispatchDetail" } },
			{ "FieldMapDetail", new[] { "FieldMapDetail" } },

			// shop packs, collection, CP

			// arena
			{ "RaidList", new[] { "RaidListApplicationScript" } },
			{ "TrialList", new[] { "TrialListApplicationScript" } },
			{ "DebrisRaidList", new[] { "DebrisRaidListApplicationScript" } },

			// reports, replay viewer, alliance, boards, profile
			{ "Report", new[] { "ReportApplicationScript+UICommon" } },
			{ "ProfileTerritory", new[] { "ProfileTerritoryApplicationScript" } },
			// The replay viewer (a tool of the developers: no scene opens it; the player's step "scene").
			{ "AnimLogViewer", new[] { "AnimLogViewerApplicationScript" } },

			// mail, presents, auction, ruins
			{ "Present", new[] { "PresentApplicationScript+UICommon" } },
			{ "AuctionTop", new[] { "AuctionApplicationScript+UICommon" } },

			// unit edit, status
			// The status screens (StatusTop, which opens them, is not in the repo): the item sell screen with the item storage, and the
			// equipment strengthening; their requests find the screen as the object "Application".
			{ "StatusItemSell", new[] { "Application:StatusItemSellApplicationScript+StatusWareApplicationScript+StatusNetAccessScript+UICommon" } },
			{ "StatusEquipStrength", new[] { "Application:StatusEquipStrengthApplicartionScript+StatusNetAccessScript+UICommon" } },
			// The synthesis effect, loaded over unit edit: its root, which the effect finds by name.
			{ "compose", new[] { "_EffectRoot:CompositionEffectPrefabLoadScript" } },

			// action game
			// The test start, its inspector left as it is (the first tower, the warrior): the start-up check, the assets, then the stage.
			{ "ActStgTest", new[] { "ActStgTest" } },
			// The stage: the game with its debug and control settings and its camera, and the stage settings.
			{ "ActStgBase", new[] { "ActMain+ActDebugParam+ActControlParam>ActMainCamera:Camera", "ActStageSet" } },
			// The boot menu, and the stage it lists, started as the test start starts one.
			{ "ActBootMenu", new[] { "ActBootMenuScript" } },
			{ "ActStg0001", new[] { "ActStgTest" } },

			// sound, start-up screens
		};
	}
}
