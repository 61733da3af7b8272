/*
 * Draws a dashed outline around a width by height rectangle centered on this object. It
 * instantiates shtrih copies as children: flat dashes along the top and bottom, dashes turned 90
 * degrees down the sides, and half-width pieces to close the ends. createArea reads width and
 * height, so they must be set before it is called.
 */
using UnityEngine;

public class ClassBaseTempGroundTectonic : ClassBaseGameObject 
{
    [HideInInspector]
    public float deltaPos;

    public GameObject shtrih;
    public GameObject mainGround;
    [HideInInspector]
    public float height;
    [HideInInspector]
    public float width;
    [HideInInspector]
    public Vector2 posGround;

    public ClassGround objGroundClass;

    public bool isTestLimitsInUpdate = false;
    [HideInInspector]
    public float delta = 0.05f;
    public float stepTestLimits = 1.0f; // через какую дельту отслеживать выход за границы мира
    [HideInInspector]
    public Vector2 newPosition;

    public void createArea()
    {        
        Vector2 position = transform.position;
        float widthShtrih = shtrih.GetComponent<SpriteRenderer>().bounds.size.x;
        // delt is half a dash width and also the gap between dashes, so dash centers repeat every
        // 1.5 dash widths.
        float delt = widthShtrih / 2;
        Vector2 sLeftTop = new Vector2(position.x - width / 2, position.y + height / 2);
        Vector2 sLeftBottom = new Vector2(position.x - width / 2, position.y - height / 2);
        Vector2 sRightTop = new Vector2(position.x + width / 2, position.y + height / 2);
        Vector2 sRightBottom = new Vector2(position.x + width / 2, position.y - height / 2);

        // The first center is 0.75 delt in from the left, and the loop stops before right minus
        // delt. For example, width 4 and dash 0.4 give delt 0.2 and seven centers from -1.85 to
        // 1.75. Width under 1.75 delt adds no dashes.
        float posIndex = sLeftTop.x + (delt*0.75f);
        while (posIndex < sRightTop.x - delt)
        {
            Instantiate(shtrih, new Vector2(posIndex, sLeftTop.y), Quaternion.identity, gameObject.transform);
            Instantiate(shtrih, new Vector2(posIndex, sLeftBottom.y), Quaternion.identity, gameObject.transform);
            posIndex += widthShtrih + delt;
        }

        // Half-width closing pieces sit 0.25 delt inside the right end, at 1.95 in the example
        // above. localScale is set absolutely to (0.5, 1) rather than halved from the prefab.
        GameObject copyShtrihRightTop = Instantiate(shtrih, new Vector2(sRightTop.x-delt*0.25f, sLeftTop.y), Quaternion.identity, gameObject.transform);
        copyShtrihRightTop.transform.localScale = new Vector2(0.5f, 1.0f);
        GameObject copyShtrihRightBottom = Instantiate(shtrih, new Vector2(sRightTop.x - delt * 0.25f, sLeftBottom.y), Quaternion.identity, gameObject.transform);
        copyShtrihRightBottom.transform.localScale = new Vector2(0.5f, 1.0f);

        // The same spacing runs top to bottom for both side edges, turned 90 degrees to lie along
        // them.
        posIndex = sLeftTop.y - (delt * 0.75f);
        while (posIndex > sLeftBottom.y + delt )
        {
            Instantiate(shtrih, new Vector2(sLeftTop.x, posIndex), Quaternion.Euler(0, 0, 90), gameObject.transform);
            Instantiate(shtrih, new Vector2(sRightTop.x, posIndex), Quaternion.Euler(0, 0, 90), gameObject.transform);
            posIndex -= widthShtrih + delt;
        }
        // Half-length closing pieces sit 0.25 delt above the bottom corners of both side edges.
        GameObject copyShtrihLeftEdgeBottom = Instantiate(shtrih, new Vector2(sLeftBottom.x, sLeftBottom.y+ delt * 0.25f), Quaternion.Euler(0, 0, 90), gameObject.transform);
        copyShtrihLeftEdgeBottom.transform.localScale = new Vector2(0.5f, 1.0f);
        GameObject copyShtrihRightEdgeBottom = Instantiate(shtrih, new Vector2(sRightBottom.x, sRightBottom.y + delt * 0.25f), Quaternion.Euler(0, 0, 90), gameObject.transform);
        copyShtrihRightEdgeBottom.transform.localScale = new Vector2(0.5f, 1.0f);       
    }
}
