/*
 * Declares UI direction, badge and item data types, and the receiver, method name and argument
 * record tweens use for finish messages.
 */
using UnityEngine;
using System.Timers;
using LuaInterface;


public enum UI_Enum_Direction
{
	Horizontal,
	Vertical
}
public enum enum_Badges
{
	Reimu,
	Marisa,				
	Alice,				
	Remilia,			
	Sakuya,			
	Cirno,		
	Sanae,		
	Yuyuko,			
	Yukari,
}

public struct struct_Badges {	
	public int ID;
	public string Name;
	public bool isGet;
	public int Value;
}
public struct Struct_Item {
	public int ID;
	public string Name;
	public string Info;
	public string SpriteName;
	public bool isGet;
	public int Amount;
}

/// <summary>
/// Unlike the tweens' single receiver, a null m_par is sent as is, not replaced by the sender.
/// </summary>
public struct UI_Struct_ButtonMessage{
	public GameObject m_eventReceiver;
	public string m_callWhenFinished;
	public System.Object m_par;

}
