/*
 * Scatters its child shards once. On the first Update it plays the sound, tints each child, and
 * gives each the stored velocity, a random torque and an outward impulse from a direction table.
 * setData must run before that Update. The object destroys itself once it has no children left.
 */
using UnityEngine;

public class ClassOskolkiMasloAll : MonoBehaviour {
    bool isStartImpuls = false;
    Vector2 rangeImp;
    Vector2 rangeRot;
    Color matColor;
    Vector2 velocity;

    public AudioClip soundMaslo;

    public void setData(Vector2 rangeImp_, Vector2 rangeRot_, Color matColor_, Vector2 velocity_) {
        rangeImp = rangeImp_;
        rangeRot = rangeRot_;
        matColor = matColor_;
        velocity = velocity_;
    }

    private void Update() {
        // Runs only once; later Updates only check whether any children are left.
        if (!isStartImpuls) {
            isStartImpuls = true;
            if (soundMaslo != null) {
                ClassSound.InitByAudioClipAndPlay(soundMaslo, 0.5f);
            }

            Vector2[] arrVect = getArrPointsToImpuls();
            Vector2 vec;
            int n = 0;
            // arrVect holds one direction per child, taken in child order.
            foreach (Transform child in this.transform) {
                vec = arrVect[n];

                child.gameObject.GetComponent<SpriteRenderer>().material.color = matColor;

                Rigidbody2D b = child.gameObject.GetComponent<Rigidbody2D>();
                b.WakeUp();
                b.velocity = velocity;
                float rnd = UnityEngine.Random.Range(rangeRot.x, rangeRot.y);
                // The integer Random.Range(1, 10) gives 1 to 9, so the torque sign flips for 6 to
                // 9, four cases in nine.
                if (UnityEngine.Random.Range(1, 10) > 5)
                    rnd = -rnd;
                b.AddTorque(rnd, ForceMode2D.Force);
                // The impulse is the direction (length 5) times mass times a random factor in
                // rangeImp, times 0.8.
                b.AddForce(vec * b.mass * UnityEngine.Random.Range(rangeImp.x, rangeImp.y)*0.8f, ForceMode2D.Impulse);
                b.angularDrag = 1.2f;

                n++;
            }
        }
        if (this.transform.childCount == 0) {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Places 2n points on a circle of radius 5 with a phase of 3.2 rad, and takes indices n/2 to
    /// n-1 and then 0 to n/2-1. That yields n directions over half a turn. For example, n = 4 gives
    /// indices 2, 3, 0, 1 out of 8, and n = 3 gives indices 1, 2, 0 out of 6.
    /// </summary>
    Vector2[] getArrPointsToImpuls() {
        int n = transform.childCount;

        Vector2[] arrRet = new Vector2[n];

        float twoPi = 2 * Mathf.PI;
        int stepCount = n * 2;
        int i = 0;
        float radZnach, yZnach, maxZnach, phaseShift = 3.2f;

        maxZnach = 5;

        int k = 0;
        i = stepCount / 4;
        for (; i < stepCount / 2; i++) {
            radZnach = maxZnach * Mathf.Cos(twoPi * i / stepCount + phaseShift);
            yZnach = -maxZnach * Mathf.Sin(twoPi * i / stepCount + phaseShift);
            arrRet[k++] = new Vector2(radZnach, yZnach);
        }

        i = 0;
        for (; i < stepCount / 4; i++) {
            radZnach = maxZnach * Mathf.Cos(twoPi * i / stepCount + phaseShift);
            yZnach = -maxZnach * Mathf.Sin(twoPi * i / stepCount + phaseShift);
            arrRet[k++] = new Vector2(radZnach, yZnach);
        }

        return arrRet;
    }
}
