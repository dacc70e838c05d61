/*
 * Resolves one round of attack hit detection and hands each hit to the damage and hit-reaction
 * methods of both sides. It runs four passes in order: player attacks, enemy attacks, boss
 * attacks, then the entries of CActFlyManager.m_fly_data, which are also tested against one
 * another. Every pass builds a world-space hit point from a node or fly position plus a per-hit
 * offset, and tests it with CalcAttackColi against a target point and radius. Only when the
 * target's IsDamage agrees does it call the target's SetDamage and then the attacker's SetHit. Fly
 * hits also build a FLY_HIT_COUNT event in an unmanaged buffer, push it through CActEventMgr and
 * apply it locally through CActFlyManager.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class ActMain : MonoBehaviour
{
	/// <summary>
	/// Takes no arguments and returns nothing. Its results are the SetDamage and SetHit calls, the
	/// m_hit_coli_pos fields it overwrites and the events it pushes.
	/// </summary>
	private void AttackCollision()
	{
		// Only the fly pass reads this, and it is reset there as well. It must equal the position
		// of the current entry in m_fly_data, because the events identify flies by that position.
		int flyIndex = 0;
		// First pass: melee-style attacks of each player slot. Null slots and players whose IsCalc
		// is false are skipped.
		foreach (CActPlayer player in m_player)
		{
			if (!(player == null))
			{
				if (player.IsCalc())
				{
					// Attacks are resolved only for the local player (m_self_id) or for players
					// whose load parameters set ghost. For any other player, every attack slot is
					// skipped.
					if (player.m_index == ActDef.m_self_id || ActDef.act_load_param.player[player.m_index].ghost)
					{
						// Walks each attack job slot. GetActAttackID maps the slot to an attack
						// id, and slots whose attack data lookup returns null are skipped.
						for (int i = 0; i < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; i++)
						{
							ACT_ATTACK_PL attackId = player.GetActAttackID(i);
							ActAttackData attackData = player.GetActAttackData(attackId);
							if (attackData != null)
							{
								// The slot's unique value goes to every IsDamage and SetDamage
								// call for this attack, together with the attack id. This lets the
								// target tell instances of the same attack apart.
								int attackUniq = player.m_attack_uniq_set[i];
								// Unlike the enemy and boss passes, which read exactly four hit
								// entries, this loop walks the whole hit array. Entries whose hit
								// data lookup returns null are skipped.
								foreach (short hitValue in attackData.hit)
								{
									ACT_ATTACK_PL_HIT id = (ACT_ATTACK_PL_HIT)hitValue;
									ActAttackHitData hitData = ActLoadData.GetActAttackPlayerHitData(id);
									if (hitData != null)
									{
										// The motion frame is read once per hit entry and passed
										// unchanged to each CalcAttackColi call made for that
										// entry.
										float motionFrame = player.m_model.GetMotionFrame();
										Vector3 nodePos = player.GetNodePos(hitData.node);
										Vector3 offset = Vector3.zero;
										// The DBGPRM additions are added to every hit offset in
										// all four passes. With them at zero, the offset is
										// exactly the hit data's off_x, off_y and off_z.
										offset.Set(hitData.off_x + DBGPRM.HIT_ADD_OFS_X, hitData.off_y + DBGPRM.HIT_ADD_OFS_Y, hitData.off_z + DBGPRM.HIT_ADD_OFS_Z);
										// The default damage direction is the attacker's facing.
										// It is used unless the node check below or a
										// huki_rot_type of 1 replaces it.
										float rotY = player.m_rot_y;
										// For hit data whose node id is 36, the direction handed
										// to SetDamage starts at 0 instead of the attacker's
										// facing.
										if (36 == (int)hitData.node)
										{
											rotY = 0f;
										}
										Quaternion nodeRotation = player.GetNodeRotation(hitData.node);
										Matrix4x4 offsetMatrix = Matrix4x4.identity;
										Matrix4x4 nodeMatrix = Matrix4x4.identity;
										// The offset matrix only translates, so the final point is
										// the offset expressed in the node's local space.
										offsetMatrix.SetTRS(offset, Quaternion.identity, Vector3.one);
										nodeMatrix.SetTRS(nodePos, nodeRotation, Vector3.one);
										// The product applies the offset first, then the node's
										// rotation and position. Example: node at (1,0,0) rotated
										// 90 degrees about Y with offset (0,0,2) gives rotated
										// offset (2,0,0) and a hit point of (3,0,0).
										Matrix4x4 worldMatrix = nodeMatrix * offsetMatrix;
										// Column 3 of the matrix is its translation. The value is
										// overwritten for each hit entry, and hit_target 2 and 3
										// overwrite it again below.
										player.m_hit_coli_pos = worldMatrix.GetColumn(3);
										ACT_SKILL_WAKU skillWaku = ACT_SKILL_WAKU.NONE;
										int skillSlot = -1;
										ACT_PL_SKILL skill_id = ACT_PL_SKILL.NONE;
										ACT_SKILL_STOCK skillStock = ACT_SKILL_STOCK.NONE;
										// The four locals start at their NONE and -1 values and
										// keep them unless GetNowSkillInfo writes them for the
										// current motion state.
										player.GetNowSkillInfo(ref skillWaku, ref skillSlot, ref skill_id, ref skillStock, (ACT_MOTION_PL_STATE)player.m_motion_state);
										// Collision scale stays 1 unless four conditions all hold:
										// a skill waku is set, a stock is set, the skill's
										// skill_change_tgt is 2, and that stock's num type is 0.
										float scale = 1f;
										if (skillWaku != ACT_SKILL_WAKU.NONE)
										{
											if (skillStock != ACT_SKILL_STOCK.NONE)
											{
												ActPlayerSkillData skillData = ActLoadData.GetActPlayerSkillData(skill_id);
												if (skillData != null && 2 == (int)skillData.skill_change_tgt)
												{
													if (0 == (int)player.m_skill_num_type[(int)skillStock])
													{
														// The stock's effect value is read as a percentage.
														// An effect of 150 gives scale 1.5, and 80 gives
														// 0.8. The result is passed to every CalcAttackColi
														// call for this hit entry.
														scale *= (float)player.m_skill_effect[(int)skillStock] * 0.01f;
													}
												}
											}
										}
										// With hit_target 0, the hit point is tested against all
										// 30 enemy slots and then against each hit part of all 5
										// boss slots.
										if (0 == (int)hitData.hit_target)
										{
											for (int j = 0; j < 30; j++)
											{
												if (m_enemy[j] != null)
												{
													if (m_enemy[j].IsCalc())
													{
														// An enemy is treated as a single point, its model's
														// m_kosi_pos, with its own m_hit_radius.
														Vector3 targetPos = m_enemy[j].m_model.m_kosi_pos;
														float radius = m_enemy[j].m_hit_radius;
														float hitAngle = 0f;
														// CalcAttackColi returns whether the hit point
														// reaches the target, and it writes hitAngle, which
														// is used only when huki_rot_type is 1.
														if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, player.m_hit_coli_pos, targetPos, radius, scale))
														{
															// A collision alone does not hurt the target. Damage
															// is applied only when the target's IsDamage accepts
															// this attacker index, unique value, attack id and
															// hit data.
															if (m_enemy[j].IsDamage(player.m_index, attackUniq, attackId, hitData))
															{
																// rotY is not reset between targets, but any target
																// damaged under huki_rot_type 1 first has it
																// replaced by its own hitAngle.
																if (1 == (int)hitData.huki_rot_type)
																{
																	rotY = hitAngle;
																}
																// damageType starts as NORMAL and is passed by
																// reference to SetDamage, which may change it.
																// SetHit runs afterwards so the attacker receives
																// the resulting type.
																ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																m_enemy[j].SetDamage(ref damageType, player.m_index, attackId, id, attackUniq, rotY, skillWaku, skill_id);
																player.SetHit(ACT_CHARA_TYPE.ENEMY, j, attackData, hitData, damageType);
															}
														}
													}
												}
											}
											// A boss has no single body point. Its
											// ActEnemyBossData, looked up by job, lists hit parts,
											// and each part is tested on its own.
											for (int k = 0; k < 5; k++)
											{
												if (m_boss[k] != null)
												{
													if (m_boss[k].IsCalc())
													{
														ActEnemyBossData bossData = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_boss[k].m_job);
														for (int l = 0; l < CActCharaBase.ACT_ENB_PARTS_MAX; l++)
														{
															// Parts whose node is -1 are unused and skipped. A
															// single hit entry can damage several parts of one
															// boss if IsDamage accepts each of them.
															if (-1 != (int)bossData.hit[l].node)
															{
																Vector3 targetPos = m_boss[k].GetNodePos(bossData.hit[l].node);
																float radius = bossData.hit[l].radius;
																float hitAngle = 0f;
																if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, player.m_hit_coli_pos, targetPos, radius, scale))
																{
																	if (m_boss[k].IsDamage(player.m_index, attackUniq, attackId, hitData))
																	{
																		if (1 == (int)hitData.huki_rot_type)
																		{
																			rotY = hitAngle;
																		}
																		ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																		// The part index l is passed so the boss knows which
																		// part was struck.
																		m_boss[k].SetDamage(ref damageType, player.m_index, attackId, id, attackUniq, rotY, l, skillWaku, skill_id);
																		player.SetHit(ACT_CHARA_TYPE.ENEMY_BOSS, 0, attackData, hitData, damageType);
																	}
																}
															}
														}
													}
												}
											}
										}
										else if (1 == (int)hitData.hit_target)
										{
											// With hit_target 1, the hit point is tested against
											// all four player slots. The loop does not skip the
											// attacker's own slot.
											for (int m = 0; m < 4; m++)
											{
												if (m_player[m] != null)
												{
													if (m_player[m].IsCalc())
													{
														Vector3 targetPos = m_player[m].m_model.m_kosi_pos;
														float radius = m_player[m].m_hit_radius;
														float hitAngle = 0f;
														if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, player.m_hit_coli_pos, targetPos, radius, scale))
														{
															if (m_player[m].IsDamage(player.m_index, attackUniq, attackId, hitData))
															{
																if (1 == (int)hitData.huki_rot_type)
																{
																	rotY = hitAngle;
																}
																ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																m_player[m].SetDamage(ref damageType, player.m_index, attackId, id, attackUniq, rotY, skillWaku, skill_id);
																player.SetHit(ACT_CHARA_TYPE.PLAYER, m, attackData, hitData, damageType);
															}
														}
													}
												}
											}
										}
										else if (2 == (int)hitData.hit_target)
										{
											// With hit_target 2, the node-based point is
											// discarded. The test is centred on the camera's
											// target if that target is a live player at
											// m_target_chara_idx.
											bool targetFound = false;
											if (m_camera.m_target_chara != null)
											{
												if (m_camera.m_target_chara.IsCalc())
												{
													// The index is used only when the camera target type
													// is PLAYER. For other target types, targetFound
													// stays false.
													int target_chara_idx = m_camera.m_target_chara_idx;
													if (ACT_CHARA_TYPE.PLAYER == m_camera.m_target_chara_type)
													{
														if (m_player[target_chara_idx] != null)
														{
															if (m_player[target_chara_idx].IsCalc())
															{
																targetFound = true;
																player.m_hit_coli_pos = m_player[target_chara_idx].m_model.m_kosi_pos;
															}
														}
													}
												}
											}
											// Without a player camera target, the attacker's own
											// m_kosi_pos becomes the centre.
											if (!targetFound)
											{
												player.m_hit_coli_pos = player.m_model.m_kosi_pos;
											}
											// From the chosen centre, every live player slot is
											// tested, the attacker included.
											for (int n = 0; n < 4; n++)
											{
												if (m_player[n] != null)
												{
													if (m_player[n].IsCalc())
													{
														Vector3 targetPos = m_player[n].m_model.m_kosi_pos;
														float radius = m_player[n].m_hit_radius;
														float hitAngle = 0f;
														if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, player.m_hit_coli_pos, targetPos, radius, scale))
														{
															if (m_player[n].IsDamage(player.m_index, attackUniq, attackId, hitData))
															{
																if (1 == (int)hitData.huki_rot_type)
																{
																	rotY = hitAngle;
																}
																ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																m_player[n].SetDamage(ref damageType, player.m_index, attackId, id, attackUniq, rotY, skillWaku, skill_id);
																player.SetHit(ACT_CHARA_TYPE.PLAYER, n, attackData, hitData, damageType);
															}
														}
													}
												}
											}
										}
										else if (3 == (int)hitData.hit_target)
										{
											// With hit_target 3, the test is centred on the camera
											// target's m_kosi_pos when that target is a live enemy
											// or boss.
											bool targetFound = false;
											if (m_camera.m_target_chara != null)
											{
												if (m_camera.m_target_chara.IsCalc())
												{
													if (ACT_CHARA_TYPE.ENEMY == m_camera.m_target_chara_type || ACT_CHARA_TYPE.ENEMY_BOSS == m_camera.m_target_chara_type)
													{
														if (m_camera.m_target_chara != null)
														{
															if (m_camera.m_target_chara.IsCalc())
															{
																targetFound = true;
																player.m_hit_coli_pos = m_camera.m_target_chara.m_model.m_kosi_pos;
															}
														}
													}
												}
											}
											// Unlike hit_target 2, there is no fallback point
											// here. Without an enemy or boss camera target, this
											// hit entry tests nothing.
											if (targetFound)
											{
												// From that centre, all enemies and then all boss
												// parts are tested, exactly as for hit_target 0.
												for (int j = 0; j < 30; j++)
												{
													if (m_enemy[j] != null)
													{
														if (m_enemy[j].IsCalc())
														{
															Vector3 targetPos = m_enemy[j].m_model.m_kosi_pos;
															float radius = m_enemy[j].m_hit_radius;
															float hitAngle = 0f;
															if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, player.m_hit_coli_pos, targetPos, radius, scale))
															{
																if (m_enemy[j].IsDamage(player.m_index, attackUniq, attackId, hitData))
																{
																	if (1 == (int)hitData.huki_rot_type)
																	{
																		rotY = hitAngle;
																	}
																	ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																	m_enemy[j].SetDamage(ref damageType, player.m_index, attackId, id, attackUniq, rotY, skillWaku, skill_id);
																	player.SetHit(ACT_CHARA_TYPE.ENEMY, j, attackData, hitData, damageType);
																}
															}
														}
													}
												}
												for (int k = 0; k < 5; k++)
												{
													if (m_boss[k] != null)
													{
														if (m_boss[k].IsCalc())
														{
															ActEnemyBossData bossData = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_boss[k].m_job);
															for (int l = 0; l < CActCharaBase.ACT_ENB_PARTS_MAX; l++)
															{
																if (-1 != (int)bossData.hit[l].node)
																{
																	Vector3 targetPos = m_boss[k].GetNodePos(bossData.hit[l].node);
																	float radius = bossData.hit[l].radius;
																	float hitAngle = 0f;
																	if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, player.m_hit_coli_pos, targetPos, radius, scale))
																	{
																		if (m_boss[k].IsDamage(player.m_index, attackUniq, attackId, hitData))
																		{
																			if (1 == (int)hitData.huki_rot_type)
																			{
																				rotY = hitAngle;
																			}
																			ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																			m_boss[k].SetDamage(ref damageType, player.m_index, attackId, id, attackUniq, rotY, l, skillWaku, skill_id);
																			player.SetHit(ACT_CHARA_TYPE.ENEMY_BOSS, 0, attackData, hitData, damageType);
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Second pass: the attack slots of each of the 30 enemy slots, for enemies whose IsCalc is
		// true.
		for (int attacker = 0; attacker < 30; attacker++)
		{
			if (m_enemy[attacker] != null)
			{
				if (m_enemy[attacker].IsCalc())
				{
					for (int slot = 0; slot < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; slot++)
					{
						ActAttackData attackData = null;
						// The attack data is filled through the reference argument. Slots left
						// null are skipped.
						m_enemy[attacker].GetEnemyActAttackEnemyData(ref attackData, slot);
						if (attackData != null)
						{
							// Exactly four hit entries are read per attack. Each is cast to an
							// enemy hit id, and entries whose lookup returns null are skipped.
							for (int hitSlot = 0; hitSlot < 4; hitSlot++)
							{
								ACT_ATTACK_EN_HIT hitId = (ACT_ATTACK_EN_HIT)attackData.hit[hitSlot];
								ActAttackHitData hitData = ActLoadData.GetActAttackEnemyHitData(hitId);
								if (hitData != null)
								{
									// The hit point is built with the same node-plus-offset
									// transform as the player pass, using the enemy's model, nodes
									// and facing.
									float motionFrame = m_enemy[attacker].m_model.GetMotionFrame();
									Vector3 nodePos = m_enemy[attacker].GetNodePos(hitData.node);
									Vector3 offset = Vector3.zero;
									offset.Set(hitData.off_x + DBGPRM.HIT_ADD_OFS_X, hitData.off_y + DBGPRM.HIT_ADD_OFS_Y, hitData.off_z + DBGPRM.HIT_ADD_OFS_Z);
									float rotY = m_enemy[attacker].m_rot_y;
									if (36 == (int)hitData.node)
									{
										rotY = 0f;
									}
									Quaternion nodeRotation = m_enemy[attacker].GetNodeRotation(hitData.node);
									Matrix4x4 offsetMatrix = Matrix4x4.identity;
									Matrix4x4 nodeMatrix = Matrix4x4.identity;
									offsetMatrix.SetTRS(offset, Quaternion.identity, Vector3.one);
									nodeMatrix.SetTRS(nodePos, nodeRotation, Vector3.one);
									Matrix4x4 worldMatrix = nodeMatrix * offsetMatrix;
									m_enemy[attacker].m_hit_coli_pos = worldMatrix.GetColumn(3);
									// The enemy's attack id is looked up per hit entry, from the
									// same slot as the attack data.
									ACT_ATTACK_EN attackId = m_enemy[attacker].GetEnemyActAttackEnemyId(slot);
									// Enemy attacks never scale their collision, so scale stays 1.
									float scale = 1f;
									// With hit_target 0, enemy hits are tested against players.
									// Only the local player or ghost players count, and only when
									// m_next_in_flag is set for that slot.
									if (0 == (int)hitData.hit_target)
									{
										for (int target = 0; target < 4; target++)
										{
											if (m_player[target] != null)
											{
												if (m_player[target].IsCalc())
												{
													if (target == ActDef.m_self_id || ActDef.act_load_param.player[target].ghost)
													{
														if (m_next_in_flag[target])
														{
															Vector3 targetPos = m_player[target].m_model.m_kosi_pos;
															float radius = m_player[target].m_hit_radius;
															float hitAngle = 0f;
															if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, m_enemy[attacker].m_hit_coli_pos, targetPos, radius, scale))
															{
																// The attacker index passed here is the enemy slot,
																// and the unique value is that slot's entry in the
																// enemy's m_attack_uniq_set.
																if (m_player[target].IsDamage(attacker, (int)m_enemy[attacker].m_attack_uniq_set[slot], attackId, hitData))
																{
																	// A hit from an enemy whose hp is already 0 is still
																	// applied, but SetDamage is told the attacker is
																	// dead.
																	bool attackerDead = false;
																	if (0 == (int)m_enemy[attacker].m_hp)
																	{
																		attackerDead = true;
																	}
																	if (1 == (int)hitData.huki_rot_type)
																	{
																		rotY = hitAngle;
																	}
																	// Guarding is decided from the player's facing and
																	// the incoming direction before SetDamage runs. The
																	// result then goes to the enemy's SetHit, not to the
																	// player.
																	ACT_GUARD_FLAG guardFlag = m_player[target].IsGuard(m_player[target].m_rot_y, rotY);
																	ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																	m_player[target].SetDamage(ref damageType, attacker, attackId, hitId, (int)m_enemy[attacker].m_attack_uniq_set[slot], rotY, attackerDead);
																	m_enemy[attacker].SetHit(ref attackData, hitData, guardFlag);
																}
															}
														}
													}
												}
											}
										}
									}
									else if (1 == (int)hitData.hit_target)
									{
										// With hit_target 1, enemy hits are tested against the
										// enemy slots, the attacker's own slot included. Guard is
										// always OFF for these hits.
										for (int target = 0; target < 30; target++)
										{
											if (m_enemy[target] != null)
											{
												if (m_enemy[target].IsCalc())
												{
													Vector3 targetPos = m_enemy[target].m_model.m_kosi_pos;
													float radius = m_enemy[target].m_hit_radius;
													float hitAngle = 0f;
													if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, m_enemy[attacker].m_hit_coli_pos, targetPos, radius, scale))
													{
														if (m_enemy[target].IsDamage(attacker, (int)m_enemy[attacker].m_attack_uniq_set[slot], attackId, hitData))
														{
															ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
															if (1 == (int)hitData.huki_rot_type)
															{
																rotY = hitAngle;
															}
															// This SetDamage call passes no skill information
															// and no attacker-dead flag.
															m_enemy[target].SetDamage(ref damageType, attacker, attackId, hitId, (int)m_enemy[attacker].m_attack_uniq_set[slot], rotY);
															ACT_GUARD_FLAG guardFlag = ACT_GUARD_FLAG.OFF;
															m_enemy[attacker].SetHit(ref attackData, hitData, guardFlag);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Third pass: the same procedure for the 5 boss slots, using the boss attack and hit
		// tables.
		for (int attacker = 0; attacker < 5; attacker++)
		{
			if (m_boss[attacker] != null)
			{
				if (m_boss[attacker].IsCalc())
				{
					for (int slot = 0; slot < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; slot++)
					{
						ActAttackData attackData = null;
						// Boss attack data is filled by reference in the same way as for enemies.
						// Null slots are skipped.
						m_boss[attacker].GetEnemyBossActAttackEnemyBossData(ref attackData, slot);
						if (attackData != null)
						{
							for (int hitSlot = 0; hitSlot < 4; hitSlot++)
							{
								ACT_ATTACK_ENB_HIT hitId = (ACT_ATTACK_ENB_HIT)attackData.hit[hitSlot];
								ActAttackHitData hitData = ActLoadData.GetActAttackEnemyBossHitData(hitId);
								if (hitData != null)
								{
									float motionFrame = m_boss[attacker].m_model.GetMotionFrame();
									Vector3 nodePos = m_boss[attacker].GetNodePos(hitData.node);
									Vector3 offset = Vector3.zero;
									offset.Set(hitData.off_x + DBGPRM.HIT_ADD_OFS_X, hitData.off_y + DBGPRM.HIT_ADD_OFS_Y, hitData.off_z + DBGPRM.HIT_ADD_OFS_Z);
									float rotY = m_boss[attacker].m_rot_y;
									if (36 == (int)hitData.node)
									{
										rotY = 0f;
									}
									Quaternion nodeRotation = m_boss[attacker].GetNodeRotation(hitData.node);
									Matrix4x4 offsetMatrix = Matrix4x4.identity;
									Matrix4x4 nodeMatrix = Matrix4x4.identity;
									offsetMatrix.SetTRS(offset, Quaternion.identity, Vector3.one);
									nodeMatrix.SetTRS(nodePos, nodeRotation, Vector3.one);
									Matrix4x4 worldMatrix = nodeMatrix * offsetMatrix;
									m_boss[attacker].m_hit_coli_pos = worldMatrix.GetColumn(3);
									ACT_ATTACK_ENB attackId = m_boss[attacker].GetEnemyBossActAttackEnemyBossId(slot);
									float scale = 1f;
									// With hit_target 0, boss hits are tested against players
									// under the same local, ghost and m_next_in_flag conditions as
									// enemy hits.
									if (0 == (int)hitData.hit_target)
									{
										for (int target = 0; target < 4; target++)
										{
											if (m_player[target] != null)
											{
												if (m_player[target].IsCalc())
												{
													if (target == ActDef.m_self_id || ActDef.act_load_param.player[target].ghost)
													{
														if (m_next_in_flag[target])
														{
															Vector3 targetPos = m_player[target].m_model.m_kosi_pos;
															float radius = m_player[target].m_hit_radius;
															float hitAngle = 0f;
															if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, m_boss[attacker].m_hit_coli_pos, targetPos, radius, scale))
															{
																if (m_player[target].IsDamage(attacker, (int)m_boss[attacker].m_attack_uniq_set[slot], attackId, hitData))
																{
																	bool attackerDead = false;
																	// As with enemies, a boss at 0 hp still lands the
																	// hit, with the attacker-dead flag set.
																	if (0 == (int)m_boss[attacker].m_hp)
																	{
																		attackerDead = true;
																	}
																	if (1 == (int)hitData.huki_rot_type)
																	{
																		rotY = hitAngle;
																	}
																	ACT_GUARD_FLAG guardFlag = m_player[target].IsGuard(m_player[target].m_rot_y, rotY);
																	ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																	m_player[target].SetDamage(ref damageType, attacker, attackId, hitId, (int)m_boss[attacker].m_attack_uniq_set[slot], rotY, attackerDead);
																	m_boss[attacker].SetHit(ref attackData, hitData, guardFlag);
																}
															}
														}
													}
												}
											}
										}
									}
									else if (1 == (int)hitData.hit_target)
									{
										// With hit_target 1, boss hits are tested against all
										// enemies and then, below, against every boss part.
										for (int target = 0; target < 30; target++)
										{
											if (m_enemy[target] != null)
											{
												if (m_enemy[target].IsCalc())
												{
													Vector3 targetPos = m_enemy[target].m_model.m_kosi_pos;
													float radius = m_enemy[target].m_hit_radius;
													float hitAngle = 0f;
													if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, m_boss[attacker].m_hit_coli_pos, targetPos, radius, scale))
													{
														if (m_enemy[target].IsDamage(attacker, (int)m_boss[attacker].m_attack_uniq_set[slot], attackId, hitData))
														{
															ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
															if (1 == (int)hitData.huki_rot_type)
															{
																rotY = hitAngle;
															}
															m_enemy[target].SetDamage(ref damageType, attacker, attackId, hitId, (int)m_boss[attacker].m_attack_uniq_set[slot], rotY);
															ACT_GUARD_FLAG guardFlag = ACT_GUARD_FLAG.OFF;
															m_boss[attacker].SetHit(ref attackData, hitData, guardFlag);
														}
													}
												}
											}
										}
										// The boss slots are tested part by part, including the
										// attacking boss itself. The part index goes to SetDamage.
										for (int target = 0; target < 5; target++)
										{
											if (m_boss[target] != null)
											{
												if (m_boss[target].IsCalc())
												{
													// Each target boss's part table is looked up by its
													// own job, not by the attacker's.
													ActEnemyBossData bossData = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_boss[target].m_job);
													for (int part = 0; part < CActCharaBase.ACT_ENB_PARTS_MAX; part++)
													{
														if (-1 != (int)bossData.hit[part].node)
														{
															Vector3 targetPos = m_boss[target].GetNodePos(bossData.hit[part].node);
															float radius = bossData.hit[part].radius;
															float hitAngle = 0f;
															if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, motionFrame, m_boss[attacker].m_hit_coli_pos, targetPos, radius, scale))
															{
																if (m_boss[target].IsDamage(attacker, (int)m_boss[attacker].m_attack_uniq_set[slot], attackId, hitData))
																{
																	if (1 == (int)hitData.huki_rot_type)
																	{
																		rotY = hitAngle;
																	}
																	ACT_GUARD_FLAG guardFlag = ACT_GUARD_FLAG.OFF;
																	ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																	m_boss[target].SetDamage(ref damageType, attacker, attackId, hitId, (int)m_boss[attacker].m_attack_uniq_set[slot], rotY, part);
																	m_boss[attacker].SetHit(ref attackData, hitData, guardFlag);
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Fourth pass, over the fly entries. flyIndex restarts at 0 and advances once per entry at
		// the bottom of the loop, whether or not the entry is playing.
		flyIndex = 0;
		foreach (ActFlyData fly in CActFlyManager.m_fly_data)
		{
			// Only entries flagged PLAY are tested. Other entries still take up an index.
			if (ACT_FLY_FLAG.PLAY == fly.flag)
			{
				float flyRotY = fly.rot_y;
				// Flies owned by an enemy, boss or stage use the owner-type-generic lookups of
				// CActCharaBase.
				if (fly.owner_type == ACT_CHARA_TYPE.ENEMY || fly.owner_type == ACT_CHARA_TYPE.ENEMY_BOSS || fly.owner_type == ACT_CHARA_TYPE.STAGE)
				{
					ActAttackData attackData = CActCharaBase.GetActAttackData(fly.owner_type, (int)fly.attack_id);
					for (int hitSlot = 0; hitSlot < 4; hitSlot++)
					{
						// Each of the four hit slots holding -1 is empty and skipped.
						if (-1 != (int)attackData.hit[hitSlot])
						{
							ActAttackHitData hitData = CActCharaBase.GetActAttackHitData(fly.owner_type, (int)attackData.hit[hitSlot]);
							float frame = fly.frame;
							Vector3 pos = fly.pos;
							Vector3 offset = Vector3.zero;
							offset.Set(hitData.off_x + DBGPRM.HIT_ADD_OFS_X, hitData.off_y + DBGPRM.HIT_ADD_OFS_Y, hitData.off_z + DBGPRM.HIT_ADD_OFS_Z);
							// A fly has no skeleton. Its hit point is the offset rotated only by
							// the fly's yaw and added to its position.
							Quaternion rotation = Quaternion.Euler(0f, flyRotY, 0f);
							Matrix4x4 offsetMatrix = Matrix4x4.identity;
							Matrix4x4 nodeMatrix = Matrix4x4.identity;
							offsetMatrix.SetTRS(offset, Quaternion.identity, Vector3.one);
							nodeMatrix.SetTRS(pos, rotation, Vector3.one);
							Matrix4x4 worldMatrix = nodeMatrix * offsetMatrix;
							Vector3 hitPos = worldMatrix.GetColumn(3);
							int attackId = (int)fly.attack_id;
							float scale = 1f;
							// With hit_target 0, these flies test players under the same local,
							// ghost and m_next_in_flag conditions as enemy melee.
							if (0 == (int)hitData.hit_target)
							{
								for (int target = 0; target < 4; target++)
								{
									if (m_player[target] != null)
									{
										if (m_player[target].IsCalc())
										{
											if (target == ActDef.m_self_id || ActDef.act_load_param.player[target].ghost)
											{
												if (m_next_in_flag[target])
												{
													Vector3 targetPos = m_player[target].m_model.m_kosi_pos;
													float radius = m_player[target].m_hit_radius;
													float hitAngle = 0f;
													if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, frame, hitPos, targetPos, radius, scale))
													{
														// This IsDamage overload also receives the owner
														// type, so a fly's hit is told apart by owner kind,
														// owner index, unique value and attack id.
														if (m_player[target].IsDamage(fly.owner_type, fly.owner_idx, fly.attack_uniq, attackId, hitData))
														{
															// The flag is always false for fly hits on players
															// in this branch.
															bool bIgnoreKaishinTaiMuteki = false;
															ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
															float angle = flyRotY;
															if (1 == (int)hitData.huki_rot_type)
															{
																angle = hitAngle;
															}
															// Guard is evaluated before SetDamage, from the
															// player's facing and the chosen angle.
															ACT_GUARD_FLAG guardFlag = m_player[target].IsGuard(m_player[target].m_rot_y, angle);
															m_player[target].SetDamage(ref damageType, fly.owner_type, fly.owner_idx, attackId, (int)attackData.hit[hitSlot], fly.attack_uniq, angle, bIgnoreKaishinTaiMuteki, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
															// SetHit goes to the owning enemy or boss. A
															// STAGE-owned fly has no owner reaction here.
															int ownerIdx = fly.owner_idx;
															if (fly.owner_type == ACT_CHARA_TYPE.ENEMY)
															{
																m_enemy[ownerIdx].SetHit(ref attackData, hitData, guardFlag);
															}
															else if (fly.owner_type == ACT_CHARA_TYPE.ENEMY_BOSS)
															{
																m_boss[ownerIdx].SetHit(ref attackData, hitData, guardFlag);
															}
															// Each accepted fly hit produces a FLY_HIT_COUNT
															// event whose payload holds the fly's position in
															// m_fly_data.
															ActEventBase evt = new ActEventBase();
															evt.id = ACT_EVENT.FLY_HIT_COUNT;
															evt.flag = ACT_EVENT_FLAG.SEND;
															// For hits by non-player flies, the sender is always
															// the local player.
															evt.send_player_id = ActDef.m_self_id;
															// Every FLY_HIT_COUNT event built in this method
															// sets the same constant here.
															evt.unique_id = 10U;
															// The size comes from the event size table by id.
															// StructureToPtr writes the whole payload struct
															// into the buffer, so the table entry must be at
															// least the marshaled size of
															// ActEvent_FLY_HIT_COUNT.
															int eventSize = CActEventMgr.s_act_event_size_tbl[(int)evt.id];
															IntPtr buffer = Marshal.AllocHGlobal(eventSize);
															ActEvent_FLY_HIT_COUNT hitCount = new ActEvent_FLY_HIT_COUNT();
															hitCount.fly_idx = flyIndex;
															Marshal.StructureToPtr(hitCount, buffer, false);
															// The buffer is freed as soon as PushEvent returns,
															// so PushEvent must finish using it before then.
															CActEventMgr.PushEvent(evt, buffer);
															if (IntPtr.Zero != buffer)
															{
																Marshal.FreeHGlobal(buffer);
															}
															// The same event and payload are also applied
															// locally right away, in addition to being pushed.
															CActFlyManager.Event_FLY_HIT_COUNT(evt, hitCount);
														}
													}
												}
											}
										}
									}
								}
							}
							else if (1 == (int)hitData.hit_target)
							{
								// With hit_target 1, these flies test all live enemy slots. There
								// is no local or ghost condition on this branch.
								for (int target = 0; target < 30; target++)
								{
									if (m_enemy[target] != null)
									{
										if (m_enemy[target].IsCalc())
										{
											Vector3 targetPos = m_enemy[target].m_model.m_kosi_pos;
											float radius = m_enemy[target].m_hit_radius;
											float hitAngle = 0f;
											if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, frame, hitPos, targetPos, radius, scale))
											{
												if (m_enemy[target].IsDamage(fly.owner_type, fly.owner_idx, fly.attack_uniq, attackId, hitData))
												{
													ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
													float angle = flyRotY;
													if (1 == (int)hitData.huki_rot_type)
													{
														angle = hitAngle;
													}
													// This SetDamage overload takes the owner type and
													// index and passes no skill.
													m_enemy[target].SetDamage(ref damageType, fly.owner_type, fly.owner_idx, attackId, (int)attackData.hit[hitSlot], fly.attack_uniq, angle, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
													int ownerIdx = fly.owner_idx;
													ACT_GUARD_FLAG guardFlag = ACT_GUARD_FLAG.OFF;
													if (fly.owner_type == ACT_CHARA_TYPE.ENEMY)
													{
														m_enemy[ownerIdx].SetHit(ref attackData, hitData, guardFlag);
													}
													else if (fly.owner_type == ACT_CHARA_TYPE.ENEMY_BOSS)
													{
														m_boss[ownerIdx].SetHit(ref attackData, hitData, guardFlag);
													}
													ActEventBase evt = new ActEventBase();
													evt.id = ACT_EVENT.FLY_HIT_COUNT;
													evt.flag = ACT_EVENT_FLAG.SEND;
													evt.send_player_id = ActDef.m_self_id;
													evt.unique_id = 10U;
													int eventSize = CActEventMgr.s_act_event_size_tbl[(int)evt.id];
													IntPtr buffer = Marshal.AllocHGlobal(eventSize);
													// The payload is used without new. C# definite
													// assignment then requires each field to be set
													// before StructureToPtr, and assigning fly_idx
													// satisfies that here.
													ActEvent_FLY_HIT_COUNT hitCount;
													hitCount.fly_idx = flyIndex;
													Marshal.StructureToPtr(hitCount, buffer, false);
													CActEventMgr.PushEvent(evt, buffer);
													if (IntPtr.Zero != buffer)
													{
														Marshal.FreeHGlobal(buffer);
													}
													CActFlyManager.Event_FLY_HIT_COUNT(evt, hitCount);
												}
											}
										}
									}
								}
							}
							// After the target tests, this non-player fly is checked against every
							// other PLAY entry whose fly data has coli equal to 1 and whose owner
							// is a player.
							int otherIndex = 0;
							foreach (ActFlyData other in CActFlyManager.m_fly_data)
							{
								if (ACT_FLY_FLAG.PLAY == other.flag)
								{
									// A fly is never tested against itself. otherIndex counts
									// every entry, playing or not, so it lines up with flyIndex.
									if (flyIndex != otherIndex)
									{
										ActAttackFlyData otherFlyData = CActFlyManager.GetActAttackFlyData(other.owner_type, (int)other.fly_id);
										if (otherFlyData.coli == 1)
										{
											if (ACT_CHARA_TYPE.PLAYER == other.owner_type)
											{
												ActAttackData otherAttackData = CActCharaBase.GetActAttackData(other.owner_type, (int)other.attack_id);
												for (int otherHitSlot = 0; otherHitSlot < 4; otherHitSlot++)
												{
													if (-1 != (int)otherAttackData.hit[otherHitSlot])
													{
														ActAttackHitData otherHitData = CActCharaBase.GetActAttackHitData(other.owner_type, (int)otherAttackData.hit[otherHitSlot]);
														float otherFrame = other.frame;
														Vector3 otherPos = other.pos;
														Vector3 otherOffset = Vector3.zero;
														otherOffset.Set(otherHitData.off_x + DBGPRM.HIT_ADD_OFS_X, otherHitData.off_y + DBGPRM.HIT_ADD_OFS_Y, otherHitData.off_z + DBGPRM.HIT_ADD_OFS_Z);
														Quaternion otherRotation = Quaternion.Euler(0f, other.rot_y, 0f);
														Matrix4x4 otherOffsetMatrix = Matrix4x4.identity;
														Matrix4x4 otherNodeMatrix = Matrix4x4.identity;
														otherOffsetMatrix.SetTRS(otherOffset, Quaternion.identity, Vector3.one);
														otherNodeMatrix.SetTRS(otherPos, otherRotation, Vector3.one);
														Matrix4x4 otherWorldMatrix = otherNodeMatrix * otherOffsetMatrix;
														Vector3 otherHitPos = otherWorldMatrix.GetColumn(3);
														float otherRadius = otherHitData.radius;
														float hitAngle = 0f;
														// The other fly's hit entry counts only while its
														// frame lies within start_f and end_f inclusive.
														// Example: start_f 5 and end_f 12 admit frames 5
														// through 12.
														if (otherHitData.start_f <= otherFrame && otherFrame <= otherHitData.end_f)
														{
															// The test uses this fly's hit data, frame and point
															// against the other fly's point and radius. The
															// scale is always 1.
															if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, frame, hitPos, otherHitPos, otherRadius, scale))
															{
																// An overlap sends two events, one naming this fly
																// and one naming the other. Each is pushed, its
																// buffer freed, and then applied locally.
																ActEventBase ownEvt = new ActEventBase();
																ownEvt.id = ACT_EVENT.FLY_HIT_COUNT;
																ownEvt.flag = ACT_EVENT_FLAG.SEND;
																ownEvt.send_player_id = ActDef.m_self_id;
																ownEvt.unique_id = 10U;
																int ownSize = CActEventMgr.s_act_event_size_tbl[(int)ownEvt.id];
																IntPtr ownBuffer = Marshal.AllocHGlobal(ownSize);
																ActEvent_FLY_HIT_COUNT ownHitCount = new ActEvent_FLY_HIT_COUNT();
																ownHitCount.fly_idx = flyIndex;
																Marshal.StructureToPtr(ownHitCount, ownBuffer, false);
																CActEventMgr.PushEvent(ownEvt, ownBuffer);
																if (IntPtr.Zero != ownBuffer)
																{
																	Marshal.FreeHGlobal(ownBuffer);
																}
																// Each overlapping pair of hit slots sends its own
																// pair of events, so one pair of flies can produce
																// several per pass.
																CActFlyManager.Event_FLY_HIT_COUNT(ownEvt, ownHitCount);
																ActEventBase otherEvt = new ActEventBase();
																otherEvt.id = ACT_EVENT.FLY_HIT_COUNT;
																otherEvt.flag = ACT_EVENT_FLAG.SEND;
																otherEvt.send_player_id = ActDef.m_self_id;
																otherEvt.unique_id = 10U;
																int otherSize = CActEventMgr.s_act_event_size_tbl[(int)otherEvt.id];
																IntPtr otherBuffer = Marshal.AllocHGlobal(otherSize);
																ActEvent_FLY_HIT_COUNT otherHitCount = new ActEvent_FLY_HIT_COUNT();
																otherHitCount.fly_idx = otherIndex;
																Marshal.StructureToPtr(otherHitCount, otherBuffer, false);
																CActEventMgr.PushEvent(otherEvt, otherBuffer);
																if (IntPtr.Zero != otherBuffer)
																{
																	Marshal.FreeHGlobal(otherBuffer);
																}
																CActFlyManager.Event_FLY_HIT_COUNT(otherEvt, otherHitCount);
															}
														}
													}
												}
											}
										}
									}
								}
								otherIndex++;
							}
						}
					}
				}
				// Player-owned flies. The owner types checked above do not include PLAYER, so at
				// most one of the two branches runs for an entry.
				if (ACT_CHARA_TYPE.PLAYER == fly.owner_type)
				{
					// Player flies read their attack and hit data directly from the player tables
					// in ActLoadData.
					ActAttackData attackData = ActLoadData.GetActAttackPlayerData((ACT_ATTACK_PL)fly.attack_id);
					for (int hitSlot = 0; hitSlot < 4; hitSlot++)
					{
						if (-1 != (int)attackData.hit[hitSlot])
						{
							ActAttackHitData hitData = ActLoadData.GetActAttackPlayerHitData((ACT_ATTACK_PL_HIT)attackData.hit[hitSlot]);
							float frame = fly.frame;
							Vector3 pos = fly.pos;
							Vector3 offset = Vector3.zero;
							offset.Set(hitData.off_x + DBGPRM.HIT_ADD_OFS_X, hitData.off_y + DBGPRM.HIT_ADD_OFS_Y, hitData.off_z + DBGPRM.HIT_ADD_OFS_Z);
							Quaternion rotation = Quaternion.Euler(0f, flyRotY, 0f);
							Matrix4x4 offsetMatrix = Matrix4x4.identity;
							Matrix4x4 nodeMatrix = Matrix4x4.identity;
							offsetMatrix.SetTRS(offset, Quaternion.identity, Vector3.one);
							nodeMatrix.SetTRS(pos, rotation, Vector3.one);
							Matrix4x4 worldMatrix = nodeMatrix * offsetMatrix;
							Vector3 hitPos = worldMatrix.GetColumn(3);
							int attackId = (int)fly.attack_id;
							ACT_SKILL_WAKU skillWaku = ACT_SKILL_WAKU.NONE;
							int ownerIdx = fly.owner_idx;
							// An owner index outside 0 to 3 triggers DEBUG_BREAK and is then
							// treated as slot 0. All later indexing into m_player and the load
							// parameters therefore uses slot 0.
							if (ownerIdx < 0 || ownerIdx >= 4)
							{
								ActDef.DEBUG_BREAK();
								ownerIdx = 0;
							}
							// Player flies never carry a skill waku. Only the fly's own skill_id
							// is forwarded with the damage.
							skillWaku = ACT_SKILL_WAKU.NONE;
							ACT_PL_SKILL skillId = fly.skill_id;
							// Unlike player melee, fly collision is never scaled by skill effects.
							float scale = 1f;
							// With hit_target 0, player flies test all enemies and then every boss
							// part, but only when the owner is the local player or a ghost.
							if (0 == (int)hitData.hit_target)
							{
								for (int target = 0; target < 30; target++)
								{
									if (m_enemy[target] != null)
									{
										if (m_enemy[target].IsCalc())
										{
											if (ownerIdx == ActDef.m_self_id || ActDef.act_load_param.player[ownerIdx].ghost)
											{
												Vector3 targetPos = m_enemy[target].m_model.m_kosi_pos;
												float radius = m_enemy[target].m_hit_radius;
												float hitAngle = 0f;
												if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, frame, hitPos, targetPos, radius, scale))
												{
													if (m_enemy[target].IsDamage(fly.owner_type, ownerIdx, fly.attack_uniq, attackId, hitData))
													{
														ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
														float angle_set = fly.rot_y;
														if (1 == (int)hitData.huki_rot_type)
														{
															angle_set = hitAngle;
														}
														m_enemy[target].SetDamage(ref damageType, fly.owner_type, ownerIdx, attackId, (int)attackData.hit[hitSlot], fly.attack_uniq, angle_set, skillWaku, skillId);
														// The owning player, not the fly, receives SetHit,
														// with the damage type SetDamage left.
														m_player[ownerIdx].SetHit(ACT_CHARA_TYPE.ENEMY, target, attackData, hitData, damageType);
														ActEventBase evt = new ActEventBase();
														evt.id = ACT_EVENT.FLY_HIT_COUNT;
														evt.flag = ACT_EVENT_FLAG.SEND;
														// For player-owned flies, the event is sent under
														// the owner's index rather than m_self_id.
														evt.send_player_id = ownerIdx;
														evt.unique_id = 10U;
														int eventSize = CActEventMgr.s_act_event_size_tbl[(int)evt.id];
														IntPtr buffer = Marshal.AllocHGlobal(eventSize);
														ActEvent_FLY_HIT_COUNT hitCount = new ActEvent_FLY_HIT_COUNT();
														hitCount.fly_idx = flyIndex;
														Marshal.StructureToPtr(hitCount, buffer, false);
														CActEventMgr.PushEvent(evt, buffer);
														if (IntPtr.Zero != buffer)
														{
															Marshal.FreeHGlobal(buffer);
														}
														CActFlyManager.Event_FLY_HIT_COUNT(evt, hitCount);
													}
												}
											}
										}
									}
								}
								for (int target = 0; target < 5; target++)
								{
									if (m_boss[target] != null)
									{
										if (m_boss[target].IsCalc())
										{
											if (ownerIdx == ActDef.m_self_id || ActDef.act_load_param.player[ownerIdx].ghost)
											{
												for (int part = 0; part < CActCharaBase.ACT_ENB_PARTS_MAX; part++)
												{
													// The boss part table is looked up again on each
													// part iteration. The same job gives the same table
													// each time.
													ActEnemyBossData bossData = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)m_boss[target].m_job);
													if (-1 != (int)bossData.hit[part].node)
													{
														Vector3 targetPos = m_boss[target].GetNodePos(bossData.hit[part].node);
														float radius = bossData.hit[part].radius;
														float hitAngle = 0f;
														if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, frame, hitPos, targetPos, radius, scale))
														{
															if (m_boss[target].IsDamage(fly.owner_type, ownerIdx, fly.attack_uniq, attackId, hitData))
															{
																ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
																float angle = fly.rot_y;
																if (1 == (int)hitData.huki_rot_type)
																{
																	angle = hitAngle;
																}
																// This boss SetDamage overload takes its inputs
																// packed in a DamageContext. The fields carry the
																// same values the other overloads take as arguments,
																// plus the struck part.
																CActEnemyBoss.DamageContext damageContext = default(CActEnemyBoss.DamageContext);
																damageContext.chara_type = fly.owner_type;
																damageContext.ch_idx = ownerIdx;
																damageContext.at_id = attackId;
																damageContext.hit_id = attackData.hit[hitSlot];
																damageContext.attack_uniq = fly.attack_uniq;
																damageContext.rot_y = angle;
																damageContext.damage_parts = part;
																damageContext.skill_waku = skillWaku;
																damageContext.skill_id = skillId;
																m_boss[target].SetDamage(ref damageType, ref damageContext);
																m_player[ownerIdx].SetHit(ACT_CHARA_TYPE.ENEMY_BOSS, target, attackData, hitData, damageType);
																ActEventBase evt = new ActEventBase();
																evt.id = ACT_EVENT.FLY_HIT_COUNT;
																evt.flag = ACT_EVENT_FLAG.SEND;
																evt.send_player_id = ownerIdx;
																evt.unique_id = 10U;
																int eventSize = CActEventMgr.s_act_event_size_tbl[(int)evt.id];
																IntPtr buffer = Marshal.AllocHGlobal(eventSize);
																ActEvent_FLY_HIT_COUNT hitCount = new ActEvent_FLY_HIT_COUNT();
																hitCount.fly_idx = flyIndex;
																Marshal.StructureToPtr(hitCount, buffer, false);
																CActEventMgr.PushEvent(evt, buffer);
																if (IntPtr.Zero != buffer)
																{
																	Marshal.FreeHGlobal(buffer);
																}
																CActFlyManager.Event_FLY_HIT_COUNT(evt, hitCount);
															}
														}
													}
												}
											}
										}
									}
								}
							}
							else if (1 == (int)hitData.hit_target)
							{
								// With hit_target 1, player flies test the player slots. The
								// condition checks the fly owner against the local id and the
								// target's ghost flag.
								for (int target = 0; target < 4; target++)
								{
									if (m_player[target] != null)
									{
										if (m_player[target].IsCalc())
										{
											if (fly.owner_idx == ActDef.m_self_id || ActDef.act_load_param.player[target].ghost)
											{
												Vector3 targetPos = m_player[target].m_model.m_kosi_pos;
												float radius = m_player[target].m_hit_radius;
												float hitAngle = 0f;
												if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, frame, hitPos, targetPos, radius, scale))
												{
													if (m_player[target].IsDamage(fly.owner_type, ownerIdx, fly.attack_uniq, attackId, hitData))
													{
														ACT_DAMAGE_TYPE damageType = ACT_DAMAGE_TYPE.NORMAL;
														bool bIgnoreKaishinTaiMuteki = false;
														float angle = fly.rot_y;
														if (1 == (int)hitData.huki_rot_type)
														{
															angle = hitAngle;
														}
														// The attacker type is passed as PLAYER directly,
														// and the skill waku is always NONE.
														m_player[target].SetDamage(ref damageType, ACT_CHARA_TYPE.PLAYER, ownerIdx, attackId, (int)attackData.hit[hitSlot], fly.attack_uniq, angle, bIgnoreKaishinTaiMuteki, skillWaku, skillId);
														m_player[ownerIdx].SetHit(ACT_CHARA_TYPE.PLAYER, target, attackData, hitData, damageType);
														ActEventBase evt = new ActEventBase();
														evt.id = ACT_EVENT.FLY_HIT_COUNT;
														evt.flag = ACT_EVENT_FLAG.SEND;
														evt.send_player_id = ownerIdx;
														evt.unique_id = 10U;
														int eventSize = CActEventMgr.s_act_event_size_tbl[(int)evt.id];
														IntPtr buffer = Marshal.AllocHGlobal(eventSize);
														ActEvent_FLY_HIT_COUNT hitCount = new ActEvent_FLY_HIT_COUNT();
														hitCount.fly_idx = flyIndex;
														Marshal.StructureToPtr(hitCount, buffer, false);
														CActEventMgr.PushEvent(evt, buffer);
														if (IntPtr.Zero != buffer)
														{
															Marshal.FreeHGlobal(buffer);
														}
														CActFlyManager.Event_FLY_HIT_COUNT(evt, hitCount);
													}
												}
											}
										}
									}
								}
							}
							// Player flies are likewise tested against other PLAY entries whose
							// coli is 1 and whose owner is an enemy, boss or stage. A mixed pair
							// can therefore be tested from both sides in one pass, once with each
							// fly's hit data.
							int otherIndex = 0;
							foreach (ActFlyData other in CActFlyManager.m_fly_data)
							{
								if (ACT_FLY_FLAG.PLAY == other.flag)
								{
									if (flyIndex != otherIndex)
									{
										ActAttackFlyData otherFlyData = CActFlyManager.GetActAttackFlyData(other.owner_type, (int)other.fly_id);
										if (otherFlyData.coli == 1)
										{
											if (other.owner_type == ACT_CHARA_TYPE.ENEMY || other.owner_type == ACT_CHARA_TYPE.ENEMY_BOSS || other.owner_type == ACT_CHARA_TYPE.STAGE)
											{
												ActAttackData otherAttackData = CActCharaBase.GetActAttackData(other.owner_type, (int)other.attack_id);
												for (int otherHitSlot = 0; otherHitSlot < 4; otherHitSlot++)
												{
													if (-1 != (int)otherAttackData.hit[otherHitSlot])
													{
														ActAttackHitData otherHitData = CActCharaBase.GetActAttackHitData(other.owner_type, (int)otherAttackData.hit[otherHitSlot]);
														float otherFrame = other.frame;
														Vector3 otherPos = other.pos;
														Vector3 otherOffset = Vector3.zero;
														otherOffset.Set(otherHitData.off_x + DBGPRM.HIT_ADD_OFS_X, otherHitData.off_y + DBGPRM.HIT_ADD_OFS_Y, otherHitData.off_z + DBGPRM.HIT_ADD_OFS_Z);
														Quaternion otherRotation = Quaternion.Euler(0f, other.rot_y, 0f);
														Matrix4x4 otherOffsetMatrix = Matrix4x4.identity;
														Matrix4x4 otherNodeMatrix = Matrix4x4.identity;
														otherOffsetMatrix.SetTRS(otherOffset, Quaternion.identity, Vector3.one);
														otherNodeMatrix.SetTRS(otherPos, otherRotation, Vector3.one);
														Matrix4x4 otherWorldMatrix = otherNodeMatrix * otherOffsetMatrix;
														Vector3 otherHitPos = otherWorldMatrix.GetColumn(3);
														float otherRadius = otherHitData.radius;
														float hitAngle = 0f;
														// As in the mirrored block, the other fly's hit
														// entry counts only within its start_f to end_f
														// window.
														if (otherHitData.start_f <= otherFrame && otherFrame <= otherHitData.end_f)
														{
															if (CActCharaBase.CalcAttackColi(ref hitAngle, hitData, frame, hitPos, otherHitPos, otherRadius, scale))
															{
																ActEventBase ownEvt = new ActEventBase();
																ownEvt.id = ACT_EVENT.FLY_HIT_COUNT;
																ownEvt.flag = ACT_EVENT_FLAG.SEND;
																// Both events from a fly-versus-fly overlap are sent
																// under the local player's id, even for a
																// player-owned fly.
																ownEvt.send_player_id = ActDef.m_self_id;
																ownEvt.unique_id = 10U;
																int ownSize = CActEventMgr.s_act_event_size_tbl[(int)ownEvt.id];
																IntPtr ownBuffer = Marshal.AllocHGlobal(ownSize);
																ActEvent_FLY_HIT_COUNT ownHitCount = new ActEvent_FLY_HIT_COUNT();
																ownHitCount.fly_idx = flyIndex;
																Marshal.StructureToPtr(ownHitCount, ownBuffer, false);
																CActEventMgr.PushEvent(ownEvt, ownBuffer);
																if (IntPtr.Zero != ownBuffer)
																{
																	Marshal.FreeHGlobal(ownBuffer);
																}
																CActFlyManager.Event_FLY_HIT_COUNT(ownEvt, ownHitCount);
																ActEventBase otherEvt = new ActEventBase();
																otherEvt.id = ACT_EVENT.FLY_HIT_COUNT;
																otherEvt.flag = ACT_EVENT_FLAG.SEND;
																otherEvt.send_player_id = ActDef.m_self_id;
																otherEvt.unique_id = 10U;
																int otherSize = CActEventMgr.s_act_event_size_tbl[(int)otherEvt.id];
																IntPtr otherBuffer = Marshal.AllocHGlobal(otherSize);
																ActEvent_FLY_HIT_COUNT otherHitCount = new ActEvent_FLY_HIT_COUNT();
																otherHitCount.fly_idx = otherIndex;
																Marshal.StructureToPtr(otherHitCount, otherBuffer, false);
																CActEventMgr.PushEvent(otherEvt, otherBuffer);
																if (IntPtr.Zero != otherBuffer)
																{
																	Marshal.FreeHGlobal(otherBuffer);
																}
																CActFlyManager.Event_FLY_HIT_COUNT(otherEvt, otherHitCount);
															}
														}
													}
												}
											}
										}
									}
								}
								otherIndex++;
							}
						}
					}
				}
			}
			// The index advances for every entry, so it stays equal to the entry's position in
			// m_fly_data for the events.
			flyIndex++;
		}
	}
}
