using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The real-time action game, started as its test launcher (ActStgTest) starts it: the start-up check and the assets
	/// through the server stand-in, then the stage on this machine alone (no action server).
	/// </summary>
	public class ActionGameTests : ThroughServer
	{
		// As a fresh run of the program: no load parameters yet.
		void StartAt(string scene)
		{
			ActDef.act_load_param = new ActLoadParam();
			ActDef.act_load_param_set_flag = false;
			ActMain.m_mode = ACT_MODE.SETTING;
			TestSetup.Start(scene);
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
		}

		[Fact]
		public void TheWarriorWalksUpFellsTheGoblinsGoesThroughTheDoorAndFellsTheBoss()
		{
			StartAt("ActStgTest");
			Assert.True(Engine.RunUntil(() => ActMain.m_mode == ACT_MODE.PLAY, 300));
			Assert.True(ActDef.act_load_param.no_server_mode);
			Assert.Equal(ACT_TOWER.TOWER_0_LV1, ActMain.m_stage_set.GetTowerID());
			Assert.Equal(3, ActMain.m_enemy.Count(e => e != null));

			// The keyboard's up arrow walks the warrior the way the camera looks.
			Play("key UpArrow 15");
			Assert.True(ActMain.m_player[0].m_model.m_pos.z > 1.0f);
			// It swings at whatever comes near: the goblins, then, past the door, the boss.
			bool boss_floor = false;
			for (int i = 0; i < 60 && ActMain.m_mode != ACT_MODE.TOWER_CLEAR_WAIT; i++)
			{
				Play("tap TapAttack1 frames 20");
				boss_floor |= ActMain.m_mode == ACT_MODE.PLAY && ActMain.m_stage_set.m_kaisou == 1 && ActMain.m_boss[0] != null;
			}
			Assert.True(boss_floor);
			Assert.Equal(ACT_MODE.TOWER_CLEAR_WAIT, ActMain.m_mode);
			Assert.Equal(0, ActMain.m_boss[0].m_hp);
			Assert.True(ActMain.m_player[0].m_hp > 0);
			Assert.True(ActDef.act_result_param.is_clear);

			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ActionResult", 300));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AWarriorWhoNeverSwingsFallsAndGivingUpEndsTheStage()
		{
			StartAt("ActStgTest");
			Assert.True(Engine.RunUntil(() => ActMain.m_mode == ACT_MODE.PLAY, 300));
			// The goblins come and strike until it falls; down, it is asked whether to be revived.
			Assert.True(Engine.RunUntil(() => ActMain.m_wnd_state == ACT_WND_STATE.REVIVE_A, 1200));
			Assert.Equal(0, ActMain.m_player[0].m_hp);

			Play("tap TapMyRevive_END");
			Assert.Equal(ACT_MODE.GAME_OVER_WAIT, ActMain.m_mode);
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "ActionResult", 300));
			Assert.False(ActDef.act_result_param.is_clear);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheBootMenuListsItsStagesAndOpensTheOneTapped()
		{
			StartAt("ActBootMenu");
			Assert.True(Engine.RunUntil(() => GUI.DrawnButtons.Contains("ActStg0001"), 100));
			Assert.Equal(new[] { "ActStg0001" }, GUI.DrawnButtons);

			Play("tap ActStg0001");
			Assert.True(Engine.RunUntil(() => ActMain.m_mode == ACT_MODE.PLAY && Application.loadedLevelName == "ActStgBase", 300));
			Assert.Contains("ActStg0001", Engine.LoadedScenes);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
