/*
 * Bomb explosion picture that starts fully transparent, fades in one second after Start and fades
 * out on iconSelected; PicBoom points at the live instance until destroy clears it.
 */
using UnityEngine;

//БОМБОЧКА ВЗРЫВ
public class ClassPicBoom : ClassBaseGameObject
{
    public static ClassPicBoom PicBoom = null;

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        PicBoom = this;
        Color bufColor = render.material.color;
        bufColor.a = 0;
        render.material.color = bufColor;
        Invoke("startA",1f);
    }

    private void startA()
    {
        startAlphaFrom0To(1, 0.05f);
    }


    public void iconSelected()
    {
        startAlphaTo0(true, 0.1f);
    }


    public override void destroy()
    {
        PicBoom = null;
        base.destroy();
    }

}
