/*
 * Animation component that, on Start, runs the base setup and then calls gotoAndStop with label
 * "ochki" and frame 1.
 */
using UnityEngine;

public class ClassTestClass : ClassBaseAnimation {
	#region public var(s)

    #endregion

    #region private var(s)
    
    #endregion
    public ClassTestClass()
    {
    }
    #region UnityMonoBehaviour Functions
    public override void  Start(){
 	    base.Start();
		// Runs after base.Start so the base animation setup is already in place.
		gotoAndStop("ochki",1);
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
