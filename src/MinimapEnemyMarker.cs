using UnityEngine;

public class MinimapEnemyMarker : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
			// Needs at least four children, or GetChild(3) throws.
			gameObject.transform.GetChild(3).GetComponent<Transform>().gameObject.layer = 10;
	}		

	// Update is called once per frame
	void Update()
	{
		
	}
}
