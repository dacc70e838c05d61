/*
 * Plays a card synthesis effect (skill up, skill learn, monster or commander awakening), then runs
 * the caller's end action and destroys its own object. When the user preference allows the
 * animation, it fades the BGM and the screen out and loads the "compose" scene additively. It then
 * gets the monsters, commander and result flags from the begin action and hands them to the effect
 * root's loader. It waits on the longest animation or a Cancel, then fades back in. Otherwise the
 * end action runs at once. While one effect is running, the started flag turns a second Setup call
 * into a no-op.
 */
using System.Collections;
using UnityEngine;

public class UnitEditCardSynthesisEffectScript : MonoBehaviour {
    /// <summary>
    /// The caller fills these just before the effect is set up, after the compose scene has loaded.
    /// Each effect type reads only some of the out values.
    /// </summary>
    public delegate void BeginAction(out SIM_Monster baseMonster, out SIM_Commander baseCommander, out SIM_Monster[] addMonsterArray, out bool success, out bool levelUp);
    
    enum Type {
        SkillUp,
        SkillLearn,
        MonsterAwake,
        CommanderAwake,
    }

    private bool m_Cancel;
    /// <summary>
    /// True while CoManageCardEffect is running. Setup calls made during that time exit at once.
    /// </summary>
    private bool m_Started;

    /// <summary>
    /// スキルアップ演出
    /// </summary>
    /// <param name='beginAction'>
    /// Begin action.
    /// </param>
    /// <param name='endAction'>
    /// End action.
    /// </param>
    public void SetupSkillUp(BeginAction beginAction, System.Action endAction) {
        StartCoroutine(CoManageCardEffect(Type.SkillUp, beginAction, endAction));
    }

    /// <summary>
    /// スキル開眼演出
    /// </summary>
    /// <param name='beginAction'>
    /// Begin action.
    /// </param>
    /// <param name='endAction'>
    /// End action.
    /// </param>
    public void SetupSkillLearn(BeginAction beginAction, System.Action endAction) {
        StartCoroutine(CoManageCardEffect(Type.SkillLearn, beginAction, endAction));
    }

    /// <summary>
    /// 覚醒演出(モンスター)
    /// </summary>
    /// <param name='beginAction'>
    /// Begin action.
    /// </param>
    /// <param name='endAction'>
    /// End action.
    /// </param>
    public void SetupMonsterAwake(BeginAction beginAction, System.Action endAction) {
        StartCoroutine(CoManageCardEffect(Type.MonsterAwake, beginAction, endAction));
    }

    /// <summary>
    /// 覚醒演出(コマンダー)
    /// </summary>
    /// <param name='beginAction'>
    /// Begin action.
    /// </param>
    /// <param name='endAction'>
    /// End action.
    /// </param>
    public void SetupCommanderAwake(BeginAction beginAction, System.Action endAction) {
        StartCoroutine(CoManageCardEffect(Type.CommanderAwake, beginAction, endAction));
    }

    /// <summary>
    /// 演出スキップ
    /// </summary>
    public void Cancel() {
        m_Cancel = true;
    }

    IEnumerator CoManageCardEffect(Type type, BeginAction beginAction, System.Action endAction) {
        if(m_Started) {
            yield break;
        }
        m_Started = true;
        if(ServerComWork.UserPrefs.GetSynAnimPlayFlag()){
            yield return StartCoroutine(CoDrawCardEffect(type, beginAction, endAction));
        } else {
            yield return StartCoroutine(CoEnd(endAction));
        }
        m_Started = false;
        yield break;
    }

    IEnumerator CoDrawCardEffect(Type type, BeginAction beginAction, System.Action endAction) {
        StartCoroutine(fadeBgmVolume(1.0f, 0.0f, 0.5f));
        FadeManager.BlackOut(0.5f);
        yield return new WaitForSeconds(0.5f);

        SIM_Monster baseMonster;
        SIM_Commander baseCommander;
        SIM_Monster[] addMonsterArray;
        bool success;
        bool levelUp;
        
        Application.LoadLevelAdditive("compose");
        while(Application.isLoadingLevel == true) {
            yield return null;
        }
        yield return null;
        //必要な情報取得
        GameObject effectRoot = GameObject.Find("/_EffectRoot");

        if(effectRoot != null) {
            SceneManager.AppendSceneRoot(effectRoot);

            CompositionEffectPrefabLoadScript script = effectRoot.GetComponent<CompositionEffectPrefabLoadScript>();
            beginAction(out baseMonster, out baseCommander, out addMonsterArray, out success, out levelUp);
            switch(type) {
            case Type.SkillUp:
                script.SetupSkillUp(baseMonster, addMonsterArray, success, levelUp);
                break;
            case Type.SkillLearn:
                // SkillLearn reads only the first added monster, so the array needs at least one
                // element here.
                script.SetupSkillLearn(baseMonster, addMonsterArray[0], success);
                break;
            case Type.MonsterAwake:
                script.SetupMonsterAwake(baseMonster, addMonsterArray);
                break;
            case Type.CommanderAwake:
                script.SetupCommanderAwake(baseCommander, success);
                break;
            }

            Animation[] animationArray = effectRoot.GetComponentsInChildren<Animation>();
            Animation longAnimation = null;
            // Picks the animation with the longest clip. A component without a clip never replaces
            // the current pick, and a first pick without a clip is replaced by any later one that
            // has a clip. For example, clips of 2s, none and 5s give the 5s one.
            for(int i = 0; i < animationArray.Length; ++i) {
                if(longAnimation == null) {
                    longAnimation = animationArray[i];
                } else if(animationArray[i].clip != null
                    && (longAnimation.clip == null || longAnimation.clip.length < animationArray[i].clip.length)) {

                    longAnimation = animationArray[i];
                }
            }
            // Waits for the longest animation to start before fading in, so the black cover lifts
            // only once the effect is playing.
            while(!longAnimation.isPlaying) {
                yield return null;
            }
            FadeManager.BlackIn(0.5f);
            yield return new WaitForSeconds(0.5f);
            // Cancel only cuts this wait short. The fade-out, the destroy and the end action still
            // follow.
            while(longAnimation.isPlaying) {
                if(m_Cancel) {
                    break;
                }
                yield return null;
            }
            FadeManager.BlackOut(0.5f);
            yield return new WaitForSeconds(0.5f);
            Destroy(effectRoot);
            effectRoot = null;
            // Destroyしたらなぜかフションと反映されないので待つ
            yield return new WaitForSeconds(0.5f);
        }

        // The BGM fades back from 0 to 1 alongside the screen fade-in. This also runs when no
        // effect root was found, after the earlier blackout.
        StartCoroutine(fadeBgmVolume(0.0f, 1.0f, 0.5f));
        FadeManager.BlackIn(0.5f);
        yield return new WaitForSeconds(0.5f);

        if(endAction != null) {
            endAction();
        }
        Destroy(gameObject);
        yield break;
    }

    IEnumerator CoEnd(System.Action endAction) {
        if(endAction != null) {
            endAction();
        }
        Destroy(gameObject);
        yield return null;
    }

    /// <summary>
    /// Sets the start volume at once. Each frame it adds Time.deltaTime, clamps the total to
    /// fadeTime and lerps between the two volumes. For example, fading 1 to 0 over 0.5s gives 0.5
    /// after 0.25s, and the last step lands exactly on the end volume. With a fadeTime of 0, only
    /// the start volume is set.
    /// </summary>
    IEnumerator fadeBgmVolume(float startVolume, float endVolume, float fadeTime) {
        float elapsedTime = 0.0f;

        BGMManager.SetVolume(startVolume);

        while(elapsedTime < fadeTime) {
            elapsedTime += Time.deltaTime;
            elapsedTime = System.Math.Min(elapsedTime, fadeTime);
            float volume = Mathf.Lerp(startVolume, endVolume, (elapsedTime / fadeTime));

            BGMManager.SetVolume(volume);
            yield return null;
        }
    }
}
