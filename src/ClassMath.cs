/*
 * Static geometry helpers: an orthographic camera size derived from the screen aspect and clamped,
 * and evenly spaced points sampled along a segment.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClassMath : MonoBehaviour {

    public static float GetSizeForCamera() {
        // A 1920x1080 screen has an aspect of about 1.78, giving a size of about 1.125 times
        // MIN_SIZE_CAMERA. An aspect of 2 or wider gives MIN or less, and the clamp raises it to
        // MIN.
        float aspect = ((float)Screen.width / (float)Screen.height);
        float size = 2 * ClassConstants.MIN_SIZE_CAMERA / aspect;
        return Mathf.Clamp(size, ClassConstants.MIN_SIZE_CAMERA, ClassConstants.MAX_SIZE_CAMERA);
    }


    public static ArrayList getArrPointsOnSegment(Vector3 start, Vector3 end, float step = 1f) {

        // Working in hundredths means step counts hundredths of a unit: from (0,0) to (0.03,0)
        // with step 1 the points are 0, 0.01 and 0.02, never the end point itself.
        start *= 100f;
        end *= 100f;

        ArrayList points = new ArrayList();

        float dist = Vector3.Distance(start, end);
        // step must be positive, or distPoint never reaches dist.
        for (float distPoint = 0f; distPoint < dist; distPoint += step) {
            Vector3 point = ClassMath.getPointOnSegment(start, end, distPoint);
            points.Add(point / 100f);
        }
        return points;
    }



    public static Vector3 getPointOnSegment(Vector3 start, Vector3 end, float distance) {


        Vector3 pointResult;

        pointResult = new Vector3();

        // Distance is measured in x and y only; the result's z is 0 except when start is returned
        // unchanged.
        if (distance == 0) {
            pointResult = start;
        } else {
            float dist = Mathf.Sqrt((start.x - end.x) * (start.x - end.x)
                    + (start.y - end.y) * (start.y - end.y));
            if (dist == 0) {
                pointResult = start;
            } else {
                // The ratio is not clamped, so a distance longer than the segment extrapolates
                // past end. For start (0,0), end (4,3) and distance 2.5, the ratio is 0.5 and the
                // result is (2, 1.5).
                dist = distance / dist;
                pointResult.x = start.x + dist * (end.x - start.x);
                pointResult.y = start.y + dist * (end.y - start.y);
            }
        }
        return pointResult;

    }




}
