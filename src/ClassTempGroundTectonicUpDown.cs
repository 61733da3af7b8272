/*
 * Vertical counterpart of the horizontal drag. It moves this object in y with the pointer or
 * lookingObject and clamps it between a down and an up limit. The limits come from the ground's
 * limitTectonicDown and limitTectonicUp objects, or from column-by-column linecasts toward the
 * screen edge that stop at rock, ground or ship colliders. Two flags override them:
 * isOffTectonicMoveDown pins the lower limit to the current y, and isIgnorLimitsUp lifts the upper
 * limit to 999. Start must set height and width before findLimistUpDown runs.
 */
using UnityEngine;

public class ClassTempGroundTectonicUpDown : ClassBaseTempGroundTectonic {
	#region public var(s)

	#endregion
	#region private var(s)
    
    private float limitYDown;
    private float limitYUp;
    private float startPosY;

   #endregion

    public ClassFingerMoveGround lookingObject;
    /// <summary>
    /// When true, the object may not go below its y at the time the limits are computed.
    /// </summary>
    public bool isOffTectonicMoveDown;
    public bool isIgnorLimitsUp;
        #region UnityMonoBehaviour Functions
        public override void  Start(){
			base.Start();
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(lookingObject != null) {
				mousePos = lookingObject.transform.position;
			}		
            // Offset kept so the object does not snap to the pointer; e.g. object at y=1 and
            // pointer at -1 give deltaPos 2.
            deltaPos = transform.position.y - mousePos.y;
			startPosY = transform.position.y;
            height = render.bounds.size.y;
            width = render.bounds.size.x;

            objGroundClass = mainGround.GetComponent<ClassGround>();
            posGround = mainGround.transform.position;

            findLimistUpDown();
            createArea();
        }

        private void findLimistUpDown() {
            // The scanned columns span the object's width, clipped to the screen.
            float posRightX = transform.position.x + (width / 2);
            float posLeftX = transform.position.x - (width / 2);
            if (posLeftX < -worldScreenSize.x) posLeftX = -worldScreenSize.x;
            if (posRightX > worldScreenSize.x) posRightX = worldScreenSize.x;

            if (isOffTectonicMoveDown) {
                // With isTestLimitsInUpdate set, this is re-read every step, so the floor follows
                // the current y.
                limitYDown = transform.position.y;
            } else if (objGroundClass.limitTectonicDown != null) {
                limitYDown = objGroundClass.limitTectonicDown.transform.position.y + (height / 2) + delta;
            } else {
                // Unlike the up default, the down default lets the object go half its height below
                // the screen.
                limitYDown  = -worldScreenSize.y - (height / 2) + delta;
                float posDown = getColliderY(-worldScreenSize.y, posRightX, posLeftX);
                if (posDown > -worldScreenSize.y) limitYDown = posDown + (height/2) + delta;
            }
            if (isIgnorLimitsUp) {
                // 999 is used as a ceiling that is never reached.
                limitYUp = 999;
            } else if (objGroundClass.limitTectonicUp != null) {
                limitYUp = objGroundClass.limitTectonicUp.transform.position.y - (height / 2) - delta;
            } else {
                // Mixes the ground's y with this object's height. With screen half-height 5,
                // height 2 and delta 0.1, a ground bottom below -5 gives a ceiling of -4.1;
                // otherwise it is 3.9.
                if (posGround.y - height / 2 < -worldScreenSize.y)
                {
                    limitYUp = -worldScreenSize.y + (height / 2) - delta;
                } else
                    limitYUp  = worldScreenSize.y - (height / 2) - delta;
                float posUp = getColliderY(worldScreenSize.y, posRightX, posLeftX);
                // A miss returns worldScreenSize.y, so the default ceiling survives.
                if (posUp < worldScreenSize.y) limitYUp = posUp - (height / 2) - delta;
            }
        }
        /// <summary>
        /// Casts vertical lines from the object's y to the end y, one column every stepTestLimits
        /// from rightX leftward to exactly leftX. It returns the y of the nearest qualifying hit
        /// over all columns, or the end y if none is found.
        /// </summary>
        private float getColliderY(float endLookingPositionY, float rightX, float leftX) {
            float min = float.MaxValue;
            float testPosX = rightX;
            float testEndPosY = endLookingPositionY;
            while (true) {
                Vector2 startPos = new Vector2(testPosX, transform.position.y);
                Vector2 endPos = new Vector2(testPosX, endLookingPositionY);

                RaycastHit2D[] hits = Physics2D.LinecastAll(startPos, endPos);
                foreach (RaycastHit2D hit in hits) {
                    GameObject tmpGO = hit.collider.gameObject;
                    if (tmpGO != mainGround) {
                        if (tmpGO.tag == "rock" || tmpGO.tag == "ground" || tmpGO.tag == "ship") {
                            float tmpDelta = Vector2.Distance(startPos, hit.point);
                            if (tmpDelta < min) {
                                testEndPosY = hit.point.y;
                                min = tmpDelta;
                            }
                            break;
                        }
                    }
                }
                if (testPosX == leftX) break;
                testPosX -= stepTestLimits;
                // Clamping lets the last column land exactly on leftX so the loop ends.
                if (testPosX < leftX) testPosX = leftX;
            }
            return testEndPosY;
        }

		public float getDeltaPosition() {
			// Measures the distance in y from the starting position, using newPosition from the
			// last FixedUpdate.
			return Mathf.Abs(startPosY - newPosition.y);
		}
		
		void FixedUpdate () {

            if (isTestLimitsInUpdate) findLimistUpDown();

            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(lookingObject != null) {
				mousePos = lookingObject.transform.position;
			}
            mousePos.y += deltaPos;
            newPosition = new Vector3(transform.position.x, mousePos.y, transform.position.z);
            // Only y is clamped; x and z stay as they are.
            newPosition.y = Mathf.Clamp(newPosition.y, limitYDown, limitYUp);
            transform.position = newPosition;
		}
        #endregion
    }
