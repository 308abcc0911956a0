/// <summary>
/// Empty MonoBehaviour with only a constructor and an empty Main; attaching it adds no behaviour.
/// </summary>
[System.Serializable]
public class c_DebugController : UnityEngine.MonoBehaviour {
public c_DebugController () {
}
	public virtual void Main () {
}
}
