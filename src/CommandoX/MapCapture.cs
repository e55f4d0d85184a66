/*
 * A screenshot tool for map images. Pressing the capture key disables the main camera and every
 * active Canvas. It then saves a screenshot named from the scene, this object's X and Z position
 * and its camera's orthographic size. The camera and canvases are turned back on in the next
 * Update.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/Cheats/MapCapture")]
    public class MapCapture : MonoBehaviour
    {
        public string savePath = "Map/";
        /// <summary>
        /// Used as the supersize factor; 2 renders at twice the screen width and height.
        /// </summary>
        public int quality = 2;
        public KeyCode captureKeyCode = KeyCode.Alpha2;
        private bool _captured;
        private Camera _mainCamera;
        private Canvas[] _canvas;
        // Update is called once per frame
        void Update()
        {
            // Restoring waits a frame because CaptureScreenshot writes at the end of the frame;
            // restoring in the same frame would put the UI and main camera back into the shot.
            if (_captured)
            {
                if (_mainCamera)
                {
                    _mainCamera.gameObject.SetActive(true);
                }
                for (int i = 0; i < _canvas.Length; i++)
                {
                    _canvas[i].gameObject.SetActive(true);
                }

                _captured = false;
            }
            else
            {
                if (Input.GetKeyDown(captureKeyCode))
                {
                    _captured = true;
                    // Stored so that exactly this camera is re-enabled on the next frame.
                    _mainCamera = Camera.main;
                    if (_mainCamera)
                    {
                        _mainCamera.gameObject.SetActive(false);
                    }
                    // FindObjectsOfType returns only active canvases, so canvases already hidden
                    // stay hidden afterwards.
                    _canvas = FindObjectsOfType<Canvas>();
                    for (int i = 0; i < _canvas.Length; i++)
                    {
                        _canvas[i].gameObject.SetActive(false);
                    }
                    string level = SceneManager.GetActiveScene().name;
                    // Needs a Camera on this object. For example, scene Level1 with X 10, Z -3 and
                    // size 50 gives Level1____X10_Z-3_Size50.
                    string position ="____X" + transform.position.x + "_Z" + transform.position.z + "_Size" + GetComponent<Camera>().orthographicSize;

                    string path = level + position;
                    // The folder is created in the parent of the Assets folder; the screenshot
                    // path passed below is relative.
                    if (!Directory.Exists(Path.Combine(Application.dataPath, @"../") + "/" + savePath))
                    {
                        Directory.CreateDirectory(Path.Combine(Application.dataPath, @"../") + "/" + savePath);
                    }

                    ScreenCapture.CaptureScreenshot(savePath + path + ".png", quality);
                    Debug.Log(path + " Saved!");
                }
            }
        }
    }
}
