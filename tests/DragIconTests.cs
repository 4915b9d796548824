/*
 * Drag icon: the window placed at the mouse point or the first touch, kept on the screen.
 */
using UnityEngine;
using Xunit;

public class DragIconTests
{
    /// <summary>
    /// The touches are cleared first, because Input.touches is static and would otherwise carry
    /// over from earlier calls.
    /// </summary>
    static BitWindow Place(bool phone, params Vector2[] touches)
    {
        Screen.width = 800;
        Screen.height = 600;
        Application.isMobilePlatform = phone;
        Input.touches.Clear();
        foreach (Vector2 point in touches)
        {
            Touch touch = new Touch();
            touch.position = point;
            Input.touches.Add(touch);
        }
        GameObject icon = new GameObject();
        BitWindow window = icon.AddComponent<BitForm>().SingleWindow;
        window.size = new Vector2(100, 50);
        // The window starts at (1, 2), so a call that finds nothing to place it by leaves it
        // there.
        window.position = new Vector2(1, 2);
        icon.AddComponent<CSDragIconController>().InitByMousePosition();
        return window;
    }

    [Fact]
    public void MousePointPlacesTheWindowOnTheScreen()
    {
        Input.mousePosition = new Vector3(200, 500, 0);
        Assert.Equal(new Vector2(200, 100), Place(false).position);
        Input.mousePosition = new Vector3(790, 590, 0);
        Assert.Equal(new Vector2(700, 10), Place(false).position);
        Input.mousePosition = new Vector3(-30, 620, 0);
        // A y of 620 flips to 600-620=-20, and both x and y are clamped up to 0.
        Assert.Equal(new Vector2(0, 0), Place(false).position);
    }

    [Fact]
    public void FirstTouchPlacesTheWindowOnAPhone()
    {
        Input.mousePosition = new Vector3(790, 590, 0);
        // On a phone the first touch (200, 500) is used and the mouse point is ignored.
        Assert.Equal(new Vector2(200, 100), Place(true, new Vector2(200, 500), new Vector2(5, 5)).position);
        // On a phone with no touch the window keeps its starting position.
        Assert.Equal(new Vector2(1, 2), Place(true).position);
    }
}
