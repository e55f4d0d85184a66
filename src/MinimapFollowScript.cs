using CoverShooter;
using UnityEngine;

public class MinimapFollowScript : MonoBehaviour
{
	public GameObject player;
	public CharacterHealth characterHealth;

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{

		// Keeps its own height and follows only the player's x and z.
		transform.position = new Vector3(player.transform.position.x, gameObject.transform.position.y, player.transform.position.z);
		
		// Only non-player targets are destroyed on death; the player's marker stays.
		if(player.tag != "Player")
		{
			if(characterHealth._isDead == true)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
