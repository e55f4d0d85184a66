/*
 * Moves a knob image to show the right stick's aim vector from Physical_JoyStick.JoyStickAim,
 * clamped to unit length and stored in input_vector_R.
 */
using UnityEngine;
using UnityEngine.UI;
public class Virtual_Joystick_R : MonoBehaviour
{
    public Vector3 input_vector_R;
    Image bg_image;
    Image joystick_image;
    void Start()
    {
        bg_image = GetComponent<Image>();
        // Requires the knob to be the first child and to carry an Image.
        joystick_image = transform.GetChild(0).GetComponent<Image>();
    }

    void Update()
    {
        // Zero input leaves both the field and the knob at their last values.
        if (Physical_JoyStick.JoyStickAim() != new Vector3(0, 0, 0))
        {
            input_vector_R = Physical_JoyStick.JoyStickAim();
            if (input_vector_R.magnitude > 1.0f)
            {
                input_vector_R = input_vector_R.normalized;
            }
            Update_Image(input_vector_R);
        }
    }
    public void Update_Image(Vector3 Input_Vector)
    {
        // x drives the horizontal offset and z the vertical one, each scaled by half the
        // background size: z = -1 on a 200-high background puts the knob 100 down.
        joystick_image.rectTransform.anchoredPosition = new Vector3((Input_Vector.x * (bg_image.rectTransform.sizeDelta.x / 2)), (Input_Vector.z * (bg_image.rectTransform.sizeDelta.y / 2)));
    }
}
