/*
 * Platform codes; IOS_91 takes the implicit value 2, after IOS.
 */
using UnityEngine;

public enum VERSION_TYPE
{
	EDITOR = 0,
	IOS = 1,
	IOS_91,
	ANDROID = 3,
}
