/*
 * Drives the level background image. Awake swaps in a device-specific sprite, and Start registers
 * the instance in PicFon. Its color is changed only through createFonColor, which skips changes
 * while the level is paused. A white flash, a red flash that eases back to white, and a vertical
 * swing run through Invoke chains, a coroutine and FixedUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ClassPicFon : MonoBehaviour
{
    public static ClassPicFon PicFon = null;

    public GameObject obl;

    private int n;
    private Image fon;



    /// <summary>
    /// Counts setStartSwing calls; swinging ends only when as many setStopSwing calls bring it back
    /// to zero.
    /// </summary>
    private int countSetSwing = 0;//> 0 - качели
    private int coursMove = 1;
    private int counterFonFlash; //счетчик для перехода состояния фона с 1 на 2
    private int coursSwing2; //курс качения фона
    private bool isStartSwing; //Если true то фон качается 
    private float maxPik2; //максимальный/минимальный наклон фона при качании
    private float curPic2; //текущий наклон фона при качании
    private float stepPos2;
    float stepMove2; 



    //Start 
    private void Start()
    {
        PicFon = this;
        createFonColor();
    }


    //Awake
    private void Awake()
    {
        // The current texture name is mapped to a device-specific name and loaded from the
        // FonsLevel resources folder.
        fon = GetComponent<CanvasRenderer>().GetComponent<Image>();
        string bufName = fon.mainTexture.name;
        print("ClassBaseSelectorFon ClassGameManager.Instance.isLowDevice=" + ClassGameManager.Instance.isLowDevice+"  Screen.width="+Screen.width + "  Screen.height="+ Screen.height);
        fon.sprite = Resources.Load<Sprite>("FonsLevel/" +ClassGameManager.Instance.getRealNameImageForDevice(bufName));
    }


    //FixedUpdate
    private void FixedUpdate()
    {
        if (isStartSwing)
        {
            float steped = stepPos2 * coursSwing2;
            Vector3 pos2 = transform.position;
            Vector3 newPos2 = new Vector3(pos2.x, pos2.y + steped, 0);
            transform.position = newPos2;

            curPic2 += steped;
            // With 0.02 limit and step the offset runs 0.02, 0, -0.02, 0, 0.02, flipping direction
            // each time the limit is reached.
            if (Mathf.Abs(curPic2) >= Mathf.Abs(maxPik2))
            {
                if (coursSwing2 == 1)
                {
                    coursSwing2 = -1;
                }
                else
                {
                    coursSwing2 = 1;
                }
            }
        }

    }


    //seter style
    public void setStartSwing()
    {
        // Parameters are reset only on the first start, so nested calls do not restart the cycle.
        if (!isStartSwing)
        {
            maxPik2 = 0.02f;
            curPic2 = 0;
            stepPos2 = 0.02f;
            coursSwing2 = 1;
        }
        isStartSwing = true;
        countSetSwing++;
    }
    public void setStopSwing()
    {
        countSetSwing--;
        // Extra stop calls are clamped at zero, and the image returns to the world origin.
        if (countSetSwing <= 0)
        {
            countSetSwing = 0;
            isStartSwing = false;
            transform.position = Vector3.zero;
        }
    }



    /// ФЛЕШ    /// ФЛЕШ    /// ФЛЕШ 
    static public void StartFlash()
    {
        // Needs PicFon, which is set in Start.
        PicFon.startFlash();
    }
    public void startFlash()
    {
        n = 0;
        Invoke("actionFlash", .01f);
    }

    private void actionFlash()
    {
        // While paused nothing is rescheduled, so the flash ends with the last color set.
        if (ClassLevelController.LevelController.isPause)
        {
            return;
        }
        float r = 1;
        // Odd steps use 1 and even steps use 1.6; steps 1 to 19 flash, and step 20 restores white.
        if ((++n) % 2 == 0)
        {
            r = 1.6f;
        }
        if (n < 20)
        {
            createFonColor(r, r, r);
            Invoke("actionFlash", Random.Range(.02f, 0.06f));
        }
        else
        {
            createFonColor();
        }
    }




    //смена фона на первые 35 уровонь фон номер 1 затем номер 2
    IEnumerator changeFon()
    {
        yield return new WaitForFixedUpdate();
        int numLevel = ClassLevelController.NumLevel;
        int numFon = 1;
        if (numLevel > 35)
        {
            numFon = 2;

        }
        GetComponent<CanvasRenderer>().GetComponent<Image>().sprite = Resources.Load<Sprite>("FonsLevel/levelFon" + numFon);
    }





    //FonRED FonRED FonRED FonRED FonRED FonRED FonRED FonRED FonRED FonRED
    public void startRedFlash()
    {
        counterFonFlash = 0;
        actionFonRedFlash();
    }
    private void actionFonRedFlash()
    {
        if (ClassLevelController.LevelController.isPause)
        {
            return;
        }
        float bufCol = .3f;
        // Odd steps use 0.3 and even steps 0.6, so the fade starts from 0.6 after step 20.
        if ((++counterFonFlash) % 2 == 0)
        {
            bufCol = 0.6f;
        }
        if (counterFonFlash < 20)
        {
            createFonColor(1f, bufCol, bufCol);
            Invoke("actionFonRedFlash", .04f);
        }
        else
        {
            startStandartColorSmoothlyFromRed(bufCol);
        }
    }
    public void startStandartColorSmoothlyFromRed(float startRed)
    {
        StartCoroutine(actionStandartFonColorFromRed(startRed));
    }
    private IEnumerator actionStandartFonColorFromRed(float curRed)
    {
        // Starting at 0.6, about 40 unpaused fixed steps of 0.01 bring green and blue back to 1.
        while (curRed < 1f)
        {
            if (!ClassLevelController.LevelController.isPause)
            {
                curRed += 0.01f;
                createFonColor(1f, curRed, curRed);
            }
            yield return new WaitForFixedUpdate();

        }
        createFonColor();
    }



    //========================================== setColor
    public void createFonColor(float r = 1f, float g = 1f, float b = 1f, bool isIgnorPause = false)
    {
        // The null check lets the color be set when no level controller exists.
        if (!isIgnorPause && ClassLevelController.LevelController != null && ClassLevelController.LevelController.isPause)
        {
            return;
        }

        Color bufCol = fon.material.color;
        bufCol.r = r;
        bufCol.g = g;
        bufCol.b = b;
        fon.material.color = bufCol;
    }


    void OnDestroy() {
        // Ignoring the pause makes sure the material is reset to white when this object goes away.
        createFonColor(1, 1, 1,true);
        PicFon = null;
    }
}
