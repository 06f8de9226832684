/*
 * Plain data holders for game logic: byte and int coordinate pairs, a key/data string pair, and a
 * push record whose constructors fill its public fields directly.
 */
using System;
using UnityEngine;

//
//	所有游戏逻辑数据定义
//
public class CBytePair
{
	public byte	x;
	public byte	y;
}

public class CIntPair
{
	public int x;
	public int y;
}

public class JSONDATA
{
	public string key;
	public string data;

	public JSONDATA(string k, string d)
	{
		key		= k;
		data	= d;
	}
}

public class PUSH_DATA
{
	public PUSH_TYPE Type;
	public int Unique;
	public int Sec;
	public int Level;
	public string Name;

	public PUSH_DATA(PUSH_TYPE type, int unique, int sec, int level, string name)
	{
		Type	= type;
		Unique = unique;
		Sec = sec;
		Level = level;
		Name = name;
	}

	/// <summary>
	/// Sets only Type and Sec, so Unique and Level stay 0 and Name stays null.
	/// </summary>
	public PUSH_DATA(PUSH_TYPE type, int sec)
	{
		Type	= type;
		Sec = sec;
	}
}
