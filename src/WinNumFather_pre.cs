/*
 * Pops up the win amount. PlayAnim runs the position, scale and color tweens forward and shows an
 * effect. Update reverses them once the label reads "$" plus the last win with separators, and
 * StartSpin reverses them at once.
 */
using UnityEngine;

public class WinNumFather_pre : ViewBase, EventHandler {
	
	public UILabel WinNumLable;
	
	public GameObject EffObj;
	
	/// <summary>
	/// Prevents Update from reversing the tweens again every frame after it has already stopped
	/// them.
	/// </summary>
	bool isPlay = false;
	
	private void Start(){
		RegisterEventHandle(EM_GAMEEVENT.StartSpin,this);
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2){
		if(EventId == EM_GAMEEVENT.StartSpin){
			isPlay = false;
			StopWinNumAnim();
		}
	}


	public void PlayAnim(){
		GetComponent<TweenPosition>().Play(true);
		GetComponent<TweenScale>().Play(true);
		WinNumLable.gameObject.GetComponent<TweenColor>().Play(true);
		isPlay = true;
		EffObj.SetActive(true);
	}
	
	private void Update(){
		if(WinNumLable.text == "$"+m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin.ToString("n0") && isPlay){
			isPlay = false;
			StopWinNumAnim();
		}
	}
	
	
	public void StopWinNumAnim(){
		GetComponent<TweenPosition>().Play(false);
		GetComponent<TweenScale>().Play(false);
		WinNumLable.gameObject.GetComponent<TweenColor>().Play(false);
		EffObj.SetActive(false);
	}
}
