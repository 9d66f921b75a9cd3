/*
 * Shows four jackpot values counting up toward targets computed from a mission. InfoJackpot sets
 * each target and a rate covering the gap in about 15 seconds; Update advances the displayed
 * floats each frame and writes them to the labels, doing nothing until InfoJackpot has run.
 */
using UnityEngine;

public class UnionJackpot_pre : ViewBase
{
	public UILabel MiniValue;
	public UILabel MinorValue;
	public UILabel MajorValue;
	public UILabel GrandValue;
	MissionDB.MissionInfo m_myMission;
	public void InfoJackpot(MissionDB.MissionInfo tmpMission)
	{
		safeUseDB();
		m_myMission = tmpMission;
		// Target is the add part plus base times OpenRule times the last bet, e.g. 1000 + 2*10*50
		// = 2000.
		MiniBonus=m_myMission.JackPotFourAdd[0] + m_myMission.JackPotFourBase[0]*m_myMission.OpenRule*m_myMission.LastUseBet;
		MinorBonus=m_myMission.JackPotFourAdd[1] + m_myMission.JackPotFourBase[1]*m_myMission.OpenRule*m_myMission.LastUseBet;
		MajorBonus=m_myMission.JackPotFourAdd[2] + m_myMission.JackPotFourBase[2]*m_myMission.OpenRule*m_myMission.LastUseBet;
		GrandBonus=m_myMission.JackPotFourAdd[3] + m_myMission.JackPotFourBase[3]*m_myMission.OpenRule*m_myMission.LastUseBet;
		// With speed 15, a gap of 1500 gives 100 per second; a target at or below the shown value
		// snaps the display to it with zero rate.
		MiniSpeed=(MiniBonus - MiniBonusGo)/speed;
		MinorSpeed=(MinorBonus - MinorBonusGo)/speed;
		MajorSpeed=(MajorBonus - MajorBonusGo)/speed;
		GrandSpeed=(GrandBonus - GrandBonusGo)/speed;
		
		if(MiniSpeed<=0)
		{
			MiniSpeed=0;
			MiniBonusGo=MiniBonus;
		}
		
		if(MinorSpeed<=0)
		{
			MinorSpeed=0;
			MinorBonusGo=MinorBonus;
		}
		
		if(MajorSpeed<=0)
		{
			MajorSpeed=0;
			MajorBonusGo=MajorBonus;
		}
		
		if(GrandSpeed<=0)
		{
			GrandSpeed=0;
			GrandBonusGo=GrandBonus;
		}
		
		
	}
	float MiniBonusGo;
	float MinorBonusGo;
	float MajorBonusGo;
	float GrandBonusGo;
	
	long MiniBonus;
	long MinorBonus;
	long MajorBonus;
	long GrandBonus;
	
	float MiniSpeed;
	float MinorSpeed;
	float MajorSpeed;
	float GrandSpeed;
	
	float speed=15;
	void Update()
	{
		if(m_myMission!=null)
		{
			// When the gap falls below a thousandth of the rate, the display drops to half the
			// target (integer division of the long) and climbs again, so the count-up loops.
			if(MiniBonus-MiniBonusGo<MiniSpeed/1000)
			{
				MiniBonusGo=MiniBonus/2;
			}
			else
			{
				MiniBonusGo+=MiniSpeed*Time.deltaTime;
			}
			
			if(MinorBonus-MinorBonusGo<MinorSpeed/1000)
			{
				MinorBonusGo=MinorBonus/2;
			}
			else
			{
				MinorBonusGo+=MinorSpeed*Time.deltaTime;
			}
			
			if(MajorBonus-MajorBonusGo<MajorSpeed/1000)
			{
				MajorBonusGo=MajorBonus/2;
			}
			else
			{
				MajorBonusGo+=MajorSpeed*Time.deltaTime;
			}
			
			if(GrandBonus-GrandBonusGo<GrandSpeed/1000)
			{
				GrandBonusGo=GrandBonus/2;
			}
			else
			{
				GrandBonusGo+=GrandSpeed*Time.deltaTime;
			}
			MiniValue.text=MiniBonusGo.ToString("n0");
			MinorValue.text=MinorBonusGo.ToString("n0");
			MajorValue.text=MajorBonusGo.ToString("n0");
			GrandValue.text=GrandBonusGo.ToString("n0");
		}

	}
}
