/*
 * Keeps an ordered list of handlers for each event id and dispatches each SendEvent to them in
 * registration order. It drops every registration when a new scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {

	private Dictionary<int, List<EventHandler>> m_EventList = new Dictionary<int, List<EventHandler>>();

	// Use this for initialization
	void Start () {
	
	}

	void OnLevelWasLoaded( int level ) {
		CleanAllHandle();
	}

	/// <summary>
	/// Returns false for a null handler or one already registered for this id, so each handler
	/// appears at most once per event.
	/// </summary>
	public bool RegisterEvent(EM_GAMEEVENT eventId, EventHandler obj) {
		if (obj == null) {
			Debug.Log("Register obj is null");
			return false;
		}
		
		int evId = (int)eventId;
		if (m_EventList.ContainsKey(evId)) {
			if (FindSameObj(evId, obj) == -1) {
				m_EventList[evId].Add(obj);
			} else {
				Debuger.Log("插入已经拥有的事件,event id = " + evId);
				return false;
			}
		} else {
			m_EventList.Add( evId, new List<EventHandler>() );
			m_EventList[evId].Add(obj);
		}
		return true;
	}
	
	public bool UnregisterEvent(EM_GAMEEVENT eventId, EventHandler obj) {
		if (obj == null) {
			return false;
		}
		
		int evId = (int)eventId;
		if (m_EventList.ContainsKey(evId)) {
			int findId = FindSameObj(evId, obj);
			if (findId == -1) {
				return false;
			} else {
				m_EventList[evId].RemoveAt(findId);
			}
			return true;
		}
		return false;
	}

	public bool UnregisterObjForAllEvent(EventHandler obj) {
		if (obj == null) {
			return false;
		}

		foreach(KeyValuePair<int, List<EventHandler>> kp in m_EventList) {
			for (int i = 0; i < kp.Value.Count; ++i) {
				if (kp.Value[i] == obj) {
					kp.Value.Remove( kp.Value[i] );
				}
			}
		}
		return true;
	}

	public void SendEvent(EM_GAMEEVENT eventId, string Parameter1 = null, string Parameter2 = null) {
		Debuger.LogWarning("SendEvent:" + eventId);
		int evId = (int)eventId;
		if (m_EventList.ContainsKey(evId)) {
			for (int i = 0; i < m_EventList[evId].Count; ++i) {

				EventHandler handler = m_EventList[evId][i];
				handler.HandleEventMsg(eventId, Parameter1, Parameter2 );
				// If the handler unregistered itself, the list shifted left, so stepping i back
				// keeps the next handler from being skipped. Example: with [A, B], A removes
				// itself, i goes back to -1 and then to 0, so B still runs.
				if (i < m_EventList[evId].Count && m_EventList[evId][i] != handler) {
					--i;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first index holding s by ==, or -1; callers check first that the key exists.
	/// </summary>
	private int FindSameObj(int evId, EventHandler s) {
		for (int i = 0; i < m_EventList[evId].Count; ++i) {
			if (m_EventList[evId][i] == s) {
				return i;
			}
		}
		return -1;
	}	
	/// <summary>
	/// 清空所有事件
	/// </summary>
	void CleanAllHandle(){
		foreach(KeyValuePair<int, List<EventHandler>> kp in m_EventList) {
			kp.Value.Clear();
		}
		m_EventList.Clear();
	}
}
