/*
 * Mirrors Unity log output into outLog.txt and uploads the recent tail to a server after an
 * exception or on request. HandleLog queues messages in a static list that Update appends to the
 * file; an exception sets the NeedSendOutLog preference and calls SendDebugBefore, which stops
 * capture, flushes the queue and posts the last 300 lines. SendDebug_CallBack reads the server
 * status, and on "success" SendEnd deletes the file and preference and destroys this component.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

public class OutLog : ViewBase {
	public static OutLog Instance = null;  
	string outpath;
	static List<string> mLines = new List<string>();  
	static List<string> mWriteTxt = new List<string>();
	SendEmailJarHandle sendEmailJarHandle;
	int maxRow=700;
	/// <summary>
	/// DateTime ticks of 100 ns, so 50,000,000 is 5 seconds.
	/// </summary>
	float m_TimeOutWait = 50000000;		//网络连接超时时间
	XmlDocument m_xmlDoc= new XmlDocument();		//解析XML用
	string HasSendBack="faild";

	public void AddLogCallback()
	{
		// Capture starts only when no upload is pending.
		if(!PlayerPrefs.HasKey("NeedSendOutLog"))
		{
			long lTime=System.DateTime.Now.Ticks;
			System.DateTime myDT=new System.DateTime(lTime);
			Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
			Debug.Log("BeginLog_"+myDT.ToString());
		}
	}
	public void RemoveLogCallback()
	{
		Application.RegisterLogCallback(null);
	}
	void Start()
	{
		Instance = this;
		outpath = Application.persistentDataPath + "/outLog.txt"; 
		// With no file there is nothing to resend, so any old flag is dropped and an empty file
		// created; an existing file with the flag set is sent now.
		if (!File.Exists(outpath)) 
		{
			if (PlayerPrefs.HasKey("NeedSendOutLog"))
			{
				PlayerPrefs.DeleteKey("NeedSendOutLog");
			}
			File.Create(outpath).Close();
		}
		else
		{
			if(PlayerPrefs.HasKey("NeedSendOutLog"))
			{
				SendDebugBefore(false);
			}
		}

		AddLogCallback();
	}


	void Update()
	{
	
		if (mWriteTxt.Count > 0) 
		{
			// Copying to an array allows removal from the queue inside the loop; each line reopens
			// the file in append mode as UTF-8.
			string[] temp = mWriteTxt.ToArray();
			foreach (string t in temp)
			{
				using (StreamWriter sw = new StreamWriter(outpath, true, Encoding.UTF8)) 
				{
					sw.WriteLine(t);
				}
				mWriteTxt.Remove(t);
			}
		}
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
		CheckMaxRow();
		mWriteTxt.Add(logString);
		if (type == LogType.Exception)
		{
			PlayerPrefs.SetString("NeedSendOutLog","1");
			mWriteTxt.Add(stackTrace);
			SendDebugBefore(false);
		}
	}

	void CheckMaxRow()
	{
		string[] strs = File.ReadAllLines(outpath);

		if(strs.Length>=maxRow)
		{
			// Keeps lines from index maxRow/2 on: with 700 lines the first 350 are dropped.
			File.WriteAllText(outpath, string.Join(Environment.NewLine, strs, maxRow/2, strs.Length - maxRow/2));
		}
	}


	string GetLastAnyLine(int line)
	{
		string anyLine=string.Empty;
		List<string> strList=new List<string>();

		using (StreamReader sr = new StreamReader(outpath, Encoding.UTF8)) 
		{
			while(!sr.EndOfStream)
			{
				strList.Add(sr.ReadLine());
				// Sliding window: once more than line entries are held, the oldest goes, so only
				// the trailing lines remain.
				if(strList.Count>line)
				{
					strList.RemoveAt(0);
				}
			}
		}
		for(int i=0;i<strList.Count;i++)
		{
			anyLine=anyLine+strList[i]+Environment.NewLine;
		}
		return anyLine+strList[strList.Count-1];
	}
	public void SendDebugBefore(bool initiative,SendEmailJarHandle tmpHandle=null)
	{
		sendEmailJarHandle=tmpHandle;
		// Capture stops so later logging does not re-enter HandleLog, then Update flushes the
		// queue so the tail read includes it.
		RemoveLogCallback();
		Update();
		string result=null;
		if(initiative)
		{
			result="Initiative:"+Environment.NewLine+GetLastAnyLine(300);
		}
		else
		{
			result="Error:"+Environment.NewLine+GetLastAnyLine(300);
		}
		Debug.Log(result);
		result=WWW.EscapeURL(result);
		
		SendDebugSystem(result);

	}
	void SendDebugSystem(string debugStr)
	{
		string tmpCheckVer=m_ControlMgr.m_PhoneHelper.CheckVerAdd;
		NetManager.RequestCallbackStringTable myCallback=new NetManager.RequestCallbackStringTable(SendDebug_CallBack);	//网络回调
		Hashtable Param=new Hashtable(); 
		Param.Add("log",debugStr);
		
		// The endpoint is the CheckVerAdd URL with its last 8 characters replaced by "debug".
		StartCoroutine(PostInfo(tmpCheckVer.Remove(tmpCheckVer.Length - 8,8) + "debug", Param, myCallback));
	}
	IEnumerator PostInfo(string url, Hashtable Parameter , NetManager.RequestCallbackStringTable callBackFun)
	{
		WWWForm par = new WWWForm();
		if (Parameter != null)
		{
			foreach (DictionaryEntry de in Parameter)
			{
				par.AddField(de.Key.ToString(), de.Value.ToString());
			}
		}
		par.AddField ("uuid", m_ControlMgr.m_PhoneHelper.F_GetUUID());
		par.AddField ("id", m_ControlMgr.m_DBMgr.m_LvDB.V_UserId);
		par.AddField ("gameId", m_ControlMgr.m_PhoneHelper.V_GameId);
		long starttime = System.DateTime.Now.Ticks;
		using (WWW PostUrl = new WWW(url, par))
		{
			yield return StartCoroutine(IsNetTimeOut( PostUrl , starttime , callBackFun,true ));
			// On success the callback gets the response body; on error the empty "<root></root>",
			// which SendDebug_CallBack treats as no reply.
			if (PostUrl.error==null)
			{
				if (callBackFun != null) 
				{
					callBackFun(PostUrl.text);
					callBackFun = null;
				}
			} 
			
			else
			{
				if (callBackFun != null) 
				{
					callBackFun("<root></root>");
					callBackFun = null;
					Debug.Log(PostUrl.error);
				}
			}
		}
	}
	/// <summary>
	/// 进行WWW初始化,并判断是否网络
	/// </summary>
	/// <param name="NetRequest"></param>
	/// <param name="startTime"></param>
	/// <returns></returns>
	IEnumerator IsNetTimeOut (WWW NetRequest ,long startTime , NetManager.RequestCallbackStringTable callBackFun,bool NetLostAlert=true)
	{
		while(!NetRequest.isDone)
		{
			//网络连接超时处理
			yield return new WaitForSeconds(0.5f);
			// Polled every half second; past the timeout the callback gets the empty root and
			// waiting ends.
			if(System.DateTime.Now.Ticks - startTime >= m_TimeOutWait)
			{
				if (callBackFun != null) 
				{
					callBackFun("<root></root>");
					callBackFun = null;
				}
				break;
			}
		}
		yield return NetRequest;
	}
	void SendDebug_CallBack(string xml)
	{
		if ((xml != "<root></root>" )) 
		{
			//解析XML
			m_xmlDoc.XmlResolver = null;
			m_xmlDoc.LoadXml (xml);
			//服务器返回数据
			XmlNodeList xmlNodeSer = m_xmlDoc.SelectNodes ("root/result");
			if (xmlNodeSer != null && xmlNodeSer.Count > 0) {
				// The status attribute of the first root/result node decides in SendEnd whether
				// the upload counts.
				HasSendBack=xmlNodeSer [0].Attributes ["status"].Value;
				SendEnd();
			}

		}
		// The handler given to SendDebugBefore runs once whatever the reply, then is cleared.
		if(sendEmailJarHandle!=null)
		{
			sendEmailJarHandle();
			sendEmailJarHandle=null;
			Debug.Log("openSendEmailJar");
		}
	}
	void SendEnd()
	{
		Debug.Log("sendback:"+HasSendBack);
		// Any status but "success" leaves flag and file, so Start resends next run.
		if(HasSendBack=="success")
		{
			if (PlayerPrefs.HasKey("NeedSendOutLog"))
			{
				PlayerPrefs.DeleteKey("NeedSendOutLog");
			}
			if (File.Exists(outpath))
			{
				File.Delete(outpath);
			}
			Instance=null;
			m_ControlMgr.m_DBMgr.OutLogOpen=false;
			Destroy(this);
		}
	}
	
	/// <summary>
	/// Deletes the out log txt.
	/// </summary>
	public void DeleteOutLogTxt()
	{
		if (File.Exists(outpath))
		{
			File.Delete(outpath);
		}
	}
	
	
}
