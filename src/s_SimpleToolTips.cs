/*
 * Draws a tooltip box from nine textures laid out in 16-pixel cells, using Unity's immediate-mode
 * GUI, so the show methods belong in an OnGUI pass after Start has found the shared style holder.
 * showToolTip measures the description in one of that holder's styles to pick tile counts, then
 * drawToolTipGUI draws the frame, the title and the text. showToolTipBackWithSize draws only the
 * frame, at tile counts the caller gives. generateHBG and generateVBG fill the edges between the
 * corners.
 */
using System;
using UnityEngine;

[Serializable]
public class s_SimpleToolTips : MonoBehaviour
{
	public bool isWideTooltip;

	/// <summary>
	/// Width in pixels of the hovered object. The position correction moves the box right by this
	/// much, and subtracts it again when it flips the box to the left.
	/// </summary>
	public int toolTipObjectWidth;

	/// <summary>
	/// Anchor in screen pixels, set by the caller. The correction overwrites toolTipX and toolTipY
	/// with the final clamped position.
	/// </summary>
	public int toolTipX;

	public int toolTipY;

	public bool isToolTip;

	/// <summary>
	/// The constructor sets this to true, so no correction happens until something clears it. Each
	/// correction sets it back, so the box is moved once per clear.
	/// </summary>
	public bool isCorrectedToolTip;

	private Rect rectToolTip = new Rect(0, 0, 0, 0);

	public GUIStyle clearTextStyle = new GUIStyle();

	public GUIStyle clearTextTitleStyle = new GUIStyle();

	public Texture myImageTTCTL;

	public Texture myImageTTCTR;

	public Texture myImageTTCBL;

	public Texture myImageTTCBR;

	public Texture myImageTTLEFT;

	public Texture myImageTTRIGHT;

	public Texture myImageTTTOP;

	public Texture myImageTTBOTTOM;

	public Texture myImageTTC;

	public string myToolTipTittle = "tooltip title";

	public string myToolTipText = "tooltip description";

	private c_GuiCommonStyleController guistyle;

	public s_SimpleToolTips()
	{
		this.isCorrectedToolTip = true;
	}

	public virtual void Start()
	{
		// Finds the style holder by object name. showToolTip and drawToolTipGUI read styles from
		// it, so they fail if Start hasn't run.
		this.guistyle = (c_GuiCommonStyleController)GameObject.Find("_gui_styles_common").GetComponent(typeof(c_GuiCommonStyleController));
	}

	/// <summary>
	/// The two locals are named crossed and crossed back in the call, so ww ends up as the draw
	/// method's horizontal tile count (the width) and hh as its vertical count (the height). Both
	/// are counts of 16-pixel tiles, not pixels, so ww=10, hh=4 draws a 160x64 box.
	/// </summary>
	public virtual void showToolTipBackWithSize(int startX, int startY, int ww, int hh)
	{
		int myHorizontalBG = hh;
		int myVerticalBG = ww;
		this.drawToolTipGUIForBack(startX, startY, myVerticalBG, myHorizontalBG, ww, hh);
	}

	private void drawToolTipGUIForBack(int startX, int startY, int myHorizontalBG, int myVerticalBG, int ww, int hh)
	{
		Rect toolTipRect = new Rect(startX, startY, myHorizontalBG * 16, myVerticalBG * 16);
		GUI.BeginGroup(toolTipRect);
		GUI.DrawTexture(new Rect(16, 16, toolTipRect.width - 32, toolTipRect.height - 32), this.myImageTTC);
		GUI.DrawTexture(new Rect(0, 0, 16, 16), this.myImageTTCTL);
		this.generateHBG(0, myHorizontalBG, this.myImageTTTOP);
		GUI.DrawTexture(new Rect(toolTipRect.width - 16, 0, 16, 16), this.myImageTTCTR);
		this.generateVBG(0, myVerticalBG, this.myImageTTLEFT);
		this.generateVBG((int)(toolTipRect.width - 16), myVerticalBG, this.myImageTTRIGHT);
		GUI.DrawTexture(new Rect(0, toolTipRect.height - 16, 16, 16), this.myImageTTCBL);
		this.generateHBG((int)(toolTipRect.height - 16), myHorizontalBG, this.myImageTTBOTTOM);
		GUI.DrawTexture(new Rect(toolTipRect.width - 16, toolTipRect.height - 16, 16, 16), this.myImageTTCBR);
		GUI.EndGroup();
	}

	public virtual void showToolTip(int startX, int startY, int ww, string info, string infoTitle)
	{
		Rect r = GUILayoutUtility.GetRect(new GUIContent(info), this.guistyle.shop_arial_12_bold_yellow_tooltip, new GUILayoutOption[] { GUILayout.Width(ww) });
		// Adds 5 pixels of height plus extra tiles for the frame and padding. With a 200x40 text
		// rect, the height is floor(45/16)+4 = 6 tiles (96 px) and the width is floor(200/16)+3 =
		// 15 tiles (240 px).
		int myVerticalBG = (int)(Mathf.Floor((r.height + 5) / 16) + 4);
		int myHorizontalBG = (int)(Mathf.Floor(r.width / 16) + 3);
		this.drawToolTipGUI(startX, startY, myHorizontalBG, myVerticalBG, info, infoTitle, ww);
	}

	private void drawToolTipGUI(int startX, int startY, int myHorizontalBG, int myVerticalBG, string info, string infoTitle, int ww)
	{
		Rect toolTipRect = new Rect(startX, startY, myHorizontalBG * 16, myVerticalBG * 16);
		// Runs on repaint only. It lifts the box by its own height so its bottom sits at the
		// anchor, and moves it right past the object.
		if (Event.current.type == EventType.Repaint && !(this.isCorrectedToolTip))
		{
			this.toolTipY -= (int)toolTipRect.height;
			this.toolTipX += this.toolTipObjectWidth;
			toolTipRect.y = this.toolTipY;
			toolTipRect.x = this.toolTipX;
			if (!(this.toolTipY + toolTipRect.height < Screen.height - 5))
			{
				this.toolTipY = (int)(Screen.height - 5 - toolTipRect.height);
				toolTipRect.y = this.toolTipY;
			}
			// If the box runs past the right edge, it flips to the left of the object. With x =
			// 150 after the shift, an object width of 50 and a box width of 240, x becomes
			// 150-240-50 = -140, and the check below then clamps it to 5.
			if (!(this.toolTipX + toolTipRect.width < Screen.width - 5))
			{
				this.toolTipX = (int)(this.toolTipX - toolTipRect.width - this.toolTipObjectWidth);
				toolTipRect.x = this.toolTipX;
			}
			if (this.toolTipY <= 5)
			{
				this.toolTipY = 5;
				toolTipRect.y = this.toolTipY;
			}
			if (this.toolTipX <= 5)
			{
				this.toolTipX = 5;
				toolTipRect.x = this.toolTipX;
			}
			this.isCorrectedToolTip = true;
		}
		GUI.BeginGroup(toolTipRect);
		// Textures are drawn only on repaint, while GetRect and the labels run on every event,
		// because GUILayout needs the same calls in its layout and repaint passes.
		if (Event.current.type == EventType.Repaint)
		{
			GUI.DrawTexture(new Rect(16, 16, toolTipRect.width - 32, toolTipRect.height - 32), this.myImageTTC);
			GUI.DrawTexture(new Rect(0, 0, 16, 16), this.myImageTTCTL);
			this.generateHBG(0, myHorizontalBG, this.myImageTTTOP);
			GUI.DrawTexture(new Rect(toolTipRect.width - 16, 0, 16, 16), this.myImageTTCTR);
			this.generateVBG(0, myVerticalBG, this.myImageTTLEFT);
		}
		Rect rectTitle = GUILayoutUtility.GetRect(new GUIContent(infoTitle), this.guistyle.shop_arial_14_bold_yellow_tooltip);
		GUI.Label(new Rect(toolTipRect.width / 2 - rectTitle.width / 2, 15, rectTitle.width + 5, 20), infoTitle, this.guistyle.shop_arial_14_bold_yellow_tooltip);
		if (Event.current.type == EventType.Repaint)
		{
			this.generateVBG((int)(toolTipRect.width - 16), myVerticalBG, this.myImageTTRIGHT);
			GUI.DrawTexture(new Rect(0, toolTipRect.height - 16, 16, 16), this.myImageTTCBL);
			this.generateHBG((int)(toolTipRect.height - 16), myHorizontalBG, this.myImageTTBOTTOM);
			GUI.DrawTexture(new Rect(toolTipRect.width - 16, toolTipRect.height - 16, 16, 16), this.myImageTTCBR);
		}
		GUI.Label(new Rect(23, 41, (toolTipRect.width - 40) - 3, toolTipRect.height - 20), info, this.guistyle.shop_arial_12_bold_yellow_tooltip);
		GUI.EndGroup();
		// Reset on each repaint that draws the tooltip.
		if (Event.current.type == EventType.Repaint)
		{
			this.isToolTip = false;
		}
	}

	private void generateVBG(int baseX, int nums, Texture img)
	{
		// Skips the first and last cells, which the corners fill. With nums = 6 it draws cells 1
		// to 4, and with nums of 2 or less it draws nothing.
		int it = 1;
		for (; it < (nums - 1); it++)
		{
			GUI.DrawTexture(new Rect(baseX, it * 16, 16, 16), img);
		}
	}

	private void generateHBG(int baseY, int nums, Texture img)
	{
		int it = 1;
		for (; it < (nums - 1); it++)
		{
			GUI.DrawTexture(new Rect(it * 16, baseY, 16, 16), img);
		}
	}

	public virtual void Main()
	{
	}
}
