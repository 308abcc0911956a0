using System;
using UnityEngine;

[Serializable]
public class c_StartController : MonoBehaviour
{
	public GameObject walkerCamera;

	public AudioSource globalmapambient;

	public virtual void Awake()
	{
		Global.globalBus = gameObject;
		Global._walkerCamera = walkerCamera;
		Global._globalmapambient = globalmapambient;
	}

	public virtual void Start()
	{
		Global.isGameLoaded = true;
		Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "Base");
	}
}
