/*
 * Starts, at a scene change, the server request that the next scene needs, through one shared
 * instance. Prefetch first clears the held results of CommonPrefetch and CCityPrefetch, then picks
 * by scene name. City sends its request straight through ServerWebAccessMain, each other listed
 * scene hands its prefetch class's Call, Parse, Error and Reset to CommonPrefetch.Start, and an
 * unlisted or null name starts nothing. The answers stay in the static fields of each prefetch
 * class for the scene to read when it starts.
 */
using UnityEngine;

/// <summary>
/// Fetches the server data of the scene about to load while the screen fades out. Prefetch(scene)
/// drops whatever an earlier transition fetched and nobody took, then starts the prefetch class of
/// that scene (C&lt;Scene&gt;Prefetch); a scene with none is left to fetch for itself.
/// </summary>
public class CNetworkPrefetch
{
	/// <summary>
	/// Made on the first read of instance and then kept, since nothing else in this class assigns
	/// it.
	/// </summary>
	private static CNetworkPrefetch s_instance = null;

	public static CNetworkPrefetch instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new CNetworkPrefetch();
			}
			return s_instance;
		}
	}

	public void Prefetch(string nextScene)
	{
		// Both resets run before the switch so that a scene without a prefetch finds no result
		// left over from an earlier transition.
		CommonPrefetch.Reset();
		CCityPrefetch.Reset();

		switch (nextScene)
		{
		case "City":
			// City does not go through CommonPrefetch: the web access object is woken first, then
			// the request built by CCityPrefetch.Call is sent.
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(CCityPrefetch.Call());
			break;
		case "Shop":
			CommonPrefetch.Start(CShopPrefetch.Call, CShopPrefetch.Parse, CShopPrefetch.Error, CShopPrefetch.Reset);
			break;
		case "ShopCollection":
			CommonPrefetch.Start(CShopCollectionPrefetch.Call, CShopCollectionPrefetch.Parse, CShopCollectionPrefetch.Error, CShopCollectionPrefetch.Reset);
			break;
		case "ArenaTop":
			CommonPrefetch.Start(CArenaPrefetch.Call, CArenaPrefetch.Parse, CArenaPrefetch.Error, CArenaPrefetch.Reset);
			break;
		case "DuelList":
			CommonPrefetch.Start(CDuelListPrefetch.Call, CDuelListPrefetch.Parse, CDuelListPrefetch.Error, CDuelListPrefetch.Reset);
			break;
		case "Ranking":
			CommonPrefetch.Start(CRankingPrefetch.Call, CRankingPrefetch.Parse, CRankingPrefetch.Error, CRankingPrefetch.Reset);
			break;
		case "Report":
			CommonPrefetch.Start(CReportPrefetch.Call, CReportPrefetch.Parse, CReportPrefetch.Error, CReportPrefetch.Reset);
			break;
		case "ReportBattle":
		// AnimationLog falls through to the ReportBattle case, so both scenes prefetch the same
		// battle detail.
		case "AnimationLog":
			CommonPrefetch.Start(CReportBattlePrefetch.Call, CReportBattlePrefetch.Parse, CReportBattlePrefetch.Error, CReportBattlePrefetch.Reset);
			break;
		case "ProfileTop":
			CommonPrefetch.Start(CProfileTopPrefetch.Call, CProfileTopPrefetch.Parse, CProfileTopPrefetch.Error, CProfileTopPrefetch.Reset);
			break;
		case "ProfileHistory":
			CommonPrefetch.Start(CProfileHistoryPrefetch.Call, CProfileHistoryPrefetch.Parse, CProfileHistoryPrefetch.Error, CProfileHistoryPrefetch.Reset);
			break;
		case "Present":
			CommonPrefetch.Start(CPresentPrefetch.Call, CPresentPrefetch.Parse, CPresentPrefetch.Error, CPresentPrefetch.Reset);
			break;
		case "RuinList":
			CommonPrefetch.Start(CRuinListPrefetch.Call, CRuinListPrefetch.Parse, CRuinListPrefetch.Error, CRuinListPrefetch.Reset);
			break;
		case "UnitEdit":
			// UnitEdit passes null where every other scene passes its Error method.
			CommonPrefetch.Start(CUnitEditPrefetch.Call, CUnitEditPrefetch.Parse, null, CUnitEditPrefetch.Reset);
			break;
		case "AllianceBoot":
			CommonPrefetch.Start(CAllianceBootPrefetch.Call, CAllianceBootPrefetch.Parse, CAllianceBootPrefetch.Error, CAllianceBootPrefetch.Reset);
			break;
		case "AllianceReboot":
			CommonPrefetch.Start(CAllianceRebootPrefetch.Call, CAllianceRebootPrefetch.Parse, CAllianceRebootPrefetch.Error, CAllianceRebootPrefetch.Reset);
			break;
		case "AllianceManage":
			CommonPrefetch.Start(CAllianceManagePrefetch.Call, CAllianceManagePrefetch.Parse, CAllianceManagePrefetch.Error, CAllianceManagePrefetch.Reset);
			break;
		case "AllianceMember":
			CommonPrefetch.Start(CAllianceMemberPrefetch.Call, CAllianceMemberPrefetch.Parse, CAllianceMemberPrefetch.Error, CAllianceMemberPrefetch.Reset);
			break;
		case "AllianceBBS_TOP":
			CommonPrefetch.Start(CAllianceBBS_TOPPrefetch.Call, CAllianceBBS_TOPPrefetch.Parse, CAllianceBBS_TOPPrefetch.Error, CAllianceBBS_TOPPrefetch.Reset);
			break;
		case "AllianceBBS_Content":
			CommonPrefetch.Start(CAllianceBBS_ContentPrefetch.Call, CAllianceBBS_ContentPrefetch.Parse, CAllianceBBS_ContentPrefetch.Error, CAllianceBBS_ContentPrefetch.Reset);
			break;
		// The names are compared exactly, case included, so a name spelled differently lands here.
		default:
			// このシーンは自分で取得する
			break;
		}
	}
}
