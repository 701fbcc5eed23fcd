using UnityEngine;

public class FindCamera : MonoBehaviour
{
	void Start()
	{
		Camera parentCanmera = GameObject.Find("Main Camera").GetComponent<Camera>();
		GetComponent<Canvas>().worldCamera = parentCanmera;
	}
}
