/*
 * Declares one-argument callback delegates for object, float, int and bool values, plus scene and
 * resolution-level enums.
 */
using UnityEngine;
using LuaInterface;
using System.Timers;

public delegate void OnEventObject(object par);
public delegate void OnEventFloat(float par);
public delegate void OnEventInt(int par);
public delegate void OnEventBoolean(bool par);

public enum enum_Scene {
	Home,
	Battle
}

public enum ResolutionType
{
	Low,
	Medium,
	High,
	Max,
};
