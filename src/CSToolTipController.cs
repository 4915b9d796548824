/*
 * Base of the controllers that place a form's window at the pointer: subclasses place it, and
 * CheckLocation pulls it back inside the screen where it sticks out past an edge.
 */
using System;
using UnityEngine;

/// <summary>
/// 툴팁 위치 조절자
/// </summary>
public abstract class CSToolTipController : MonoBehaviour
{
    //! 지정위치 계산
    public abstract void InitByMousePosition();

    //! 화면 밖으로 나간 창을 안으로
    public void CheckLocation()
    {
        BitWindow window = ((BitForm)this.gameObject.GetComponent(typeof(BitForm))).SingleWindow;
        float x = Math.Max(0, Math.Min(window.position.x, Screen.width - window.size.x));
        float y = Math.Max(0, Math.Min(window.position.y, Screen.height - window.size.y));
        window.ForceSetPosition(x, y);
    }
}
