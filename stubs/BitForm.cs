/*
 * A plain stand-in for the GUI toolkit's form and window, which are not rebuilt here: a form holds
 * one window, and a window has a top-left position (y top-down) and a size.
 */
using UnityEngine;

public class BitForm : MonoBehaviour
{
    public BitWindow SingleWindow = new BitWindow();
}

public class BitWindow
{
    public Vector2 position;
    public Vector2 size;                       //!< 폼 레이아웃이 정한다

    public void ForceSetPosition(float x, float y)
    {
        position = new Vector2(x, y);
    }
}
