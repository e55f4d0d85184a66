/*
 * Waits _splashTime seconds after the object starts, then loads the scene named Main.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace CommandoX
{
	[AddComponentMenu ("CommandoX/Splash")]
	public class Splash : MonoBehaviour {
		[SerializeField] float _splashTime = 5.0f;

        IEnumerator Start ()
        {
            yield return new WaitForSeconds(_splashTime);
            SceneManager.LoadScene ("Main");
        }
    }
}
