/*
 * Keeps an in-memory list of internal log strings and builds game and platform log records for
 * upload. A single lazily created instance holds the string list and a tracking ID made at
 * construction. AddInternalLog, DeleteAllInternalLog and GetInternalLogList all work on that list.
 * SendGameLog and SendPlatformLog copy the caller's data and wrap it in a dictionary of fixed I_
 * keys, filled from NMConfiguration, NMSession and the current clock. They then hand the result to
 * NMLogDataQueueManager.Instance.AddGameLogData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

#region cs file comment
/*
 
 Class Func : 게임 로그를 컨트롤 하는 클래스. 게임로그 기록 / SDK로그 , 플랫폼로그 Import 기능
*/
#endregion cs file comment
public class NMLogManager 
{
	private NMLogManager()
	{
		// A GUID without hyphens is 32 hex characters; it is made once per instance, so every
		// record from this instance carries the same I_TID.
		trackingID = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
		internalLogList = new List<string>();
	}

	#region public function
	public static NMLogManager Instance 
	{
		get
		{
			// Created on first access; later accesses return the same object.
			if (instance == null) 
			{
				instance = new NMLogManager();
			}
			return instance;
		}
	}
	#endregion
	
	/// <summary>
	/// Gets the internal loging.
	/// </summary>
	/// <value>The internal log list.</value>
	public List<string> InternalLogList
	{
		get
		{
			return internalLogList;
		}
	}
	
	#region public function
	/// <summary>
	/// Adds the internal log.
	/// </summary>
	/// <param name="log">Log Data.</param>
	public void AddInternalLog(string log)
	{
		internalLogList.Add(log);
	}

	/// <summary>
	/// Deletes all internal log.
	/// </summary>
	public void DeleteAllInternalLog()
	{
		internalLogList.Clear();
	}
	
	/// <summary>
	/// Gets the internal log list.
	/// </summary>
	/// <returns>The internal log list.</returns>
	public string GetInternalLogList()
	{
		// Starting from null means an empty list returns null, not an empty string.
		string strLogList = null;
		
		for(int i=0; i<internalLogList.Count; i++)
		{
            if( strLogList == null )
            {
				strLogList = internalLogList[i];
            }
            else
            {
                // Entries are joined with a newline, so a, b, c becomes "a\nb\nc" with no trailing
                // newline.
                strLogList = strLogList + "\n" + internalLogList[i];
            }
		}
		return strLogList;
	}
	
	/// <summary>
	/// Send the Game log.
	/// </summary>
	/// <param name="logID">Log I.</param>
	/// <param name="detailID">Detail I.</param>
	/// <param name="pcSeq">PCSeq.</param>
	/// <param name="logDataDic">Log data dictionary.</param>
	public void SendGameLog(int logID, int detailID, string pcSeq, Dictionary<string,object> logDataDic)
	{
        // A null dictionary is replaced by an empty one, so I_LogDes is always a dictionary.
        if( logDataDic == null )
        {
            logDataDic = new Dictionary<string, object>();
        }
        
		// Copying the dictionary keeps later changes to the caller's dictionary out of the queued
		// record; the values themselves are shared, not copied.
		var logDataDicParm = new Dictionary<string, object>(logDataDic);
		
		var logDic = new Dictionary<string, object>();
		logDic.Add("I_LogId",logID);
		logDic.Add("I_LogDetailId",detailID);
		logDic.Add("I_PCSeq",pcSeq);
		
		logDic.Add("I_GameCode",NMConfiguration.GetGameCode());
		logDic.Add("I_LogDes",logDataDicParm);
		
		logDic.Add("I_PID",NMSession.GetInstance().GetPlayerID());
		logDic.Add("I_CountryCD",NMSession.GetInstance().GetCountryCode());
		logDic.Add("I_GameVersion",string.Empty);
		// Stores the NMLanguage enum value itself, not a cast to int.
		logDic.Add("I_LanguageCD",NMConfiguration.GetLanguage());
		logDic.Add("I_OS",2);
		logDic.Add("I_DeviceOSVersion",string.Empty);
		logDic.Add("I_DeviceModel",string.Empty);
		// The "zzz" format gives the local UTC offset with sign, hours and minutes, for example
		// +09:00.
		string timeZone = DateTime.Now.ToString("zzz");
		logDic.Add("I_TimeZone",timeZone);
		logDic.Add("I_SDKVersion",NMConfiguration.GetSDKVersion());
		logDic.Add("I_ChannelType",1);
		logDic.Add("I_TID",trackingID);
		
		// Local time with a colon also before the milliseconds, for example 13:05:42:007 as the
		// time part.
		string today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
		logDic.Add("I_Now",today);
		
		NMLogDataQueueManager.Instance.AddGameLogData(logDic);
	}
	
	/// <summary>
	/// Import the Platform log.
	/// </summary>
	/// <param name="logID">Log I.</param>
	/// <param name="detailID">Detail I.</param>
	/// <param name="logDataDic">Log data dictionary.</param>
	public void SendPlatformLog(int logID, int detailID, Dictionary<string,object> logDataDic)
	{
        if( logDataDic == null )
        {
            logDataDic = new Dictionary<string, object>();
        }
        
		var logDataDicParm = new Dictionary<string, object>(logDataDic);
		
		var logDic = new Dictionary<string, object>();
		logDic.Add("I_LogId",logID);
		logDic.Add("I_LogDetailId",detailID);
		// Platform records fix I_PCSeq to the int 0 and I_GameCode to a literal instead of the
		// configured game code; every other field matches SendGameLog.
		logDic.Add("I_PCSeq",0);
		
		logDic.Add("I_GameCode","dravelio");
		logDic.Add("I_LogDes",logDataDicParm);
		
		logDic.Add("I_PID",NMSession.GetInstance().GetPlayerID());
		logDic.Add("I_CountryCD",NMSession.GetInstance().GetCountryCode());
		logDic.Add("I_GameVersion",string.Empty);
		logDic.Add("I_LanguageCD",NMConfiguration.GetLanguage());
		logDic.Add("I_OS",2);
		logDic.Add("I_DeviceOSVersion",string.Empty);
		logDic.Add("I_DeviceModel",string.Empty);
		string timeZone = DateTime.Now.ToString("zzz");
		logDic.Add("I_TimeZone",timeZone);
		logDic.Add("I_SDKVersion",NMConfiguration.GetSDKVersion());
		logDic.Add("I_ChannelType",1);
		logDic.Add("I_TID",trackingID);
		
		string today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
		logDic.Add("I_Now",today);
		
		NMLogDataQueueManager.Instance.AddGameLogData(logDic);
	}
	#endregion

	#region members
	private static NMLogManager instance;
	private string trackingID;
	private List<string> internalLogList;
	#endregion
}
