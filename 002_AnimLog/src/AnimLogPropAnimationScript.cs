/*
 * Fades every child SpriteRoot in, holds it, and fades it out by alpha, while optionally easing a
 * parent object's height toward a target. Restart gathers the sprites, hides them and begins the
 * fade-in; Unity calls it once from Start, and it can be called again to replay. Update advances a
 * timer through the start, wait and exit states, and IsPlay reports true until the exit fade
 * completes.
 */
using UnityEngine;

using static Report;

using BattleScript = AnimLog.Script;

using AnimLog;

[AddComponentMenu("")]
public class AnimLogPropAnimationScript : MonoBehaviour {
    enum SIGN_ANIMATION {
        SA_NONE = 0,
        SA_START,
        SA_WAIT,
        SA_EXIT
    }

    // Use this for initialization
    void Start () {
        Restart();
    }

    public void Restart() {
        // Passing true includes inactive children. Update reads Sprites_[0], so at least one
        // SpriteRoot must exist under this object.
        Sprites_ = GetComponentsInChildren<SpriteRoot>(true);
        for( int i=0; i<Sprites_.Length; i++) {
            Sprites_[i].SetColor(new Color(1f, 1f, 1f, 0f));
        }
        TransitTime_ = 0f;

        // A zero duration is replaced by one second, which keeps the divisions in Update away from
        // zero.
        if(StartSecond==0) { StartSecond = 1f; }
        if(WaitSecond==0) { WaitSecond = 1f; }
        if(ExitSecond==0) { ExitSecond = 1f; }
        if (m_parent_obj != null) {
            // The target height is fixed here from the parent's current height plus offset_y.
            target_y_ = m_parent_obj.transform.position.y + offset_y;
        }
        SignStatus_ = SIGN_ANIMATION.SA_START;
    }

    // Update is called once per frame
    void Update () {
        // The first sprite's color supplies the RGB for all sprites; only its alpha is changed
        // below.
        Color color = Sprites_[0].color;

        TransitTime_ += Time.deltaTime;
        if (m_parent_obj != null) {
            move_wait -= Time.deltaTime;
            if (move_wait < 0) {
                // Once move_wait counts below zero, each frame moves the parent 20% of the
                // remaining gap. Going from 0 toward 1, it reaches 0.2, 0.36, then 0.488, getting
                // closer without reaching the target.
                float new_y = m_parent_obj.transform.position.y +
                    (target_y_ - m_parent_obj.transform.position.y) * 0.2f;

                m_parent_obj.transform.position = new Vector3(
                    m_parent_obj.transform.position.x,
                    new_y,
                    m_parent_obj.transform.position.z);
            }
        }

        switch (SignStatus_) {
            case SIGN_ANIMATION.SA_START:
                color.a = (TransitTime_/StartSecond);
                if(TransitTime_ >= StartSecond) {
                    TransitTime_ = 0;
                    SignStatus_ = SIGN_ANIMATION.SA_WAIT;
                }
                break;
            case SIGN_ANIMATION.SA_WAIT:
                // A negative WaitSecond holds the fully visible state indefinitely.
                if (WaitSecond < 0) {
                    break;
                }

                if(TransitTime_ >= WaitSecond) {
                    TransitTime_ = 0;
                    SignStatus_ = SIGN_ANIMATION.SA_EXIT;
                }
                break;
            case SIGN_ANIMATION.SA_EXIT:
                color.a = 1f - (TransitTime_/ExitSecond);
                if (TransitTime_ >= ExitSecond) {
                    SignStatus_ = SIGN_ANIMATION.SA_NONE;
                }
                break;
            case SIGN_ANIMATION.SA_NONE:
                break;
        }

        // Clamping absorbs the overshoot on the frame where the timer passes a duration.
        color.a = Mathf.Clamp(color.a, 0f, 1f);
        for( int i=0; i<Sprites_.Length; i++) {
            Sprites_[i].SetColor(color);
        }
    }

    public bool IsPlay() {
        return (SignStatus_ == SIGN_ANIMATION.SA_NONE) ? false : true;
    }

    private SIGN_ANIMATION SignStatus_ = SIGN_ANIMATION.SA_NONE;

    SpriteRoot[] Sprites_ = null;
    float TransitTime_ = 0;

    public float StartSecond = 0.1f;
    public float WaitSecond = 0.5f;
    public float ExitSecond = 0.1f;

    float target_y_;


    public float offset_y;
    public GameObject m_parent_obj;
    public float move_wait;
}
