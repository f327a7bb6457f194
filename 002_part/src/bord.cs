/*
 * On Start this places the object 8 units in front of the main camera, at the bottom-left screen
 * corner for type 1 or the bottom-right for type 2; other types leave it where it is.
 */
using System;
using UnityEngine;

[Serializable]
public partial class bord : MonoBehaviour
{
	public int type;
	private Camera cam;

	public virtual void Start()
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		if (type == 1)
		{
			transform.position = cam.ScreenToWorldPoint(new Vector3(0f, 0f, 8f));
			return;
		}
		if (type == 2)
		{
			transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 8f));
			return;
		}
	}

	public virtual void Main()
	{
	}
}
