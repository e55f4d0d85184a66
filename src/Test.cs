/*
 * Debug component that erases all PlayerPrefs on load and shows a fixed popup text on each left
 * click.
 */
using CommandoX;
using UnityEngine;

public class Test : MonoBehaviour {
    void Awake()
    {
        PlayerPrefs.DeleteAll();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A z of 30 puts the point 30 units in front of the main camera, under the cursor.
            var pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30));
            FindObjectOfType<PopUpTextPanel>().ShowPopUpText(pos, "5100", Color.white);
        }
    }
}
