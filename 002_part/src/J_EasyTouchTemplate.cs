/*
 * Empty MonoBehaviour; its only method, Main, has no body.
 */
using System;
using UnityEngine;

[Serializable]
public class J_EasyTouchTemplate : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
