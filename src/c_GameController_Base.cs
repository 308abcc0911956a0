[System.Serializable]
public class c_GameController_Base : UnityEngine.MonoBehaviour {
public c_GameController_Base () {
}
	/// <summary>
	/// Acts only during a battle that is not already paused. Time scale drops near zero rather than
	/// to zero, so one real second advances game time by 0.00001 s.
	/// </summary>
	public virtual void c_GameController_Base_command_setGamePauseInBattleMode ()
	{
		if (Global._isBattleGoingRightNow && !Global._isGamePaused) {
			Global._isGamePaused = true;
			UnityEngine.Time.timeScale = (float)1e-05f;
}
}
	/// <summary>
	/// Resumes from a pause in any mode, restoring normal time scale.
	/// </summary>
	public virtual void c_GameController_Base_command_unsetGamePauseInAllMode ()
	{
		if (Global._isGamePaused) {
			Global._isGamePaused = false;
			UnityEngine.Time.timeScale = (float)1;
}
}
	/// <summary>
	/// Each call returns a new enumerator.
	/// </summary>
	public virtual System.Collections.IEnumerator c_GameController_Base_command_SetLoopCycleGrayCamera ()
	{
		return new c_GameController_Base.o().GetEnumerator();
	}
	public virtual void Main () {
}
	[System.Serializable]
	internal sealed class o : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		public o () {
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator ()
		{
			return new p();
		}
		
		[System.Serializable]
		internal sealed class p : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			internal UnityScript.Lang.Array arr__temp1;
			internal float i;
			internal float CountShadowsScreen_temp2;
			internal float ScreenshotCountReduce_temp2;
			internal float ScreenshotCountBested_temp2;
			internal float elapsed_temp2;
			internal float delay_temp2;
			internal UnityEngine.Vector3 oneScreen_temp2;
			internal UnityEngine.Vector3[] sp_temp3;
			public p () {
			}
		}
	}
}
