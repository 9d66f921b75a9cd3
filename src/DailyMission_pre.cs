/*
 * Fills one row of the daily task list from the settings entry at an index and forwards its
 * buttons to the parent's DailyTasks_pre. F_InitDailyMission must run before any click, since it
 * sets the index and parent the handlers use.
 */
using UnityEngine;

public class DailyMission_pre : ViewBase {
	public UILabel Describe;
	public UISprite Icon;
	public UISlider Progress;
	public UILabel ProgressLable;
	public UILabel REWARD1;
	public UILabel REWARD2;
	public UISprite STARTButton;
	public GameObject HasCollectState;
	public GameObject FinshedState;
	public GameObject WorkingState;
	GameObject FatherObj=null;
	SettingDB.DailyTasks DailyTask=new SettingDB.DailyTasks();
	int index;
	public void F_InitDailyMission(int tmpIndex,GameObject tmpFather)
	{
		index=tmpIndex;
		FatherObj=tmpFather;
		DailyTask=m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index];
		Describe.text=DailyTask.contentTask;
		// Finished over target as a float, e.g. 3 of 5 gives 0.6; any nonzero progress switches
		// the start button to its continue sprite.
		Progress.sliderValue=(float)DailyTask.finishTask/DailyTask.targetTask;
		if(Progress.sliderValue!=0)
		{
			STARTButton.spriteName="Continue1";
		}
		ProgressLable.text=DailyTask.finishTask.ToString()+"/"+DailyTask.targetTask.ToString();
		REWARD1.text="REWARD $ "+DailyTask.bonusTask.ToString("n0");
		REWARD2.text="REWARD $ "+DailyTask.bonusTask.ToString("n0");

		// Flags are the strings "true"/"false": finished and uncollected shows the finished state,
		// finished and collected the collected state, anything else the working state.
		if(DailyTask.isFinishTask=="true"&&DailyTask.isCollectTask=="false")
		{
			FinshedState.SetActive(true);
		}
		else if(DailyTask.isFinishTask=="true"&&DailyTask.isCollectTask=="true")
		{
			HasCollectState.SetActive(true);
		}
		else
		{
			WorkingState.SetActive(true);
		}
		// z of -10 and unit scale are forced, whatever the row was instantiated with.
		this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-10);
		this.transform.localScale=Vector3.one;
	}
	void OnClickStart()
	{
		if(FatherObj!=null)
		{
			FatherObj.GetComponent<DailyTasks_pre>().F_ClosedAlert();
		}
	}
	void OnClickCollect()
	{
		if(FatherObj!=null)
		{
			FatherObj.GetComponent<DailyTasks_pre>().OnClickCollect(index);
		}
		// The row switches to collected right after notifying the parent, without waiting for any
		// result.
		FinshedState.SetActive(false);
		HasCollectState.SetActive(true);
	}
}
