using UnityEngine;

public class ClassBaseAnimation : ClassBaseObject {
    public Animator anim;
    private float lastAnimLengh = 0;
    private string lastNameAnim = string.Empty;

    public override void Start() {
        base.Start();
        anim = GetComponent<Animator>();
        stopAnimate();
    }

    public void gotoAndStop(string nameAnim, int numFrame) {
        float frameCount = getAnimLengh(nameAnim);
        // The result of getAnimLengh is the clip's frame count. Example: a 2 s clip
        // gives 120 frames, so frame 61 gives (1/120)*60 = 0.5 normalized time. Frame 1, or an
        // unknown clip name (0 frames), gives 0.
        float animeTime = frameCount > 0 ? (1.0f / frameCount) * (numFrame-1) : 0;
        // Rounds up to the next thousandth, e.g. 0.4991 becomes 0.5.
        animeTime = (float)(System.Math.Ceiling(animeTime * 1000.0f) / 1000.0f);
        anim.Play(nameAnim, 0, animeTime);
        anim.speed = 0;
    }

    public virtual void playAnimate() {
        anim.speed = 1;
    }
    public virtual void stopAnimate() {
        anim.speed = 0;
    }

    public float getAnimLengh(string nameAnim) {
        RuntimeAnimatorController ac = anim.runtimeAnimatorController;
        lastAnimLengh = 0;
        for (int i = 0; i < ac.animationClips.Length; i++) {
            if (ac.animationClips[i].name == nameAnim) {
                // Seconds times 60 gives frames at 60 fps. The result is 0 when no clip has this
                // name; on duplicate names the last one wins.
                lastAnimLengh = ac.animationClips[i].length * 60.0f;
            }
        }
        return (lastAnimLengh);
    }
}
