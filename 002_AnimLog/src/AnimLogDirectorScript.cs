/*
 * Plays back a scripted battle log as animation. A coroutine walks the script's cuts and their
 * entries in order. Each entry either takes effect at once (subtitles, a sound, a telop) or
 * becomes an animation action object that is filled from stage lookups and handed to PushAction.
 * Pushed actions run side by side in m_CurrentActions; Update advances them every frame and drops
 * each one once Done returns true. Only the Wait_Action and Wait_Second entries make the coroutine
 * yield, so the script's waits are what put animations in sequence. The playback speed comes from
 * toggle buttons, is saved in user prefs, and is copied into each action when it is pushed.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using AnimLog;
using AnimLog.Script;
using static Report;

/// <summary>
/// An empty menu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class AnimLogDirectorScript : MonoBehaviour
{
    /// <summary>
    /// Shared bundle of stage, script, subtitles and properties; CoPlay reads the cuts from it, and
    /// PushAction hands it to every action.
    /// </summary>
    public AnimLogComponentsScript m_Components;

    /// <summary>
    /// Speed toggles; Start initialises only those that are assigned and active in the hierarchy.
    /// </summary>
    public UIStateToggleBtn m_BtnSpeed;
    public UIStateToggleBtn m_BtnSpeedArena;

    /// <summary>
    /// Set false by Play and true by Stop.
    /// </summary>
    protected bool m_bStop;
    /// <summary>
    /// Index handed out to parameter-buff actions (ATTACK, DEFENCE and so on) within one run. It
    /// resets to 0 in Clear and after every Wait_Action or Wait_Second. For example, three
    /// parameter buffs between two waits get indices 0, 1 and 2.
    /// </summary>
    protected int m_BuffChain;

    /// <summary>
    /// Actions started by PushAction and not yet done; Update removes finished ones, and
    /// Wait_Action polls this list until it is empty.
    /// </summary>
    protected List<AnimLog.Action.BaseAction> m_CurrentActions = new List<AnimLog.Action.BaseAction>();
    /// <summary>
    /// 1x by default; SetPlaybackRate sets 1, 3 or 6, while Playbackrate accepts any value.
    /// Wait_Second reads it on every frame, and PushAction copies it into each new action.
    /// </summary>
    protected float m_PlaybackRate = 1.0f;


    // Use this for initialization
    void Start()
    {
        // Both buttons are seeded from the same saved state, so normal and arena playback share
        // one speed setting.
        int Speed = ServerComWork.UserPrefs.GetAnimationLogSpeed();

        // Unity's bool conversion treats an unassigned or destroyed button as false, so a missing
        // button is skipped.
        if (m_BtnSpeed && m_BtnSpeed.gameObject.activeInHierarchy)
        {
            m_BtnSpeed.SetToggleState( Speed );
            SetPlaybackRate( m_BtnSpeed );
        }

		if (m_BtnSpeedArena && m_BtnSpeedArena.gameObject.activeInHierarchy)
		{
			m_BtnSpeedArena.SetToggleState( Speed );
			SetPlaybackRate( m_BtnSpeedArena );
		}
    }

    public void Clear()
    {
        // Stopping first ensures the coroutine cannot push new actions while the list is being
        // torn down.
        Stop();
        foreach (AnimLog.Action.BaseAction act in m_CurrentActions)
        {
            // Each running action gets its own Clear before the list is emptied.
            act.Clear();
        }
        m_CurrentActions.Clear();
        // Resetting the chain means the next run's parameter buffs start again from index 0.
        m_BuffChain = 0;
    }

    public void Playbackrate(float rate)
    {
        // Sets the rate directly. Unlike SetPlaybackRate, it does not notify the stage or touch
        // the saved preference.
        m_PlaybackRate = rate;
    }

    private void SetPlaybackRate(UIStateToggleBtn button)
    {
        // Button state 1 gives 3x, state 2 gives 6x, and any other state falls back to 1x. For
        // example, state 2 sets 6.0, and a Wait_Second of 1.5 then ends after about 0.25 real
        // seconds.
        switch (button.StateNum)
        {
            case 1: m_PlaybackRate = 3.0f; break;
            case 2: m_PlaybackRate = 6.0f; break;
            default: m_PlaybackRate = 1.0f; break;
        }

        // The stage is told the new rate so that its own animation speed matches the director's
        // waits.
        m_Components.m_Stage.ApplyPlaybackRate(m_PlaybackRate);
    }

    public float GetPlaybackRate()
    {
        return m_PlaybackRate;
    }

	private void TapSpeed()
    {
        // The state is saved before it is applied, so the next Start restores the same speed.
        ServerComWork.UserPrefs.SetAnimationLogSpeed( m_BtnSpeed.StateNum );
        SetPlaybackRate(m_BtnSpeed);
    }

	private void TapSpeedArena()
	{
		// Writes to the same preference as TapSpeed, keeping both buttons in agreement.
		ServerComWork.UserPrefs.SetAnimationLogSpeed( m_BtnSpeedArena.StateNum );
		SetPlaybackRate(m_BtnSpeedArena);
	}

	public void Play()
    {
        m_bStop = false;
        // Started by name so that Stop can end it with StopCoroutine using the same string. Each
        // call begins a fresh pass from the first cut.
        StartCoroutine("CoPlay");
    }
    public void Pause()
    {

    }

    public void Resume()
    {
 
    }

    public void Stop()
    {
        m_bStop = true;
        // Only the script walk stops; actions already pushed keep updating in Update until Clear
        // removes them.
        StopCoroutine("CoPlay");
    }

    IEnumerator CoPlay()
    {
        // Cut and entry indices are checked against Count on every pass of the loops.
        int iCurrentCut = 0;

        while (iCurrentCut < m_Components.m_Script.m_Cuts.Count)
        {
            AnimLog.Script.Cut CurrentCut = m_Components.m_Script.m_Cuts[iCurrentCut];

            int iCurrentAct = 0;
            while (iCurrentAct < CurrentCut.m_Actions.Count)
            {
                AnimLog.Script.BaseAction act = CurrentCut.m_Actions[iCurrentAct];

                // Blocks one frame at a time until Update has retired every running action. An
                // action that never reports Done would keep playback here indefinitely.
                if (act is Wait_Action)
                {
                    while (m_CurrentActions.Count > 0)
                    {
                        yield return null;
                    }
                    // A finished wait ends the current buff chain, so later parameter buffs start
                    // from index 0.
                    m_BuffChain = 0;
                }
                else if (act is Wait_Second)
                {
                    Wait_Second actimp = act as Wait_Second;
                    // Counts scaled time rather than real time. At rate 3 and a deltaTime of
                    // 0.0167, each frame adds 0.05, so m_Second = 0.9 takes about 18 frames. A
                    // duration of zero or less skips the loop and yields nothing.
                    float elapsedTime = 0.0f;
                    
                    while (elapsedTime < actimp.m_Second)
                    {
                        yield return null;
                        // The frame is yielded before time is added, so the rate in force at that
                        // moment applies to each step.
                        elapsedTime += Time.deltaTime * m_PlaybackRate;
                    }

                    m_BuffChain = 0;
                }
                else if (act is Paragraph)
                {
                    // The immediate entries below never yield, so every entry up to the next wait
                    // is dispatched within the same frame.
                    Paragraph actimp = act as Paragraph;
                    Paragraph(actimp);
                }
                else if (act is Indent)
                {
                    Indent actimp = act as Indent;
                    Indent(actimp);
                }
                else if (act is Message)
                {
                    Message actimp = act as Message;
                    Message(actimp);
                }
                else if (act is AnimLog.Script.Space)
                {
                    AnimLog.Script.Space actimp = act as AnimLog.Script.Space;
                    Space(actimp);
                }
                else if (act is SE)
                {
                    SE actimp = act as SE;
                    SE(actimp);
                }
                else if (act is Caption)
                {
                    Caption actimp = act as Caption;
                    // Only BATTLE_START gets its own caption; every other caption type shows the
                    // start-up caption.
                    switch (actimp.m_Type)
                    {
                        case Caption.Type.BATTLE_START:
                            CaptionBattleStart();
                            break;
                        default:
                            CaptionStartUp();
                            break;
                    }
                }
                else if (act is CaptionTurn)
                {
                    CaptionTurn actimp = act as CaptionTurn;
                    CaptionTurn(actimp.m_TurnNum);
                }
                else if (act is CaptionResult)
                {
                    CaptionResult actimp = act as CaptionResult;
                    CaptionResult(actimp.m_Result);
                }
                else if (act is SetActor)
                {
                    SetActor actimp = act as SetActor;
                    SetActor(actimp.m_ActorName);
                }
                else if (act is MoveTo)
                {
                    MoveTo actimp = act as MoveTo;
                    MoveTo(actimp.m_Who, actimp.m_To);
                }
                else if (act is Charge)
                {
                    Charge actimp = act as Charge;
                    Charge(actimp.m_Who, actimp.m_To, actimp.m_Rate);
                }
                else if (act is Attack_Blow)
                {
                    Attack_Blow actimp = act as Attack_Blow;
                    Attack_Blow(actimp.m_Who);
                }
                else if (act is Attack_Shoot)
                {
                    Attack_Shoot actimp = act as Attack_Shoot;
                    Attack_Shoot(actimp.m_Who, actimp.m_Type);
                }
                else if (act is Bullet_Move)
                {
                    Bullet_Move actimp = act as Bullet_Move;
                    Bullet_Move(actimp.m_From, actimp.m_To, actimp.m_Type, actimp.m_Rate);
                }
                else if (act is ActorFlash)
                {
                    ActorFlash actimp = act as ActorFlash;
                    ActorFlash(actimp.m_Who);
                }
                else if (act is DamageHit)
                {
                    DamageHit actimp = act as DamageHit;
                    DamageHit(actimp.m_Who, actimp.m_Type, actimp.m_Rate);
                }
                else if (act is DamageReaction)
                {
                    DamageReaction actimp = act as DamageReaction;
                    DamageReaction(actimp.m_Who, actimp.m_Damage, actimp.m_HC);
                }
                else if (act is Die)
                {
                    Die actimp = act as Die;
                    Die(actimp.m_Who);
                }
                else if (act is CutIn_Monster)
                {
                    CutIn_Monster actimp = act as CutIn_Monster;
                    CutIn_Monster(actimp.m_Who, actimp.m_SkillID);
                }
                else if (act is AttackEffect)
                {
                    // The explicit namespace avoids a clash with the action class of the same
                    // name.
                    AttackEffect actimp = act as AnimLog.Script.AttackEffect;
                    AttackEffect(actimp.m_Count, actimp.m_Pos, actimp.m_EffectType);
                }
                else if (act is MBuffer)
                {
                    MBuffer actimp = act as MBuffer;
                    MBuffer(actimp.m_Who, actimp.m_Data);
                }
                else if (act is CutIn_Commander)
                {
                    CutIn_Commander actimp = act as CutIn_Commander;
                    CutIn_Commander(actimp.m_Side, actimp.m_CommandID);
                }
                else if(act is Fail)
                {
                    Fail actimp = act as Fail;
                    Fail(actimp.m_Who);
                }
                else if(act is WSklBk)
                {
                    WSklBk actimp = act as WSklBk;
                    WSklBk(actimp.m_Who);
                }
                else if(act is Heal)
                {
                    Heal actimp = act as Heal;
                    Heal(actimp.m_Who, actimp.m_Recover);
                }
                else if( act is MapWeapon )
                {
                    MapWeapon actimp = act as MapWeapon;
                    MapWeapon(actimp.m_Type, actimp.m_Value);
                }
                else if( act is Hospital )
                {
                    // Carries no data; it is dispatched on its type alone.
                    Hospital();
                }
                else if( act is Officer )
                {
                    Officer();
                }
                else if( act is Telop )
                {
                    Telop actimp = act as Telop;
                    Telop(actimp.m_String);
                }
                 else if( act is Miss )
                {
                    Miss actimp = act as Miss;
                    Miss(actimp.m_Who);
                }
                else if( act is DamageTypeEffect )
                {
                    DamageTypeEffect actimp = act as DamageTypeEffect;
                    DamageTypeEffect(actimp.m_Who, actimp.m_Type);
                }
                else if (act is TrapSet)
                {
                    TrapSet actimp = act as TrapSet;
                    TrapSet(actimp);
                }
                else if (act is TrapDelete)
                {
                    TrapDelete actimp = act as TrapDelete;
                    TrapDelete(actimp);
                }
                else if (act is TrapExec)
                {
                    TrapExec actimp = act as TrapExec;
                    TrapExec(actimp);
                }
                else if (act is Charge_Trap)
                {
                    Charge_Trap actimp = act as Charge_Trap;
                    Charge_Trap(actimp);
                }
                else if (act is Bullet_Move_Trap)
                {
                    Bullet_Move_Trap actimp = act as Bullet_Move_Trap;
                    Bullet_Move_Trap(actimp);
                }
                else if (act is DecoySet)
                {
                    DecoySet actimp = act as DecoySet;
                    DecoySet(actimp);
                }
                else if (act is DecoyDel)
                {
                    DecoyDel actimp = act as DecoyDel;
                    DecoyDel(actimp);
                }
                else if (act is AlterSet)
                {
                    AlterSet actimp = act as AlterSet;
                    AlterSet(actimp);
                }
                else if (act is AlterDel)
                {
                    AlterDel actimp = act as AlterDel;
                    AlterDel(actimp);
                }
                // Runs for every entry, including any type that matches none of the branches
                // above; such entries are passed over silently.
                iCurrentAct++;
            }

            iCurrentCut++;
        }

        // Ends the walk after the last cut; actions still running finish through Update.
        yield break;
    }

    public void PushAction(AnimLog.Action.BaseAction act)
    {
        // A null action is ignored, so builders may pass through whatever they created.
        if (act == null) return;
        // The action is added before Start runs, so it is already visible to Wait_Action and to
        // Update.
        m_CurrentActions.Add(act);
        act.m_Components = m_Components;
        // A float copy of the current rate; the action holds the value that was in force when it
        // was pushed.
        act.m_PlaybackRate = m_PlaybackRate;
        act.Start();
    }

    public void Update()
    {
        // The loop runs backwards so that removing entry i does not shift entries that have not
        // been visited yet.
        for (int i = m_CurrentActions.Count - 1; i >= 0; i--)
        {
            m_CurrentActions[i].Update();
            // Each action is updated once before its Done check, so an action that finishes during
            // this Update is removed in the same frame.
            if (m_CurrentActions[i].Done() == true)
            {
                m_CurrentActions.Remove(m_CurrentActions[i]);
            }
        }
    }

    /// <summary>
    /// The parameter is not used; this only asks the subtitles to start a new paragraph.
    /// </summary>
    void Paragraph(Paragraph paragraph)
    {
        m_Components.m_Subtitles.Paragraph();
    }

    void Indent(Indent indent)
    {
        m_Components.m_Subtitles.Indent();
    }

    void Message(Message message)
    {
        // The whole script entry is forwarded, so the subtitles read its fields themselves.
        m_Components.m_Subtitles.PushMessage(message);
    }

    void Space(AnimLog.Script.Space indent)
    {
        m_Components.m_Subtitles.Space();
    }

    void SE(SE se)
    {
        AudioSource src = null;
        // Only RECOVER and STUN have a sound mapped; any other ID leaves src null and plays
        // nothing.
        switch (se.m_ID)
        {
            case AnimLog.Script.SE.ID.RECOVER:
                src = m_Components.m_Properties.m_Sounds.m_SE_Recover;
                break;
            case AnimLog.Script.SE.ID.STUN:
                src = m_Components.m_Properties.m_Sounds.m_SE_Stun;
                break;
        }

        if (src != null)
        {
            src.Play();
        }
    }

    void CaptionBattleStart()
    {
        // Caption builders carry no stage lookup and always push an action.
        AnimLog.Action.ShowCaption_BattleStart action = new AnimLog.Action.ShowCaption_BattleStart();
        PushAction(action);
    }
    void CaptionStartUp()
    {
        AnimLog.Action.ShowCaption_StartUp action = new AnimLog.Action.ShowCaption_StartUp();
        PushAction(action);
    }
    void CaptionTurn(int turn)
    {
        AnimLog.Action.ShowCaption_Turn action = new AnimLog.Action.ShowCaption_Turn();
        action.m_Turn = turn;
        PushAction(action);
    }
    void CaptionResult(BTL_END_RESULT result)
    {
        AnimLog.Action.ShowCaption_Result action = new AnimLog.Action.ShowCaption_Result();
        // The battle result is stored on the action to decide which result caption it shows.
        action.m_Ret = result;
        PushAction(action);
    }

    void SetActor(string name)
    {
        AnimLog.Action.SetActor action = new AnimLog.Action.SetActor();
        action.m_ActorName = name;
        PushAction(action);
    }

    /// <summary>
    /// Both the moving group and the target point must resolve; if either lookup returns null, the
    /// entry is dropped without an action.
    /// </summary>
    void MoveTo(StagePosition who, StagePosition to)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(who);
        if (group == null) return;

        GameObject target = m_Components.m_Stage.GetPoint(to);
        if (target == null) return;

        AnimLog.Action.MoveTo action = new AnimLog.Action.MoveTo();
        action.m_Group = group;
        action.m_Target = target.transform.position;
        // Radius 0 aims for the exact point over a fixed 0.3 duration, unlike Charge, which uses
        // radius 100.
        action.m_Radius = 0.0f;
        action.m_Dulation = 0.3f;
        PushAction(action);
    }

    void Charge(StagePosition who, StagePosition to, float rate)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(who);
        if (group == null) return;

        GameObject target = m_Components.m_Stage.GetPoint(to);
        if (target == null) return;

        AnimLog.Action.Charge action = new AnimLog.Action.Charge();
        action.m_Group = group;
        action.m_Target = target.transform.position;
        // Stops 100 units short of the target point, and the entry's rate is passed through
        // unchanged.
        action.m_Radius = 100.0f;
        action.m_Rate = rate;
        PushAction(action);
    }

    void Attack_Blow(StagePosition pos)
    {
        // Attack, flash, hit, death and reaction builders all share one rule: no group at the
        // position means no action.
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.Attack_Blow action = new AnimLog.Action.Attack_Blow();
        action.m_Group = group;
        PushAction(action);
    }

    void Attack_Shoot(StagePosition pos, int type)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.Attack_Shoot action = new AnimLog.Action.Attack_Shoot();
        action.m_Group = group;
        // The shot type is an int that the action interprets.
        action.m_Type = type;
        PushAction(action);
    }

    void ActorFlash(StagePosition pos)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.ActorFlash action = new AnimLog.Action.ActorFlash();
        action.m_Group = group;
        PushAction(action);
    }

    void DamageHit(StagePosition pos, int type, float rate)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.DamageHit action = new AnimLog.Action.DamageHit();
        action.m_Group = group;
        action.m_Type = type;
        // The entry's rate is stored as the action's damage rate.
        action.m_DamageRate = rate;
        PushAction(action);
    }

    void Die(StagePosition pos)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.Die action = new AnimLog.Action.Die();
        action.m_Group = group;
        PushAction(action);
    }

    void CutIn_Monster(StagePosition pos, int skillID)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.CutIn_Monster action = new AnimLog.Action.CutIn_Monster();
        action.m_Group = group;
        action.m_SkillID = skillID;
        // The side is taken from the position, so the cut-in action knows which side it belongs
        // to.
        action.m_Side = pos.m_Side;
        PushAction(action);
    }

    void DamageReaction(StagePosition pos, int damage, int hc)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.DamageReaction action = new AnimLog.Action.DamageReaction();
        action.m_Group = group;
        action.m_Damage = damage;
        action.m_HC = hc;
        PushAction(action);
    }

    void Bullet_Move(StagePosition From, StagePosition To, int type, float rate)
    {
        // Bullets travel between stage points rather than groups, so only the two points need to
        // exist.
        GameObject from_ = m_Components.m_Stage.GetPoint(From);
        if (from_ == null) return;

        GameObject to_ = m_Components.m_Stage.GetPoint(To);
        if (to_ == null) return;

        // The same offset is added to both ends, which keeps the path parallel to the
        // point-to-point line. A point at (100, 0, 0) becomes (100, 50, -30).
        Vector3 effoffset = new Vector3(0.0f,50.0f,-30.0f);

        AnimLog.Action.Bullet_Move action = new AnimLog.Action.Bullet_Move();
        action.m_From = from_.transform.position + effoffset;
        action.m_To = to_.transform.position + effoffset;
        // Radius 25 over a 0.2 duration, with the effect type and rate taken from the entry.
        action.m_Radius = 25.0f;
        action.m_Dulation = 0.2f;

        action.m_EffectType = type;
        action.m_Rate       = rate;

        PushAction(action);
    }
    void AttackEffect(int count, StagePosition pos, int effect_type)
    {
        //単体
        if (count <= 1)
        {
            AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
            if (group == null) return;

            AnimLog.Action.AttackEffectMns action = new AnimLog.Action.AttackEffectMns();
            action.m_Group = group;

            // Defense-side effects are mirrored by flipping the x scale to -1; every other side
            // keeps +1.
            if (pos.m_Side == BTL_SIDE_KIND.DEFENSE)
            {
                action.m_Scale = Vector3.one;
                action.m_Scale.x = -1.0f;
            }
            else
            {
                action.m_Scale = Vector3.one;
                action.m_Scale.x = 1.0f;
            }
			
            action.m_EffectType = effect_type;
            PushAction(action);
        }
        //複数
        else
        {
            // The multi-target branch uses a world position rather than a group, so it does no
            // null check and always pushes an action.
            Vector3 pos_ = m_Components.m_Stage.GetPosition(pos);

            AnimLog.Action.AttackEffect action = new AnimLog.Action.AttackEffect();
            action.m_Position = pos_;

            if (pos.m_Side == BTL_SIDE_KIND.DEFENSE)
            {
                action.m_Scale = Vector3.one;
                action.m_Scale.x = -1.0f;
            }
            else
            {
                action.m_Scale = Vector3.one;
                action.m_Scale.x = 1.0f;
            }
			
            action.m_EffectType = effect_type;
            PushAction(action);
        }
    }
    void MBuffer(StagePosition pos, BufferData data)
    {
        // The group is resolved before the type is checked, so a missing group drops any buff
        // entry.
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        switch (data.m_Type)
        {
            // Buff types not listed below return without creating an action.
            default:
                return;
            case BTL_BUF_TYPE.GUARD:
            case BTL_BUF_TYPE.BARRIER:
            case BTL_BUF_TYPE.STUN:
            case BTL_BUF_TYPE.FIRST_STRIKE:
            case BTL_BUF_TYPE.COUNTER:
            case BTL_BUF_TYPE.SKILL_ALL_FIRES:
            case BTL_BUF_TYPE.SKILL_PROHIBITED:
            case BTL_BUF_TYPE.SKILL_INVALID:
            case BTL_BUF_TYPE.GUARD_IGNORE:
            case BTL_BUF_TYPE.BARRIER_IGNORE:
            case BTL_BUF_TYPE.PURSUIT:
            case BTL_BUF_TYPE.PROVOKE:
            case BTL_BUF_TYPE.ATTACK_UP:
            case BTL_BUF_TYPE.DEFENSE_UP:
            case BTL_BUF_TYPE.INTELLI_UP:
            case BTL_BUF_TYPE.SPEED_UP:
            case BTL_BUF_TYPE.OCCUPY_UP:
            case BTL_BUF_TYPE.RANGE_UP:
            case BTL_BUF_TYPE.ATTACK_DOWN:
            case BTL_BUF_TYPE.DEFENSE_DOWN:
            case BTL_BUF_TYPE.INTELLI_DOWN:
            case BTL_BUF_TYPE.SPEED_DOWN:
            case BTL_BUF_TYPE.OCCUPY_DOWN:
            case BTL_BUF_TYPE.RANGE_DOWN:
            case BTL_BUF_TYPE.ILLNESS:
            case BTL_BUF_TYPE.ILLNESS_ATTACK:
            case BTL_BUF_TYPE.ILLNESS_DEFENCE:
            case BTL_BUF_TYPE.ILLNESS_INTELLI:
            case BTL_BUF_TYPE.ILLNESS_SPEED:
            case BTL_BUF_TYPE.ILLNESS_RANGE:
            case BTL_BUF_TYPE.ILLNESS_BARRIER:
            case BTL_BUF_TYPE.ILLNESS_GUARD:
            case BTL_BUF_TYPE.ILLNESS_COUNTER:
            case BTL_BUF_TYPE.ILLNESS_PURSUIT:
            case BTL_BUF_TYPE.NOTSKILL_ACTIVE:
            case BTL_BUF_TYPE.NOTSKILL_ABILITY:
            case BTL_BUF_TYPE.NOTSKILL_STARTUP:
            case BTL_BUF_TYPE.NOTSKILL_PASSIVE:
            case BTL_BUF_TYPE.POISON:
            case BTL_BUF_TYPE.DEADLY_POISON:    // 猛毒
            case BTL_BUF_TYPE.AVOID:
            case BTL_BUF_TYPE.CONFUSION:
            case BTL_BUF_TYPE.CHARM:
            case BTL_BUF_TYPE.REDUCTION:           // 減少
            case BTL_BUF_TYPE.BLIND:
            case BTL_BUF_TYPE.PRE:
            case BTL_BUF_TYPE.SLOW:
            case BTL_BUF_TYPE.RESURRECTION:        // 蘇生
            case BTL_BUF_TYPE.HEALING:             // 治癒
            case BTL_BUF_TYPE.DOUBLE_ATTACK:
            case BTL_BUF_TYPE.DOUBLE_SKILL:
            case BTL_BUF_TYPE.ARMOR:
            case BTL_BUF_TYPE.ARMOR_SKILL:
            case BTL_BUF_TYPE.DOUBLE_ACTION:
            case BTL_BUF_TYPE.COPY:
            case BTL_BUF_TYPE.PERSISTENT_BUFF:
            case BTL_BUF_TYPE.PERSISTENT_DEBUFF:
            case BTL_BUF_TYPE.PREVENT_DEBUFF:   
            case BTL_BUF_TYPE.TURN:
            case BTL_BUF_TYPE.RACE_INSECT:
            case BTL_BUF_TYPE.RACE_BEAST:
            case BTL_BUF_TYPE.RACE_DEMIHUMAN:
            case BTL_BUF_TYPE.RACE_UNDEAD:
            case BTL_BUF_TYPE.RACE_SPIRIT:
            case BTL_BUF_TYPE.RACE_CRYPTID:
            case BTL_BUF_TYPE.RACE_GIANT:
            case BTL_BUF_TYPE.RACE_DEVIL:
            case BTL_BUF_TYPE.RACE_DRAGON:
            case BTL_BUF_TYPE.RACE_ALL:
            case BTL_BUF_TYPE.RACE_QUESTION:
            case BTL_BUF_TYPE.DECOY_COUNTER:
            case BTL_BUF_TYPE.DECOY_DEATH:
                {
                    // State-style buffs push a state action that carries the whole buff data and
                    // no chain index.
                    AnimLog.Action.MBuffer_State action = new AnimLog.Action.MBuffer_State();
                    action.m_Group = group;
                    action.m_Data = data;
                    PushAction(action);
                }
                break;
            case BTL_BUF_TYPE.ATTACK:
            case BTL_BUF_TYPE.DEFENCE:
            case BTL_BUF_TYPE.INTELLI:
            case BTL_BUF_TYPE.SPEED:
            case BTL_BUF_TYPE.OCCUPY:
            case BTL_BUF_TYPE.RANGE:
                {
                    AnimLog.Action.MBuffer_Param action = new AnimLog.Action.MBuffer_Param();
                    // Post-increment, so the first parameter buff after a wait gets 0 and the next
                    // gets 1.
                    action.m_Index = m_BuffChain++;
                    action.m_Group = group;
                    action.m_Data = data;
                    PushAction(action);
                }
                break;
        }
    }

    void CutIn_Commander(BTL_SIDE_KIND side, int commandID)
    {
        // Commander cut-ins look up the commander by side instead of by stage position.
        AnimLogGroupCommanderScript group = m_Components.m_Stage.GetCommander(side);
        if (group == null) return;

        AnimLog.Action.CutIn_Commander action = new AnimLog.Action.CutIn_Commander();
        action.m_Commander = group;
        action.m_CommandID = commandID;
        action.m_Side = side;
        PushAction(action);
    }
    void Fail(StagePosition pos)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if(group == null) return;
        // Fail, WSklBk and Miss each push a bare action on the group at that position.
        AnimLog.Action.Fail action = new AnimLog.Action.Fail();
        action.m_Group = group;
        PushAction(action);
    }
    void WSklBk(StagePosition pos)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if(group == null) return;
        AnimLog.Action.WSklBk action = new AnimLog.Action.WSklBk();
        action.m_Group = group;
        PushAction(action);
    }

    void Heal(StagePosition pos, int recover)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if(group == null) return;
        AnimLog.Action.Heal action = new AnimLog.Action.Heal();
        action.m_Group = group;
        // The recovery amount is stored on the action.
        action.m_Recover = recover;
        PushAction(action);
    }

    void MapWeapon(int type, float val)
    {
        // The map weapon type and value go straight to the cut-in, with no stage lookup.
        AnimLog.Action.CutIn_MapWeapon action = new AnimLog.Action.CutIn_MapWeapon();
        action.m_Type = type;
        action.m_Value = val;
        PushAction(action);
    }

    void Hospital()
    {
        AnimLog.Action.CutIn_Hospital action = new AnimLog.Action.CutIn_Hospital();
        PushAction(action);
    }

    void Officer()
    {
        AnimLog.Action.CutIn_Officer action = new AnimLog.Action.CutIn_Officer();
        PushAction(action);
    }

    void Telop( string msg )
    {
        // New-line processing runs first, and the text is then posted to the global information
        // bar with 1.5 as its second argument. Because no action is pushed, Wait_Action does not
        // wait for it.
        msg = HTMLUtility.ProcessNewLine( msg );
        InformationBarGlobalScript.pushMessage( msg, 1.5f );
    }

    void Miss(StagePosition pos)
    {
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if(group == null) return;
        AnimLog.Action.Miss action = new AnimLog.Action.Miss();
        action.m_Group = group;
        PushAction(action);
    }

    void DamageTypeEffect(StagePosition pos, int damage_type)
    {
        // The damage type is an int that the action interprets.
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(pos);
        if (group == null) return;

        AnimLog.Action.DamageTypeEffect action = new AnimLog.Action.DamageTypeEffect();
        action.m_Group = group;

        action.m_Type = damage_type;

        PushAction(action);
    }

    void TrapSet( TrapSet actimp )
    {
        // Trap builders copy only identifiers and settings from the script entry and resolve
        // nothing on the stage here.
        AnimLog.Action.TrapSet action = new AnimLog.Action.TrapSet();
        action.m_Id = actimp.m_Id;
        action.m_Place = actimp.m_Place;
        action.m_Type  = actimp.m_Type;

        PushAction(action);
    }

    void TrapDelete( TrapDelete actimp )
    {
        AnimLog.Action.TrapDelete action = new AnimLog.Action.TrapDelete();
        // Delete and exec refer to a trap only by its id.
        action.m_Id = actimp.m_Id;

        PushAction(action);
    }

    void TrapExec( TrapExec actimp )
    {
        AnimLog.Action.TrapExec action = new AnimLog.Action.TrapExec();
        action.m_Id = actimp.m_Id;

        PushAction(action);
    }

    void Charge_Trap( Charge_Trap actimp )
    {
        // Only the charging group must exist; the target is fixed.
        AnimLogGroupMonsterScript group = m_Components.m_Stage.GetGroup(actimp.m_Who);
        if (group == null) return;

        AnimLog.Action.Charge action = new AnimLog.Action.Charge();
        action.m_Group  = group;
        // Charges toward the fixed point (0, 30, 0) with radius 1 and rate 1, rather than toward a
        // stage point.
        action.m_Target = new Vector3( 0.0f, 30.0f, 0.0f );
        action.m_Radius = 1.0f;
        action.m_Rate   = 1.0f;
        PushAction(action);
    }

    void Bullet_Move_Trap( Bullet_Move_Trap actimp )
    {
        GameObject from_ = m_Components.m_Stage.GetPoint(actimp.m_From);
        if (from_ == null) return;


        Vector3 effoffset = new Vector3(0.0f,50.0f,-30.0f);

        AnimLog.Action.Bullet_Move action = new AnimLog.Action.Bullet_Move();
        action.m_From     = from_.transform.position + effoffset;
        // The bullet ends at the fixed trap point plus the usual offset, that is (0, 80, -30),
        // with rate 1 and the entry's type as the effect.
        action.m_To       = new Vector3( 0.0f, 30.0f, 0.0f ) + effoffset;
        action.m_Radius   = 1.0f;
        action.m_Dulation = 0.2f;

        action.m_EffectType = actimp.m_Type;
        action.m_Rate       = 1.0f;

        PushAction(action);
    }

    void DecoySet(DecoySet actimp)
    {
        AnimLog.Action.DecoySet action = new AnimLog.Action.DecoySet();
        // The lookup result is cast and passed on as is; m_Pos is the destination m_To and m_Num
        // comes from the entry.
        action.m_Group = (AnimLogGroupMonsterScript)m_Components.m_Stage.GetGroup(actimp.m_Who);
        action.m_Pos = actimp.m_To;
        action.m_Num = actimp.m_Num;

        PushAction(action);
    }

    void DecoyDel(DecoyDel actimp)
    {
        AnimLog.Action.DecoyDel action = new AnimLog.Action.DecoyDel();
        action.m_Group = (AnimLogGroupMonsterScript)m_Components.m_Stage.GetGroup(actimp.m_Who);
        // For removal, the position stored on the action is the entry's own m_Who.
        action.m_Pos = actimp.m_Who;
        PushAction(action);
    }

    void AlterSet(AlterSet actimp)
    {
        AnimLog.Action.AlterSet action = new AnimLog.Action.AlterSet();
        action.m_Group = (AnimLogGroupMonsterScript)m_Components.m_Stage.GetGroup(actimp.m_Who);
        // The new position for the alter action comes from the entry's m_To.
        action.m_Pos = actimp.m_To;

        PushAction(action);
    }

    void AlterDel(AlterDel actimp)
    {
        AnimLog.Action.AlterDel action = new AnimLog.Action.AlterDel();
        // As with DecoyDel, the group's own position m_Who is what is stored as m_Pos.
        action.m_Group = (AnimLogGroupMonsterScript)m_Components.m_Stage.GetGroup(actimp.m_Who);
        action.m_Pos = actimp.m_Who;
        PushAction(action);
    }
}
