/*
 * Plays a thunder sound each time the animation stops, except the first stop. It cycles through
 * grom_0 to grom_3 with a counter shared by every instance.
 */
using UnityEngine;

public class ClassAnimGrozaInMainMenu : ClassBaseAnimation
{ 
    static int NumG = 0;
    bool isFirst = true;
    public override void Start()
    {
        base.Start();
    }

    public override void stopAnimate()
    {
        base.stopAnimate();
        if(!isFirst)
        {
            float vol = 1.2f;
            // Only grom_0 gets a random quieter volume from 0.2 to 0.5; the other three play at
            // 1.2.
            if (NumG == 0)
                vol = Random.Range(0.2f, 0.5f);
            ClassSound.InitAndPlay("grom_" + NumG, vol, true, false);
            if (++NumG > 3)
                NumG = 0;
        }
        isFirst = false;
    }
}
