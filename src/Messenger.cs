using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Message hub with one unnamed event and named groups of listeners.
/// </summary>
public class Messenger : MonoBehaviour {

	#region 静态字段
	private static Messenger mInstance = null;

	public static Messenger Instance {
		get {
			if (mInstance != null) {
				return mInstance;
			} 
			Debug.Log("Creating Messenger Instance...");
			// Lazily found by the GameObject named "Messenger"; if none exists this throws.
			mInstance = GameObject.Find ("Messenger").GetComponent<Messenger> ();
			return mInstance;
		}
	}

	#endregion

	#region 非静态字段
	//1 通过订阅系统

	//1.1 无名称方式订阅
	private event Action<MessagePacket> _Event;

	//1.2 有组名的方式订阅
	private Dictionary<string, Action<MessagePacket>> _Events = new Dictionary<string, Action<MessagePacket>>();
	#endregion

	#region Unity Handle Method
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	#endregion

	#region 1 无名称方式订阅
	//1 通过订阅系统，进行订阅
	/// <summary>
	/// 订阅方法
	/// </summary>
	/// <param name="listener"></param>
	public void Subscribe(Action<MessagePacket> listener) {
		_Event += listener;
	}

	/// <summary>
	/// 退订
	/// </summary>
	/// <param name="listener"></param>
	public void UnSubscribe(Action<MessagePacket> listener) {
		_Event -= listener;
	}

	public void BroadCastMessageX(MessagePacket pack) {
		if (_Event != null) {
			// Listeners run in subscription order on the caller's thread.
			_Event(pack);
		}
	}

	#endregion

	#region 2 有名称方式订阅
	/// <summary>
	/// 有名称订阅
	/// </summary>
	/// <param name="GroupName">组名称</param>
	/// <param name="listener">监听</param>
	public void Subscribe(string GroupName, Action<MessagePacket> listener) {
		if (_Events.ContainsKey (GroupName)) {
			// Adding the same listener twice means it is called twice per broadcast.
			_Events[GroupName] += listener;
		} else {
			_Events.Add(GroupName, listener);
		}
	}

	/// <summary>
	/// 有名称取消订阅
	/// </summary>
	/// <param name="GroupName"></param>
	/// <param name="listener"></param>
	public void UnSubscribe(string GroupName, Action<MessagePacket> listener) {
		if (_Events.ContainsKey (GroupName)) {
			// A group whose last listener is removed is dropped, so broadcasting to it only logs.
			_Events[GroupName] -= listener;
			if (_Events[GroupName] == null) _Events.Remove(GroupName);
		}
	}

	/// <summary>
	/// 指定响应方法
	/// </summary>
	/// <param name="GroupName"></param>
	/// <param name="pack"></param>
	public void BroadCastMessageX(string GroupName, MessagePacket pack) {
		if (_Events != null) {
			if (_Events.ContainsKey(GroupName)) {
				// Unknown groups are only logged, not created.
				_Events[GroupName](pack);
			}
			else {
				Debug.Log(GroupName+" Not Found!");
			}
		}


	}
	#endregion
}

/// <summary>
/// 消息包
/// </summary>
public class MessagePacket {
	/// <summary>
	/// 事件类型
	/// </summary>
	public MessengerEventType Type;
	/// <summary>
	/// 消息内容
	/// </summary>
	public object Content;

	public MessagePacket() {
		
	}

	public MessagePacket(MessengerEventType type, object content) {
		this.Type = type;
		this.Content = content;
	}
}
