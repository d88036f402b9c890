/*
 * Keeps the camera centred on the player each frame, clamped so the view stays between the minLock
 * and maxLock markers.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{   
	private GameObject player;

	[Tooltip("Minimum position for camera")] public GameObject minLock;
	[Tooltip("Maximum position for camera")] public GameObject maxLock;
	
	private float vertExtent;
	private float horzExtent;
	private Vector3 trackPlayer;
	private Vector3 camPos;
	
	private void Start()
	{
		// orthographicSize is half the view height; horzExtent is the world x of the viewport's
		// right edge, measured once at Start.
		vertExtent = Camera.main.orthographicSize;
		horzExtent = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 0.0f)).x;
		player = GameObject.FindGameObjectWithTag("Player");
	}

	private void Update()
	{
		CameraFollowPlayer();
	}
	
	private void CameraFollowPlayer()
	{
		if (player != null)
		{
			camPos = transform.position;
			trackPlayer = player.transform.position;
			
			if (trackPlayer.x > camPos.x || trackPlayer.x < camPos.x)
				camPos.x = trackPlayer.x;
			
			if (trackPlayer.y > camPos.y || trackPlayer.y < camPos.y)
				camPos.y = trackPlayer.y;

			// Example: with minLock at x 0, maxLock at x 30 and horzExtent 8, the camera's x stays
			// within 8 to 22.
			camPos.x = Mathf.Clamp(camPos.x, minLock.transform.position.x + horzExtent,  maxLock.transform.position.x - horzExtent); 
			camPos.y = Mathf.Clamp(camPos.y, minLock.transform.position.y + vertExtent, maxLock.transform.position.y - vertExtent);
			transform.position = camPos;
		}
	}
}
