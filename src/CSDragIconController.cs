/*
 * Moves the form's single window to the current touch or mouse point, then runs CheckLocation on
 * it.
 */
using UnityEngine;

/// <summary>
/// 유니티UI 드래그 아이콘 조절자
/// </summary>
public class CSDragIconController : CSToolTipController
{
	public CSDragIconController()
	{
	}
	
	/// <summary>
	/// 지정위치 계산
	/// </summary>
	public override void InitByMousePosition()
	{
		BitForm form = (BitForm)this.gameObject.GetComponent(typeof(BitForm));
		BitWindow mainwindow = form.SingleWindow;		

		if (GlobalConfig.IsSmartPhone())
		{
			if (Input.touchCount > 0)
			{
				float x = Input.GetTouch(0).position.x;
				float y = Input.GetTouch(0).position.y;
				// Unity's input y grows upward, so Screen.height - y gives a top-down y; with no
				// active touch the window stays where it was.
				mainwindow.ForceSetPosition(x, Screen.height - y);
				this.CheckLocation();
			}
		}
		else
		{
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y;
			mainwindow.ForceSetPosition(x, Screen.height - y);
			this.CheckLocation();
		}	
	}
}
