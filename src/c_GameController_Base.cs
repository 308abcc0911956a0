/// <summary>
/// Controls pausing and a repeating camera sweep. The pause command acts only during a battle that
/// is not already paused and slows Time.timeScale to near zero. The unpause command works in any
/// mode and restores normal speed; both commands record the state in Global._isGamePaused. The
/// sweep coroutine moves Global._walkerCamera along a two-point path with iTween and waits out each
/// sweep before starting the next, until the UnSet command stops it.
/// </summary>
[System.Serializable]
public class c_GameController_Base : UnityEngine.MonoBehaviour {
public c_GameController_Base () {
}
	public virtual void c_GameController_Base_command_setGamePauseInBattleMode ()
	{
		if (Global._isBattleGoingRightNow && !Global._isGamePaused) {
			Global._isGamePaused = true;
			// Using 1e-05 instead of 0 keeps scaled time creeping at one hundred-thousandth of
			// real speed, so deltaTime-driven motion and WaitForSeconds practically halt while
			// unscaled time runs on.
			UnityEngine.Time.timeScale = (float)1e-05f;
}
}
	public virtual void c_GameController_Base_command_unsetGamePauseInAllMode ()
	{
		if (Global._isGamePaused) {
			Global._isGamePaused = false;
			// Restores a scale of 1, whatever the scale was before pausing.
			UnityEngine.Time.timeScale = (float)1;
}
}
	public virtual System.Collections.IEnumerator c_GameController_Base_command_SetLoopCycleGrayCamera ()
	{
		return new c_GameController_Base.GrayCameraLoopGenerator().GetEnumerator();
	}
	/// <summary>
	/// Stops the loop and leaves the camera where it is.
	/// </summary>
	public virtual void c_GameController_Base_command_UnSetLoopCycleGrayCamera ()
	{
		// Stops every coroutine started on this component, not only the sweep.
		StopAllCoroutines();
		iTween.Stop(Global._walkerCamera);
	}
	public virtual void Main () {
}
	[System.Serializable]
	internal sealed class GrayCameraLoopGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		public GrayCameraLoopGenerator () {
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator ()
		{
			return new GrayCameraLoopEnumerator();
		}
		
		[System.Serializable]
		internal sealed class GrayCameraLoopEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			internal UnityScript.Lang.Array path;
			internal float i;
			internal float CountShadowsScreen_temp2;
			internal float ScreenshotCountReduce_temp2;
			internal float ScreenshotCountBested_temp2;
			internal float elapsed_temp2;
			internal float sweepSeconds;
			internal UnityEngine.Vector3 cameraStart;
			internal UnityEngine.Vector3[] pathPoints;
			public GrayCameraLoopEnumerator () {
			}
			
			/// <summary>
			/// Behind the end of a battle the camera sweeps from one end of the field to the other
			/// and back, one sweep every sweepSeconds seconds, until the Unset command stops it.
			/// </summary>
			public override bool MoveNext ()
			{
				// _state 2 is the resume point after each wait and skips the setup; state 1 means
				// finished.
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					// Setup runs once. The path keeps the camera's current y and z and changes
					// only x, from _major_X_camPosition to _minor_X_camPosition.
					cameraStart = Global._walkerCamera.transform.position;
					path = new UnityScript.Lang.Array();
					path.Push(new UnityEngine.Vector3(Global._major_X_camPosition(), cameraStart.y, cameraStart.z));
					path.Push(new UnityEngine.Vector3(Global._minor_X_camPosition(), cameraStart.y, cameraStart.z));
					pathPoints = (UnityEngine.Vector3[])path.ToBuiltin(typeof(UnityEngine.Vector3));
					sweepSeconds = 20f;
					break;
				}
				// Each pass reissues the same linear tween, and the wait of sweepSeconds equals
				// the tween's time, so the next MoveTo begins as the previous one ends.
				iTween.MoveTo(Global._walkerCamera, new Boo.Lang.Hash { { "path", pathPoints }, { "time", sweepSeconds }, { "delay", 0 }, { "easetype", "linear" } });
				return Yield(2, new UnityEngine.WaitForSeconds(sweepSeconds));
			}
		}
	}
}
