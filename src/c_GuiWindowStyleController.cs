/*
 * Empty component; Make adds it to its own object and finds no GUIStyle fields to fill.
 */
using System;
using UnityEngine;

[Serializable]
public class c_GuiWindowStyleController : MonoBehaviour
{
}
