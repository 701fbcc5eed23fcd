/*
 * On start, points this object's Canvas at the camera on the object named Main Camera.
 */
using UnityEngine;

public class FindCamera : MonoBehaviour
{
	void Start()
	{
		Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		GetComponent<Canvas>().worldCamera = mainCamera;
	}
}
