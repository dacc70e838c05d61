/*
 * Shows debug spheres for hit shapes that are active on the current frame, for players, regular
 * enemies, bosses and projectiles, and can draw a debug panel for one enemy or boss. Also handles
 * back-key delegates, player disconnect checks and enemy retargeting, sending a CHANGE_TGT event
 * through an unmanaged buffer. CalsCharacterPush checks each pair of characters, CalcPushSize
 * adjusts the two push factors, and CalcCharacterPushBase moves both models apart in the XZ plane;
 * boss pairs go through CalcCharacterBossPush once for each boss push part. The dialog openers
 * close any open dialog first and keep the revive target in ActDef.act_sim_data.
 * CloseDialogFriendRevivalTry and OnCloseDialogFriendRevivalWait read that target later, so
 * OpenDialogFriendRevival must succeed before either one runs.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// アクション処理全体
///   アップデート系はここから
/// </summary>
public partial class ActMain : MonoBehaviour
{
    //__________________________________________________________

    // 攻撃判定表示
    private void DebugDrawAttackColi()
    {
        // All three character arrays are indexed below, so a missing one skips the whole debug
        // draw.
        if (m_player == null)
        {
            return;
        }
        if (m_enemy == null)
        {
            return;
        }
        if (m_boss == null)
        {
            return;
        }

        // chara is used only as a guard: if the local player's slot ActDef.m_self_id is empty,
        // nothing is drawn for any character.
        CActPlayer chara = m_player[ActDef.m_self_id];
        if (chara == null)
        {
            return;
        }

        // DBGPRM.DEBUG_SPHERE switches all sphere drawing; while it is off, no renderer is
        // touched, so each sphere keeps its last enabled state.
        if (DBGPRM.DEBUG_SPHERE)
        {
            // *** 攻撃
            // プレイヤー
            for (int i = 0; i < 4; i++)
            {
                // Four player slots are scanned. A character whose IsCalc is false is skipped
                // completely, so its spheres keep whatever state they had.
                if (m_player[i] != null && m_player[i].IsCalc())
                {
                    // Slot 0 of m_debug_sphere is left alone here; DebugDrawCharaColiOff is what
                    // hides it, so attack spheres start at slot 1.
                    for (int j = 1; j < CActCharaBase.DEBUG_SPHERE_MAX; j++)
                    {
                        // Attack slots are hidden at the start of every call, so only hits that
                        // are active on this frame end up visible after the fill below.
                        m_player[i].m_debug_sphere[j].renderer.enabled = false;
                    }
                    // sp is the next free sphere slot for this character. It is shared by all
                    // attack sets and all four hits of each set, so hits from several sets fill
                    // consecutive slots.
                    int sp = 1;
                    // The player job data supplies m_numModelScale, which divides the drawn
                    // diameter below.
                    ActPlayerData actdata = ActLoadData.GetActPlayerData((ACT_PL_JOB)m_player[i].m_job);
                    // Every attack set index of the job is checked, and a null result from
                    // GetActAttackData is skipped.
                    for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
                    {
                        ActAttackData adata = m_player[i].GetActAttackData(j);
                        if (adata != null)
                        { 
                            // Each attack holds four hit ids, and -1 marks an empty entry, so up
                            // to four spheres can come from one attack.
                            for (int k = 0; k < 4; k++)
                            {
                                if (adata.hit[k] != -1)
                                {
                                    // The hit record supplies the node, the offset, the radius,
                                    // the katati shape and the inclusive frame window.
                                    ActAttackHitData hit = ActLoadData.GetActAttackPlayerHitData((ACT_ATTACK_PL_HIT)adata.hit[k]);
                                    // The motion frame is read again for each hit and compared
                                    // with that hit's own window, so hits of one attack can show
                                    // at different times.
                                    int frame = m_player[i].m_model.GetMotionFrame();
                                    // Only hit shapes with katati 0 are drawn, and only while the
                                    // motion frame lies inside the inclusive start_f..end_f
                                    // window.
                                    if (frame >= hit.start_f && frame <= hit.end_f && hit.katati == 0)
                                    {
                                        // Diameter is twice the padded radius, divided by the
                                        // model scale so the sphere matches after the character's
                                        // scaling, e.g. radius 0.5, pad 0, scale 2 gives 0.5.
                                        float r = (hit.radius + DBGPRM.HIT_ADD_RADIUS) * 2 / actdata.m_numModelScale;
                                        // bvec is the world position of the node the hit is
                                        // attached to. It becomes the translation of the bone
                                        // matrix below.
                                        Vector3 bvec = m_player[i].GetNodePos(hit.node);
                                        Vector3 ivec = Vector3.zero;
                                        // The DBGPRM.HIT_ADD_OFS_* values are added to the data
                                        // offset, which shifts every drawn centre of this kind by
                                        // the same amount.
                                        ivec.Set(hit.off_x + DBGPRM.HIT_ADD_OFS_X, hit.off_y + DBGPRM.HIT_ADD_OFS_Y, hit.off_z + DBGPRM.HIT_ADD_OFS_Z);

                                        Quaternion rot = Quaternion.identity;
                                        // Hits on the ROOT node get an identity rotation, so their
                                        // offset runs along the world axes. Any other node rotates
                                        // the offset with the bone.
                                        if (hit.node == (int)ACT_NODE.ROOT)
                                        {
                                            rot = Quaternion.identity;
                                        }
                                        else
                                        {
                                            rot = m_player[i].GetNodeRotation(hit.node);
                                        }

                                        // iMat is a pure translation by the offset, and bMat is
                                        // the bone's position and rotation. Both use unit scale,
                                        // so the diameter never stretches the offset.
                                        Matrix4x4 iMat = Matrix4x4.identity;
                                        Matrix4x4 bMat = Matrix4x4.identity;
                                        Vector3 scale = Vector3.one;
                                        // scale holds the diameter on all three axes. It goes to
                                        // the sphere's localScale, not into the matrices.
                                        scale.Set(r, r, r);
                                        iMat.SetTRS(ivec, Quaternion.identity, Vector3.one);
                                        bMat.SetTRS(bvec, rot, Vector3.one);

                                        // Offset is applied in the node's rotated space; column 3
                                        // of bone * offset is the world position of the hit
                                        // centre.
                                        Matrix4x4 dMat = bMat * iMat;
                                        Vector3 dvec = dMat.GetColumn(3);
                                       
                                        // Leg-target hits are drawn at the camera's locked
                                        // own-side character's waist when that player is active,
                                        // otherwise at the attacker's own waist.
                                        if (hit.hit_target == (int)ACT_HIT_TARGET.TARGET_LEGS)
                                        {
                                            // This flag records whether the camera target's waist
                                            // was used. If no valid player target is found, the
                                            // attacker's own waist is used instead.
                                            bool is_targetcharapos = false;
                                            // 守備位置をターゲットにする場合、その座標を求める
                                            if (m_camera.m_target_chara != null && m_camera.m_target_chara.IsCalc())
                                            {
                                                // The camera's target index is used to index
                                                // m_player only after the target type is confirmed
                                                // as PLAYER.
                                                int index = m_camera.m_target_chara_idx;

                                                if (m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER)
                                                {
                                                    if (m_player[index] != null && m_player[index].IsCalc())
                                                    {
                                                        is_targetcharapos = true;
                                                        // The waist position fully replaces the matrix
                                                        // result, so the node and offset do not affect where
                                                        // a leg-target hit is drawn.
                                                        dvec = m_player[index].m_model.m_kosi_pos;
                                                    }
                                                }
                                            }

                                            if (!is_targetcharapos)
                                            {
                                                dvec = m_player[i].m_model.m_kosi_pos;
                                            }
                                        }

                                        // The sphere in slot sp is shown, moved to the hit centre
                                        // and scaled to the diameter; for example, a diameter of
                                        // 0.5 gives localScale (0.5, 0.5, 0.5).
                                        m_player[i].m_debug_sphere[sp].renderer.enabled = true;
                                        m_player[i].m_debug_sphere[sp].transform.position = dvec;
                                        m_player[i].m_debug_sphere[sp].transform.localScale = scale;
                                        // With slot 0 reserved, a character can show at most
                                        // DEBUG_SPHERE_MAX - 1 distinct hit spheres at once.
                                        sp++;
                                        // Once slots run out, further hits keep overwriting the
                                        // last slot instead of indexing past the array.
                                        if (sp >= CActCharaBase.DEBUG_SPHERE_MAX)
                                        {
                                            sp = CActCharaBase.DEBUG_SPHERE_MAX - 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // 雑魚
            for (int i = 0; i < 30; i++)
            {
                // Thirty enemy slots are scanned with the same hide-then-fill pattern as players,
                // starting again at slot 1.
                if (m_enemy[i] != null && m_enemy[i].IsCalc())
                {
                    for (int j = 1; j < CActCharaBase.DEBUG_SPHERE_MAX; j++)
                    {
                        m_enemy[i].m_debug_sphere[j].renderer.enabled = false;
                    }
                    int sp = 1;
                    // The enemy job data supplies scale, which divides the diameter in the same
                    // way as the player's model scale.
                    ActEnemyData actdata = ActLoadData.GetActEnemyData((ACT_EN_JOB)m_enemy[i].m_job);
                    for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
                    {
                        // A new ActAttackData is made for each attack set and filled by reference.
                        // It is used only when the call returns true.
                        ActAttackData adata = new ActAttackData();
                        if (m_enemy[i].GetEnemyActAttackEnemyData(ref adata, j))
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                if (adata.hit[k] != -1)
                                {
                                    // Enemy hit ids are looked up in the enemy hit table, not the
                                    // player one, so the same number can mean a different hit.
                                    ActAttackHitData hit = ActLoadData.GetActAttackEnemyHitData((ACT_ATTACK_EN_HIT)adata.hit[k]);
                                    int frame = m_enemy[i].m_model.GetMotionFrame();
                                    if (frame >= hit.start_f && frame <= hit.end_f && hit.katati == 0)
                                    {
                                        // Same diameter rule as players but using the enemy data's
                                        // scale field.
                                        float r = (hit.radius + DBGPRM.HIT_ADD_RADIUS) * 2 / actdata.scale;
                                        // The node position and the offset rotation work as they
                                        // do for players. Regular enemies have no leg-target
                                        // redirect, so the matrix result is always the centre.
                                        Vector3 bvec = m_enemy[i].GetNodePos(hit.node);
                                        Vector3 ivec = Vector3.zero;
                                        ivec.Set(hit.off_x + DBGPRM.HIT_ADD_OFS_X, hit.off_y + DBGPRM.HIT_ADD_OFS_Y, hit.off_z + DBGPRM.HIT_ADD_OFS_Z);

                                        Quaternion rot = Quaternion.identity;
                                        if (hit.node == (int)ACT_NODE.ROOT)
                                        {
                                            rot = Quaternion.identity;
                                        }
                                        else
                                        {
                                            rot = m_enemy[i].GetNodeRotation(hit.node);
                                        }

                                        Matrix4x4 iMat = Matrix4x4.identity;
                                        Matrix4x4 bMat = Matrix4x4.identity;
                                        Vector3 scale = Vector3.one;
                                        scale.Set(r, r, r);
                                        iMat.SetTRS(ivec, Quaternion.identity, Vector3.one);
                                        bMat.SetTRS(bvec, rot, Vector3.one);

                                        Matrix4x4 dMat = bMat * iMat;
                                        Vector3 dvec = dMat.GetColumn(3);
                                       
                                        // The drawn sphere goes straight to the computed centre,
                                        // with no waist replacement.
                                        m_enemy[i].m_debug_sphere[sp].renderer.enabled = true;
                                        m_enemy[i].m_debug_sphere[sp].transform.position = dvec;
                                        m_enemy[i].m_debug_sphere[sp].transform.localScale = scale;
                                        sp++;
                                        if (sp >= CActCharaBase.DEBUG_SPHERE_MAX)
                                        {
                                            sp = CActCharaBase.DEBUG_SPHERE_MAX - 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // ボス
            for (int i = 0; i < 5; i++)
            {
                // Five boss slots are scanned and handled like regular enemies, using the boss job
                // data and the boss hit table.
                if (m_boss[i] != null && m_boss[i].IsCalc())
                {
                    for (int j = 1; j < CActCharaBase.DEBUG_SPHERE_MAX; j++)
                    {
                        m_boss[i].m_debug_sphere[j].renderer.enabled = false;
                    }
                    int sp = 1;
                    // The boss job data scale divides the diameter, so a larger boss draws a
                    // smaller sphere for the same radius.
                    ActEnemyBossData actdata = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_boss[i].m_job);
                    for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
                    {
                        ActAttackData adata = new ActAttackData();
                        // Boss attack data is filled by reference for each set index. A false
                        // return skips that set.
                        if (m_boss[i].GetEnemyBossActAttackEnemyBossData(ref adata, j))
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                if (adata.hit[k] != -1)
                                {
                                    // Boss hit ids are looked up in the boss hit table.
                                    ActAttackHitData hit = ActLoadData.GetActAttackEnemyBossHitData((ACT_ATTACK_ENB_HIT)adata.hit[k]);
                                    int frame = m_boss[i].m_model.GetMotionFrame();
                                    if (frame >= hit.start_f && frame <= hit.end_f && hit.katati == 0)
                                    {
                                        float r = (hit.radius + DBGPRM.HIT_ADD_RADIUS) * 2 / actdata.scale;
                                        Vector3 bvec = m_boss[i].GetNodePos(hit.node);
                                        Vector3 ivec = Vector3.zero;
                                        ivec.Set(hit.off_x + DBGPRM.HIT_ADD_OFS_X, hit.off_y + DBGPRM.HIT_ADD_OFS_Y, hit.off_z + DBGPRM.HIT_ADD_OFS_Z);

                                        Quaternion rot = Quaternion.identity;
                                        if (hit.node == (int)ACT_NODE.ROOT)
                                        {
                                            rot = Quaternion.identity;
                                        }
                                        else
                                        {
                                            rot = m_boss[i].GetNodeRotation(hit.node);
                                        }

                                        Matrix4x4 iMat = Matrix4x4.identity;
                                        Matrix4x4 bMat = Matrix4x4.identity;
                                        Vector3 scale = Vector3.one;
                                        scale.Set(r, r, r);
                                        iMat.SetTRS(ivec, Quaternion.identity, Vector3.one);
                                        bMat.SetTRS(bvec, rot, Vector3.one);

                                        Matrix4x4 dMat = bMat * iMat;
                                        Vector4 dvec = dMat.GetColumn(3);

                                        m_boss[i].m_debug_sphere[sp].renderer.enabled = true;
                                        // The matrix column is assigned to the position, and its w
                                        // component is dropped by the Vector4 to Vector3
                                        // conversion.
                                        m_boss[i].m_debug_sphere[sp].transform.position = dvec;
                                        m_boss[i].m_debug_sphere[sp].transform.localScale = scale;
                                        sp++;
                                        if (sp >= CActCharaBase.DEBUG_SPHERE_MAX)
                                        {
                                            sp = CActCharaBase.DEBUG_SPHERE_MAX - 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // 飛び道具
            foreach (ActFlyData flydata in CActFlyManager.m_fly_data)
            {
                // Every projectile's spheres are hidden first, so finished projectiles leave
                // nothing visible.
                for (int i = 0; i < CActFlyManager.DEBUG_SPHERE_MAX; i++)
                {
                    // Null slots are skipped while hiding, so a projectile whose sphere array is
                    // only partly filled still works here.
                    if (flydata.m_debug_sphere[i] != null)
                        flydata.m_debug_sphere[i].renderer.enabled = false;
                }

                // Only projectiles in the PLAY state get spheres. The rest stay hidden after the
                // loop above.
                if (flydata.flag == ACT_FLY_FLAG.PLAY)
                {
                    // Projectile spheres start at slot 0, unlike characters, because no slot is
                    // reserved here.
                    int sp = 0;

                    // rot_y is passed to Quaternion.Euler, which takes degrees, as the
                    // projectile's heading around the vertical axis.
                    float rot = flydata.rot_y;

                    // The attack and its hits are looked up by the projectile's owner type and
                    // attack id, not by a character object.
                    ActAttackData adata = CActCharaBase.GetActAttackData(flydata.owner_type, flydata.attack_id);
                    for (int k = 0; k < 4; k++)
                    {
                        if (adata.hit[k] != -1)
                        {
                            ActAttackHitData hit = CActCharaBase.GetActAttackHitData(flydata.owner_type, adata.hit[k]);

                            // The projectile's frame is a float, compared directly with the hit
                            // window bounds.
                            float iframe = flydata.frame;
                            // A projectile is drawn only after its wait time has run out and while
                            // its frame lies in the hit window.
                            if (flydata.wait_time <= 0.0f && iframe >= hit.start_f && iframe <= hit.end_f)
                            {
                                // Projectile hits are not filtered by katati, so every hit in the
                                // window is drawn as a sphere. The projectile position replaces a
                                // node position.
                                Vector3 bvec = flydata.pos;
                                Vector3 ivec = Vector3.zero;
                                ivec.Set(hit.off_x + DBGPRM.HIT_ADD_OFS_X, hit.off_y + DBGPRM.HIT_ADD_OFS_Y, hit.off_z + DBGPRM.HIT_ADD_OFS_Z);
                                // Only yaw is applied, so the offset turns around the vertical
                                // axis with the projectile's heading.
                                Quaternion rotation = Quaternion.Euler(0, rot, 0);

                                Matrix4x4 iMat = Matrix4x4.identity;
                                Matrix4x4 bMat = Matrix4x4.identity;

                                Vector3 scale = Vector3.one;
                                // Projectiles get no model-scale division.
                                float vscl = (hit.radius + DBGPRM.HIT_ADD_RADIUS) * 2;
                                scale.Set(vscl, vscl, vscl);

                                iMat.SetTRS(ivec, Quaternion.identity, Vector3.one);
                                bMat.SetTRS(bvec, rotation, Vector3.one);

                                Matrix4x4 dMat = bMat * iMat;
                                Vector4 dvec = dMat.GetColumn(3);

                                // Projectile spheres are indexed from 0 without a null check,
                                // unlike the hide loop above.
                                flydata.m_debug_sphere[sp].renderer.enabled = true;
                                flydata.m_debug_sphere[sp].transform.position = dvec;
                                flydata.m_debug_sphere[sp].transform.localScale = scale;
                                sp++;
                                // Clamps using the character sphere count although the bound
                                // checked is the projectile count.
                                if (sp >= CActFlyManager.DEBUG_SPHERE_MAX)
                                {
                                    sp = CActCharaBase.DEBUG_SPHERE_MAX - 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    // 攻撃判定非表示表示
    private void DebugDrawCharaColiOff()
    {
        // These are the same guards as the attack draw: all three character arrays must exist
        // before any slot is read.
        if (m_player == null)
        {
            return;
        }
        if (m_enemy == null)
        {
            return;
        }
        if (m_boss == null)
        {
            return;
        }

        // Only sphere slot 0 of each computing character is hidden here; DebugDrawAttackColi
        // manages slots 1 and up.
        if (DBGPRM.DEBUG_SPHERE)
        {
            // The slot counts 4, 30 and 5 match the loops in DebugDrawAttackColi.
            for (int i = 0; i < 4; i++)
            {
                if (m_player[i] != null && m_player[i].IsCalc())
                {
                    m_player[i].m_debug_sphere[0].renderer.enabled = false;
                }
            }
            for (int i = 0; i < 30; i++)
            {
                if (m_enemy[i] != null && m_enemy[i].IsCalc())
                {
                    m_enemy[i].m_debug_sphere[0].renderer.enabled = false;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                if (m_boss[i] != null && m_boss[i].IsCalc())
                {
                    m_boss[i].m_debug_sphere[0].renderer.enabled = false;
                }
            }
        }
    }

    //__________________________________________________________

    // 敵のパラメタを表示
    private void DebugEnControlDraw()
    {
        // Both arrays must exist, because either the boss branch or the enemy branch may index one
        // of them.
        if (m_enemy == null)
        {
            return;
        }
        if (m_boss == null)
        {
            return;
        }

        int highOffset = 200;
        int widthOffset = 50;
        int highSpace = -20;
        int controlNumber = 0;
        // Boss debug control takes precedence; the normal enemy display is used only when boss
        // control is off.
        if (ActMain.DBGPRM.DEBUG_ENB_CONTROL)
        {
            CActEnemyBoss enemyboss = m_boss[ActMain.DBGPRM.DEBUG_ENB_CONTROL_IDX];
            if (enemyboss != null)
            {
                // DebugPrint.Draw runs only when the selected boss slot holds a boss; an empty
                // slot draws nothing.
                DebugPrint.Draw();
                controlNumber++;
            }
        }
        else if (ActMain.DBGPRM.DEBUG_EN_CONTROL)
        {
            CActEnemy enemy = m_enemy[ActMain.DBGPRM.DEBUG_EN_CONTROL_IDX];
            if (enemy != null)
            {
                // The enemy panel is drawn only if the selected enemy slot is filled, and only
                // when boss control is off.
                DebugPrint.Draw();
                controlNumber++;
            }
        }
    }

    //___________________________________________________________________________
    /// <summary>
    /// アクションがプレイ中かどうか
    /// </summary>
    public static bool isPlaying
    {
        // The property is static and reads the static m_mode, so callers need no ActMain instance.
        get
        {
            // NONE and RELEASE count as not playing; every other mode is playing.
            if (ActMain.m_mode == ACT_MODE.NONE)
            {
                return false;
            }
            if (ActMain.m_mode == ACT_MODE.RELEASE)
            {
				return false;
            }
			return true;
		}
	}
	
    //--------------------------------------------------------------------------
	//	バックキールール変更関数
	private static void BackKeyChangeDelegate( System.Action _set_action ){
		// The previous back-key delegate is unregistered first so at most one delegate from here
		// stays registered; passing null just clears it.
		if( delegateBackKey != null ){
			//	デリゲート削除
			QuitManager.UnregisterBackDelegate(delegateBackKey);
		}
		
		// The new delegate is stored even when it is null, so the next call knows there is nothing
		// to unregister.
		delegateBackKey = _set_action;
		
		if( delegateBackKey != null ){
			//	指定デリゲートを設定。。
			QuitManager.RegisterBackDelegate(delegateBackKey);
		}
	}

    //__________________________________________________________
    /// <summary>
    /// 切断されてるプレイヤーの一覧の取得
    /// </summary>
    /// <returns></returns>
    protected static bool[] GetPlayerDisconnectList()
    {
        // All entries stay false in no-server mode, so nobody is ever treated as disconnected
        // offline.
        bool[] is_disconnect = new bool[4];

        // 参加しているかどうかで判定する
        if (!ActDef.act_load_param.no_server_mode)
        {
            // Each entry is computed independently, so the downward loop order does not change the
            // result.
            for (int i = 3; i >= 0; i--)
            {
                // A slot counts as disconnected only if it was occupied at load and the network
                // layer reports that player as having left.
                is_disconnect[i] = (ActDef.act_load_param.player_flag[i] != 0) && NetActMng.IsPlayerLeave(i);
            }
        }
        // A new array is built on every call, so a caller can keep or change it without affecting
        // later calls.
        return is_disconnect;
    }
    //__________________________________________________________
    /// <summary>
    /// 敵の対象プレイヤー変更を送る(インデックス指定)
    /// </summary>
    protected static void CharacterTargetSendEnemy(ACT_CHARA_TYPE _enum_my_type, int _index_my, int _index_target)
    {
        // ev is the common event header: the CHANGE_TGT type, the SEND flag, and the local player
        // as sender.
        ActEventBase ev;
        ev = new ActEventBase();
        ev.id = ACT_EVENT.CHANGE_TGT;
        ev.flag = ACT_EVENT_FLAG.SEND;
        ev.send_player_id = ActDef.m_self_id;
        ev.unique_id = 10;

        // change_tgt is the payload: which character (type and index) and the player index it now
        // targets.
        ActEvent_CHANGE_TGT change_tgt;
        change_tgt = new ActEvent_CHANGE_TGT();
        change_tgt.chara_type = _enum_my_type;
        change_tgt.chara_idx = _index_my;
        change_tgt.player_idx = _index_target;

        // The buffer is sized from the per-event size table for CHANGE_TGT and freed right after
        // PushEvent, so PushEvent must have copied the data by the time it returns.
        IntPtr evt_in_pnt = Marshal.AllocHGlobal(CActEventMgr.s_act_event_size_tbl[(int)ev.id]);
        // fDeleteOld is false because the buffer was just allocated and holds no earlier structure
        // to release.
        Marshal.StructureToPtr(change_tgt, evt_in_pnt, false);
        CActEventMgr.PushEvent(ev, evt_in_pnt);
        if (IntPtr.Zero != evt_in_pnt)
        {
            Marshal.FreeHGlobal(evt_in_pnt);
        }
    }
    //__________________________________________________________
    /// <summary>
    /// 敵は自分の近いプレイヤーを狙う
    /// </summary>
    public static void CharacterTargetCalcEnemy(int _index_target)
    {
        // 雑魚
        foreach (CActEnemy one in m_enemy)
        {
            // Only enemies that exist, are computing and have m_exist ON are considered for
            // retargeting.
            if (one != null && one.IsCalc() && one.m_exist == ACT_EXIST.ON)
            {
                // Retargets enemies aimed at the given player; with a negative index, instead
                // those whose current target is no longer valid.
                if ((one.m_tgt_player_id == _index_target) || 
                    ((_index_target < 0) && !one.isValidTarget))
                {
                    // The best target is chosen with the disconnect state m_setudan_end, then
                    // broadcast so other clients follow the same choice.
                    int bestplayer = one.GetPlayerIndexBestTarget(m_player, m_setudan_end);
                    // The new target is applied locally first, then ClearAiEx runs, then the
                    // change is sent, all for the same enemy in one pass.
                    one.SetTargetPlayerID(bestplayer, true);
                    one.ClearAiEx();
                    // Each retargeted enemy sends its own event, so retargeting many enemies in
                    // one call sends many events.
                    CharacterTargetSendEnemy(ACT_CHARA_TYPE.ENEMY, one.m_index, bestplayer);
                }
            }
        }
        // ボス
        foreach (CActEnemyBoss one in m_boss)
        {
            if (one != null && one.IsCalc() && one.m_exist == ACT_EXIST.ON)
            {
                if ((one.m_tgt_player_id == _index_target) ||
                    ((_index_target < 0) && !one.isValidTarget))
                {
                    int bestplayer = one.GetPlayerIndexBestTarget(m_player, m_setudan_end);
                    one.SetTargetPlayerID(bestplayer, true);
                    one.ClearAiEx();
                    CharacterTargetSendEnemy(ACT_CHARA_TYPE.ENEMY_BOSS, one.m_index, bestplayer);

                    // 二人同時攻撃の状態をリセットする
                    for (int i = 3; i >= 0; i--)
                    {
                        // All four sync-attack entries are zeroed and the state is set to NONE,
                        // which drops any two-player attack in progress when the boss changes
                        // target.
                        one.m_sync_attack_ok[i] = 0;
                    }
                    one.m_sync_attack_state = ACT_SYNC_ATTACK_STATE.NONE;
                }
            }
        }
    }
    /// <summary>
    /// 敵は自分の近いプレイヤーを狙う
    /// </summary>
    public static void CharacterTargetCalcEnemy()
    {
        // -1 means "retarget only enemies whose target is invalid".
        CharacterTargetCalcEnemy(-1);
    }

    // 敵は自分の近いプレイヤーを狙う
    public static void CharacterTargetCalcEnemy(bool[] _is_disconnect)
    {
        // 雑魚
        foreach (CActEnemy one in m_enemy)
        {
            // The checks match the index overload: only existing, computing enemies with m_exist
            // ON.
            if (one != null && one.IsCalc() && one.m_exist == ACT_EXIST.ON)
            {
                // Out-of-range target ids are checked before indexing _is_disconnect, which must
                // hold at least four entries.
                if (one.m_tgt_player_id < 0 ||
                    one.m_tgt_player_id >= 4 ||
                    _is_disconnect[one.m_tgt_player_id])
                {
                    // Unlike the index overload, this changes targets locally only: no event is
                    // sent and AI is not cleared.
                    int bestplayer = one.GetPlayerIndexBestTarget(m_player, m_setudan_end);
                    one.SetTargetPlayerID(bestplayer, true);
                }
            }
        }
        // ボス
        foreach (CActEnemyBoss one in m_boss)
        {
            if (one != null && one.IsCalc() && one.m_exist == ACT_EXIST.ON)
            {
                if (one.m_tgt_player_id < 0 ||
                    one.m_tgt_player_id >= 4 ||
                    _is_disconnect[one.m_tgt_player_id])
                {
                    int bestplayer = one.GetPlayerIndexBestTarget(m_player, m_setudan_end);
                    one.SetTargetPlayerID(bestplayer, true);
                }
            }
        }
    }

    //__________________________________________________________
    /// <summary>
    /// プレイヤーとプレイヤーの押し出し量を計算
    /// </summary>
    protected void CalcPushSize(ref float _num_push1, ref float _num_push2, CActCharaBase _character1, CActCharaBase _character2, float _num_push_not_stop)
    {
        // Flag index 1 of m_st_change_time marks a character that is not pushed: it stays put and
        // the other gets the full not-stop amount. When both or neither are flagged, the incoming
        // amounts are kept.
        if (_character1.m_st_change_time[1] == true)
        {
            if (_character2.m_st_change_time[1] == false)
            {
                // Worked example: two players start at 0.3 and 0.3 with a not-stop value of 0.5.
                // If only the first is flagged, the values become 0 and 0.5.
                _num_push1 = 0.0f;
                _num_push2 = _num_push_not_stop;
            }
        }
        else if (_character2.m_st_change_time[1] == true)
        {
            _num_push1 = _num_push_not_stop;
            _num_push2 = 0.0f;
        }
    }
    //__________________________________________________________
    /// <summary>
    /// 押し出す基本の処理
    /// </summary>
    protected void CalcCharacterPushBase(CActCharaBase _character1, Vector3 _position1, float _num_radius1, float _num_push1, float _num_move_y1,
                                        CActCharaBase _character2, Vector3 _position2, float _num_radius2, float _num_push2, float _num_move_y2)
    {
        // Only the XZ difference counts, so a height gap never stops a push.
        float kyori_x = _position1.x - _position2.x;
        float kyori_z = _position1.z - _position2.z;
        // radius is the sum of both push radii, which is the distance at which the two circles
        // just touch.
        float radius = _num_radius1 + _num_radius2;

        // distance uses ActDef.ActSqrt for the planar length of the vector from character2 to
        // character1.
        float distance = ActDef.ActSqrt(kyori_x * kyori_x + kyori_z * kyori_z);
        // Square root of a square gives the combined radius for non-negative radii.
        float i_distance = ActDef.ActSqrt(radius * radius);

        // Zero distance is skipped because no push direction can be formed and the division below
        // would be by zero.
        if (distance > 0.0f && distance < i_distance)
        {
            // sin and cos are the X and Z parts of the unit vector from character2 to character1.
            // Character1 moves along it and character2 moves against it.
            float sin = kyori_x / distance;
            float cos = kyori_z / distance;
            // Push is half the overlap times each factor, e.g. radii 0.5+0.5 at distance 0.6 with
            // factor 0.3 gives 0.4*0.5*0.3 = 0.06 each way.
            float i_kyori = i_distance - distance;
            // めり込んでいる距離を1/2して押し出す量を計算
            float fuka1 = i_kyori * 0.5f * _num_push1;
            float fuka2 = i_kyori * 0.5f * _num_push2;
            // The two are moved in opposite directions along the XZ line between them; Y carries
            // the given vertical move, normally gravity.
            _character1.m_move_speed.Set(fuka1 * sin, _num_move_y1, fuka1 * cos);
            _character2.m_move_speed.Set(-fuka2 * sin, _num_move_y2, -fuka2 * cos);

            // Each character's m_move_speed is overwritten by the push vector and then passed to
            // its model's Exec in this same call.
            _character1.m_model.Exec(_character1.m_move_speed);
            _character2.m_model.Exec(_character2.m_move_speed);
        }
    }
    //__________________________________________________________
    /// <summary>
    /// ボスの押し出し処理
    /// </summary>
    protected void CalcCharacterBossPush(CActCharaBase _character1, float _num_radius1, float _num_push1, CActEnemyBoss _character2, float _num_push2)
    {
        // move1 and move2 stay 0 for a character flagged as not pushed, which stops that side from
        // moving.
        float move1 = 0.0f;
        float move2 = 0.0f;
        // Bosses flagged as gravity-free get no vertical move from the push.
        float gravity = -CActCharaBase.GRAVITY;
        if (_character2.m_no_gravity)
        {
            gravity = 0.0f;
        }

        // A character with the no-push flag moves by 0.
        if (_character1.m_st_change_time[1] == false)
        {
            move1 = _num_push1;
        }
        if (_character2.m_st_change_time[1] == false)
        {
            move2 = _num_push2;
        }

        // The boss job selects its oidasi parts, each with a node and a radius, which act as
        // separate push circles.
        ActEnemyBossData ebdata = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)_character2.m_job);
        // Each boss push part is checked separately, so one character can be pushed by several
        // parts in one frame; parts with an INVALID node are skipped.
        for (int i = ebdata.oidasi.Length-1; i >= 0; i--)
        {
            // Each part is paired with the same character, radius and factors; only the boss-side
            // position and radius change per part.
            ActEnemyBossParts oidasi = ebdata.oidasi[i];
            if (oidasi.node == ACT_NODE.INVALID)
                continue;

            // The character side uses its waist and fixed gravity. The boss side uses the part's
            // node position and radius and the gravity set above, which is 0 for gravity-free
            // bosses.
            CalcCharacterPushBase(
                _character1, _character1.m_model.m_kosi_pos, _num_radius1, move1, -CActCharaBase.GRAVITY,
                _character2, _character2.GetNodePos(oidasi.node), oidasi.radius, move2, gravity);
        }
    }

    //__________________________________________________________
    /// <summary>
    /// プレイヤー間の押し出し
    /// </summary>
    private void CalsCharacterPush()
    {
        // プレイヤー　⇔　プレイヤー、敵
        for (int b = m_player.Length - 1; b >= 0; b--)
        {
            // The outer loop runs from the last player down, and the inner loop visits only lower
            // indices, so each player pair is pushed once per call.
            CActPlayer pl = m_player[b];
            // A nonzero m_no_coli removes a character from every push pair below.
            if (pl != null && pl.IsCalc() && pl.m_no_coli == 0)
            {
                // プレイヤー　⇔　プレイヤー
                for (int i = b - 1; i >= 0; i--)
                {
                    CActPlayer pl2 = m_player[i];
                    if (pl2 != null && pl2.IsCalc() && pl2.m_no_coli == 0)
                    {
                        // Player pairs start at 0.3 each; for example, an overlap of 0.2 moves
                        // each player by 0.2 * 0.5 * 0.3 = 0.03.
                        float num_push = 0.3f;
                        float num_push_pl = 0.3f;
                        CalcPushSize(ref num_push, ref num_push_pl, pl, pl2, 0.5f);

                        CalcCharacterPushBase(
                            pl, pl.m_model.m_kosi_pos, pl.numPushRadius, num_push, -CActCharaBase.GRAVITY,
                            pl2, pl2.m_model.m_kosi_pos, pl2.numPushRadius, num_push_pl, -CActCharaBase.GRAVITY);
                    }
                }
                // プレイヤー　⇔　雑魚
                for (int i = m_enemy.Length-1; i >= 0; i--)
                {
                    CActEnemy en = m_enemy[i];
                    if (en != null && en.IsCalc() && en.m_no_coli == 0)
                    {
                        ActEnemyData endata = ActLoadData.GetActEnemyData((ACT_EN_JOB)en.m_job);

                        // numPushPL scales the player's move and numPushedPL scales the enemy's
                        // move, both taken from the enemy's job data.
                        float num_push = endata.numPushPL;
                        float num_push_en = endata.numPushedPL;
                        // A not-stop value of 1.0 lets the unflagged side take the full half
                        // overlap when the other side is flagged.
                        CalcPushSize(ref num_push, ref num_push_en, pl, en, 1.0f);

                        CalcCharacterPushBase(
                            pl, pl.m_model.m_kosi_pos, pl.numPushRadius, num_push, -CActCharaBase.GRAVITY,
                            en, en.m_model.m_kosi_pos, en.numPushRadius, num_push_en, -CActCharaBase.GRAVITY);
                    }
                }
                // プレイヤー　⇔　ボス
                if (pl.m_hp > 0)
                {
                    // Boss pushing runs only for players with HP above 0, and only against bosses
                    // that also have HP above 0.
                    for (int i = m_boss.Length - 1; i >= 0; i--)
                    {
                        CActEnemyBoss eb = m_boss[i];
                        if (eb != null && eb.IsCalc() && eb.m_no_coli == 0 && eb.m_hp > 0)
                        {
                            ActEnemyBossData ebdata = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)eb.m_job);
                            float num_push = ebdata.numPushPL;
                            float num_push_eb = ebdata.numPushedPL;

                            // The lock is read from the motion data for the boss's current motion
                            // state, indexed by the boss job.
                            ActMotionEnemyBossData mot = ActLoadData.GetActMotionEnemyBossData((ACT_MOTION_ENB_STATE)eb.m_motion_state);
                            // While the boss motion locks pushing, the player is pushed by a fixed
                            // 0.5 and the boss never moves.
                            if (mot.lock_data[eb.m_job].oidasi_lock != 0)
                            {
                                // おしだしが有効な状態のため無条件で小さな値を設定する
                                num_push = 0.5f;
                                num_push_eb = 0.0f;
                            }else{
                                CalcPushSize(ref num_push, ref num_push_eb, pl, eb, 1.0f);
                            }

                            // The factors chosen above go to the per-part boss push. Its own
                            // not-pushed flag checks can still zero either side.
                            CalcCharacterBossPush(pl, pl.numPushRadius, num_push, eb, num_push_eb);
                        }
                    }
                }
            }
        }
        // 雑魚　⇔　プレイヤー、敵
        for (int b = m_enemy.Length - 1; b >= 0; b--)
        {
            // Enemies are paired only with lower-index enemies and with bosses, because
            // enemy-player pairs were already handled in the player loop.
            CActEnemy en = m_enemy[b];
            if (en != null && en.IsCalc() && en.m_no_coli == 0)
            {
                // 雑魚　⇔　雑魚
                for (int i = b - 1; i >= 0; i--)
                {
                    CActEnemy en2 = m_enemy[i];
                    if (en2 != null && en2.IsCalc() && en2.m_no_coli == 0)
                    {
                        // Enemy pairs use a factor of 1.0 each, so each moves half the overlap;
                        // for example, an overlap of 0.4 moves each enemy by 0.2.
                        float num_push1 = 1.0f;
                        float num_push2 = 1.0f;
                        CalcPushSize(ref num_push1, ref num_push2, en, en2, 1.0f);

                        CalcCharacterPushBase(
                            en, en.m_model.m_kosi_pos, en.numPushRadius, num_push1, -CActCharaBase.GRAVITY,
                            en2, en2.m_model.m_kosi_pos, en2.numPushRadius, num_push2, -CActCharaBase.GRAVITY);
                    }
                }
                // 雑魚　⇔　ボス
                if (en.m_hp > 0)
                {
                    // As with players, only enemies with HP above 0 are pushed, and only by bosses
                    // with HP above 0.
                    for (int i = m_boss.Length - 1; i >= 0; i--)
                    {
                        CActEnemyBoss eb = m_boss[i];
                        if (eb != null && eb.IsCalc() && eb.m_no_coli == 0 && eb.m_hp > 0)
                        {
                            // numPushedENB from the enemy's job data scales how far the enemy
                            // moves away from each boss part.
                            ActEnemyData enda = ActLoadData.GetActEnemyData((ACT_EN_JOB)en.m_job);

                            float num_push1 = enda.numPushedENB;
                            // Bosses are never moved by regular enemies; only the enemy is pushed
                            // out.
                            float num_push2 = 0.0f;

                            // The boss factor passed here is 0, so the boss side's move is always
                            // 0 in enemy-boss pairs.
                            CalcCharacterBossPush(en, en.numPushRadius, num_push1, eb, num_push2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only if the dialog opened. The UI slot is first converted to a player index
    /// through CActMainUI, and any open dialog is closed before that.
    /// </summary>
    public static bool OpenDialogFriendRevival(int _player_ui_index)
    {
        // 他のダイアログを閉じる
        CloseDialog();

        // プレイヤーのUIのインデックスからジョブのインデックスを取得
        int player_idx = CActMainUI.GetPlayerIndex(_player_ui_index);
        // A negative index means the UI slot maps to no player and no dialog opens.
        if (player_idx >= 0)
        {
            // 相手がPLAY中かどうか
            ACT_WINDOW_TYPE window = ACT_WINDOW_TYPE.REVIVE_FRIEND_B;
            // B is the default window and state pair; the check below may switch both to A
            // together, so they always match.
            ACT_WND_STATE wnd_state = ACT_WND_STATE.REVIVE_FRIEND_B;
            // The A dialog is used when the local player has a sortie count above zero, otherwise
            // B.
            if (ActDef.act_sim_data.shutugeki[ActDef.m_self_id] > 0)
            {
                window = ACT_WINDOW_TYPE.REVIVE_FRIEND_A;
                wnd_state = ACT_WND_STATE.REVIVE_FRIEND_A;
            }

            // The revive button is hidden and the target recorded only once the dialog actually
            // opened.
            if (OpenDialog(window, wnd_state, player_idx, OnCloseDialogFriendRevivalWait))
            {
                // UIを消す
                m_ui.CloseReviveButton(_player_ui_index);

                // ダイアログの結果を記録
                ActDef.act_sim_data.res_resurrection_idx = player_idx;
                // res_resurrection_no keeps the UI slot so that OnCloseDialogFriendRevivalWait can
                // restore the matching revive button.
                ActDef.act_sim_data.res_resurrection_no = _player_ui_index;
                return true;
            }
        }

        return false;
    }
    public static void CloseDialogFriendRevivalTry()
    {
        // The dialog is closed with the same wait callback it was opened with, before the revive
        // request state is checked.
        CloseDialog(OnCloseDialogFriendRevivalWait);

        // ダイアログ中に状態が外部から変更されていたら状態を変更しない
        if (ActDef.act_sim_data.res_resurrection == ACT_RES_RESURRECTION.NONE)
        {
            // 復活の状態を「プレイヤーが要求した復活の試行中」にして回線を送る
            ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.FRIEND_REQ;
            // Offline, only the local state becomes FRIEND_REQ. Online, the target's world and
            // user ids are also sent to NetActMng with the value 1.
            if (!ActDef.act_load_param.no_server_mode)
            {
                // res_resurrection_idx was stored by OpenDialogFriendRevival and indexes the
                // player list in the load parameters.
                int ev_world_id = ActDef.act_load_param.player[ActDef.act_sim_data.res_resurrection_idx].world_id;
                int ev_user_id = ActDef.act_load_param.player[ActDef.act_sim_data.res_resurrection_idx].user_id;
                NetActMng.SetResurrection(ev_world_id, ev_user_id, 1);
            }
        }
    }
    /// <summary>
    /// Uses the player and UI indexes stored when the revive dialog opened, so it depends on
    /// OpenDialogFriendRevival having succeeded.
    /// </summary>
    protected static void OnCloseDialogFriendRevivalWait()
    {
        // ボタンがまだ使えれば戻す
        if (m_continue_wait[ActDef.act_sim_data.res_resurrection_idx] != 0)
            m_ui.SetReviveButton(ActDef.act_sim_data.res_resurrection_no);

        // The window state is reset to NONE whether or not the button was restored.
        ChangeWndState(ACT_WND_STATE.NONE);
    }
    public static bool OpenDialogFinishingRevival()
    {
        CloseDialog();

        // Dialog D is opened for the stored revive target and closes through the shared
        // OnCloseDialog.
        if (OpenDialog(
            ACT_WINDOW_TYPE.REVIVE_FRIEND_D,
            ACT_WND_STATE.REVIVE_FRIEND_D,
            ActDef.act_sim_data.res_resurrection_idx,
            OnCloseDialog))
        {
            // The revive state is reset only when the dialog opened; on failure it stays as it
            // was.
            ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
            return true;
        }
        return false;
    }
    public static bool OpenDialogFinishingSecede()
    {
        CloseDialog();

        // Dialog C follows the same pattern as D: the same stored target, and res_resurrection is
        // reset only when the dialog opens.
        if (OpenDialog(
            ACT_WINDOW_TYPE.REVIVE_FRIEND_C,
            ACT_WND_STATE.REVIVE_FRIEND_C,
            ActDef.act_sim_data.res_resurrection_idx,
            OnCloseDialog))
        {
            ActDef.act_sim_data.res_resurrection = ACT_RES_RESURRECTION.NONE;
            return true;
        }
        return false;
    }
    public static bool OpenDialogCheckMySecede()
    {
        // 他のダイアログを閉じる
        CloseDialog();

        // The exit confirmation is opened for the local player and closes through the shared
        // OnCloseDialog.
        return OpenDialog(
            ACT_WINDOW_TYPE.EXIT,
            ACT_WND_STATE.EXIT,
            ActDef.m_self_id,
            OnCloseDialog);
    }

    public static bool OpenDialogSimpleChat()
    {
        // 他のダイアログを閉じる
        CloseDialog();

        // The chat dialog is opened for the local player, with the same close handler as the exit
        // dialog.
        return OpenDialog(
            ACT_WINDOW_TYPE.CHAT,
            ACT_WND_STATE.CHAT,
            ActDef.m_self_id,
            OnCloseDialog);
    }

    // ダイアログ表示:PCビルド用エラー情報
    public static bool OpenDialogErrorInfo()
    {
        // 他のダイアログを閉じる
        CloseDialog();

        // リリース時は無視
        if (ActMain.m_error_mode == ACT_MODE.RELEASE)
        {
            // In release error mode nothing opens and false is returned, but CloseDialog has
            // already run, so any dialog that was open is still closed.
            return false;
        }

        // Player index 0 is passed for the error dialog, and closing it runs
        // OnCloseDialogErrorInfo instead of the shared handler.
        return OpenDialog(
            ACT_WINDOW_TYPE.ERROR,
            ACT_WND_STATE.ERROR,
            0,
            OnCloseDialogErrorInfo);
    }
    
    // ダイアログ閉じる:PCビルド用エラー情報
    protected static void OnCloseDialogErrorInfo()
    {
        // Set whenever the error dialog closes; read elsewhere.
        ActMain.m_error_ok_flag = true;
    }
}
