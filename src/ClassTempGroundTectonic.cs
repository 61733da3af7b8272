/*
 * Moves this object horizontally with the pointer, or with lookingObject's position when that is
 * set, keeping the offset it had at Start, and clamps its x between a left and a right limit. Each
 * limit comes from the ground's limitTectonicLeft or limitTectonicRight object when present.
 * Otherwise it comes from row-by-row linecasts toward the screen edge that stop at the nearest
 * rock, ground or ship collider. Start must set height and width before the limits are computed.
 * FixedUpdate can recompute the limits each step when isTestLimitsInUpdate is set.
 */
using UnityEngine;

public class ClassTempGroundTectonic : ClassBaseTempGroundTectonic {
	#region public var(s)
		
	#endregion

	#region private var(s)
        /// <summary>
        /// Clamp range for the object's x, written only by findLimistLeftRight.
        /// </summary>
        private float limitXLeft;
        private float limitXRight;
        /// <summary>
        /// X at Start, the origin for getDeltaPosition.
        /// </summary>
        private float startPosX;
    #endregion
        /// <summary>
        /// When assigned, its position replaces the pointer's world position.
        /// </summary>
        public ClassFingerMoveGround lookingObject;

        #region UnityMonoBehaviour Functions
        public override void  Start(){
			base.Start();
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(lookingObject != null) {
				mousePos = lookingObject.transform.position;
			}		
            // Offset kept so the object does not jump to the pointer; e.g. object at x=2, pointer
            // at 0.5 gives deltaPos 1.5, so a pointer at 1 later puts the object at 2.5.
            deltaPos = transform.position.x - mousePos.x;
			startPosX = transform.position.x;
            height = render.bounds.size.y;
            width = render.bounds.size.x;

            objGroundClass = mainGround.GetComponent<ClassGround>();
            posGround = mainGround.transform.position;

            findLimistLeftRight();
            createArea();
        }

        private void findLimistLeftRight() {
            // The scanned band is the object's height shrunk by delta at top and bottom, then
            // clipped to the screen.
            float upY = transform.position.y + (height / 2) - delta;
            float downY = transform.position.y - (height / 2) + delta;
            if (downY < -worldScreenSize.y) downY = -worldScreenSize.y;
            if (upY > worldScreenSize.y) upY = worldScreenSize.y;

            if (objGroundClass.limitTectonicLeft != null) {
                limitXLeft = objGroundClass.limitTectonicLeft.transform.position.x + (width / 2) + delta;
            } else {
                // With screen half-width 5, width 2 and delta 0.1 this is -5.9, half off screen; a
                // collider found at x=-3 instead gives -3+1+0.1=-1.9.
                limitXLeft  = -worldScreenSize.x - (width / 2) + delta;
                float posLeft = getColliderX(-worldScreenSize.x, upY, downY);
                // getColliderX returns the end x unchanged when nothing is hit, so this test fails
                // and the off-screen default stays.
                if (posLeft > -worldScreenSize.x) limitXLeft = posLeft + (width/2) + delta;
            }

            if (objGroundClass.limitTectonicRight != null) {
                limitXRight = objGroundClass.limitTectonicRight.transform.position.x - (width / 2) - delta;
            } else {
                limitXRight  = worldScreenSize.x + (width / 2) - delta;
                float posRight = getColliderX(worldScreenSize.x, upY, downY);
                if (posRight < worldScreenSize.x) limitXRight = posRight - (width / 2) - delta;
            }
        }

        /// <summary>
        /// Casts horizontal lines from the object's x to the given end, one row every
        /// stepTestLimits from upY down to exactly downY. It returns the x of the nearest
        /// qualifying hit over all rows, or the end x if there is none.
        /// </summary>
        private float getColliderX(float endLookingPositionX, float upY, float downY) {
            float min = float.MaxValue;
            float testPosY = upY;
            float testEndPosX = endLookingPositionX;
            while (true) {
                Vector2 startPos = new Vector2(transform.position.x, testPosY);
                Vector2 endPos = new Vector2(endLookingPositionX, testPosY);

                RaycastHit2D[] hits = Physics2D.LinecastAll(startPos, endPos);
                // LinecastAll orders hits by distance, so the first tagged hit that is not
                // mainGround is this row's nearest one.
                foreach (RaycastHit2D hit in hits) {
                    GameObject tmpGO = hit.collider.gameObject;
                    if (tmpGO != mainGround) {
                        if (tmpGO.tag == "rock" || tmpGO.tag == "ground" || tmpGO.tag == "ship") {
                            float tmpDelta = Vector2.Distance(startPos, hit.point);
                            if (tmpDelta < min) {
                                testEndPosX = hit.point.x;
                                min = tmpDelta;
                            }
                            break;
                        }
                    }
                }
                if (testPosY == downY) break;
                testPosY -= stepTestLimits;
                // Clamping lets the last row land exactly on downY, which the equality check above
                // needs to end the loop.
                if (testPosY < downY) testPosY = downY;
            }
            return testEndPosX;
        }

		public float getDeltaPosition() {
			// Uses newPosition from the last FixedUpdate, so it reads 0 until one has run.
			return Mathf.Abs(startPosX - newPosition.x);
		}
		
		void FixedUpdate () {

            if (isTestLimitsInUpdate) findLimistLeftRight();

            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(lookingObject != null) {
				mousePos = lookingObject.transform.position;
			}
            // Re-applies the offset captured in Start.
            mousePos.x += deltaPos;
            newPosition = new Vector3(mousePos.x, transform.position.y, transform.position.z);
            newPosition.x = Mathf.Clamp(newPosition.x, limitXLeft, limitXRight);
            transform.position = newPosition;
		}
        
        void OnDestroy() {
            lookingObject = null;
        }
        #endregion

        #region Callback Functions

        #endregion
    
        #region Template

        #endregion
    
        #region Custom Functions

        #endregion
    
        #region Mouse Functions

        #endregion
    }
