/*
 * Reads the left and right stick axes and one button from Unity's legacy Input manager, clamping
 * each axis to the range -1 to 1. JoyStickMovement and JoyStickAim pack a stick into a Vector3
 * with the vertical axis in both y and z, so a caller can use whichever plane it needs.
 */
using UnityEngine;

public static class Physical_JoyStick
{
    public static float Horizontal_Mov_L()
    {
        var horizontal = 0f;
        horizontal += Input.GetAxis("LJ_Horizontal");

        return Mathf.Clamp(horizontal, -1f, 1f);
    }

    public static float Vertical_Mov_L()
    {
        var vertical = 0f;
        vertical += Input.GetAxis("LJ_Vertical");

        return Mathf.Clamp(vertical, -1f, 1f);
    }

    public static Vector3 JoyStickMovement()
    {
        return new Vector3(Horizontal_Mov_L(), Vertical_Mov_L(), Vertical_Mov_L());
    }


    public static float Horizontal_Mov_R()
    {
        var horizontal = 0f;
        horizontal += Input.GetAxis("RJ_Horizontal");

        return Mathf.Clamp(horizontal, -1f, 1f);
    }

    public static float Vertical_Mov_R()
    {
        var vertical = 0f;
        vertical += Input.GetAxis("RJ_Vertical");

        return Mathf.Clamp(vertical, -1f, 1f);
    }

    public static Vector3 JoyStickAim()
    {
        return new Vector3(Horizontal_Mov_R(), Vertical_Mov_R(), Vertical_Mov_R());
    }

    public static bool AButton()
    {
        // True only on the frame the button goes down, not while it is held.
        return Input.GetButtonDown("J_AButton");
    }
}
