/*
 * Shows a debug text overlay: HUDFPS measures frame rate over half-second intervals and posts it,
 * colored by speed, into UIDebugInfo's static key/value table, and UIDebugInfo adds device and app
 * status lines. Because the table and ShowInfo/HideInfo are static, any code can post or remove
 * entries even when no window exists. ShowWindow loads the window and HideWindow destroys it, and
 * while it lives it rebuilds its label from the whole table every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using engine.unity;
using engine.controllers;
using engine.system;


public class HUDFPS : MonoBehaviour
{
	// FPS accumulated over the interval
	private float accum  = 0.0f;
	
	// Frames drawn over the interval
	private int frames = 0;
	
	// Left time for current interval
	private float	timeleft;
	
	// Color for current FPS
	private Color curColor;
	
	// Refresh time
	public float updateInterval = 0.5f;
	
	void Start()
	{
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		
		timeleft -= Time.deltaTime;
		// Adds this frame's instantaneous rate, scaled by timeScale; dividing by frames gives the
		// mean, e.g. 30 frames of 1/60 s at timeScale 1 sum to 1800, shown as 60.0.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update FPS
		if( timeleft <= 0.0 ) 
		{
			float fpsf = accum/frames;
			string fps = string.Format("{0:F1}", fpsf);
			// Below 10 is red, 10 up to 30 yellow, 30 and above green.
			if(fpsf < 10)
				curColor = Color.red;
			else    if(fpsf < 30)
				curColor = Color.yellow;
			else 
				curColor = Color.green; 
			UIDebugInfo.ShowInfo(UIDebugInfo.keyFPS, fps, curColor);

			
			// Interval
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}

/// <summary>
/// Контролирует показ debug инфо
/// </summary>
public class UIDebugInfo : MonoBehaviour
{		
	public const string keyFPS = "FPS";
	public const string keyCompass = "COMPAS";
	public const string keyPath = "PATH";
	public const string keyDeviceInfo = "DEVICEINFO";
	public const string keyAppInfo = "APPINFO";
	public const string keyChumadan = "CH";
	public const string keyMapPoints = "MAPPOINTS";

	public UILabel lbInfo; //текст для показа инфо
	private string msgInfo;
	
	private static UIDebugInfo _instance = null;
	public static UIDebugInfo Get
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{			
		// Seeds the FPS line and records screen size, CPU and memory once; the size is not
		// refreshed later.
		ShowInfo(keyFPS, "0");
		int cpus = SystemInfo.processorCount;
		int cpuf = SystemInfo.processorFrequency;
		int memorySize = SystemInfo.systemMemorySize;
		ShowInfo(keyDeviceInfo, string.Format("WXH:{0}x{1}; CPUS:{2}; CPUFrq:{3}; MEM:{4}", 
		                                      Screen.width, Screen.height, cpus, cpuf, memorySize));
	}		
	
	void Update()
	{
		//общая инфо
		UpdateCommonInfo();

		//индикация
		if(lbInfo != null)
		{
			msgInfo = string.Empty;
			if(allInfo.Count>0)
			{
				bool needNewline = false;
				foreach(KeyValuePair<string, DebugInfoParametre> kvp in allInfo)
				{
					// Each entry is prepended, so the label lists entries in reverse enumeration
					// order; the first entry gets no trailing newline and every later one ends
					// with one. An empty value drops the " : " separator, and "[-]" closes the
					// NGUI color markup.
					msgInfo = kvp.Value.strColor + kvp.Key + (string.IsNullOrEmpty(kvp.Value.value) ? string.Empty : " : ") + kvp.Value.value + "[-]"+ (needNewline ? "\n" : string.Empty) + msgInfo;
					needNewline = true;
				}
			}
			lbInfo.text = msgInfo;
		}
	}
	
	void OnDestroy()
	{
	}
	
	void UpdateCommonInfo()
	{
		// Runs every frame and reads the player, connectivity and device singletons, so all of
		// them must exist while the window is alive.
		string inputBlocked = MonoSingleton<MapUnitsController>.Get.MyPlayer.GetComponent<PlayerComponents>().playerControlController.SharedData.isInputBlockProcess ? "1" : "0";
		string online = engine.unity.MonoSingleton<CheckInternetConnectionController>.Get.IsOnline ? "1" : "0";
		ShowInfo(keyAppInfo, string.Format("V:{0}.{1}.{2}; D:{3}; DS:{4}; LOW:{5}; GPS Block:{6}; Net:{7}", 1, 13, 129, AppVersion.DeployVersion, string.Join(";", AppVersion.DeployVersions), ISystemInfo.Get.IsLowDevice ? "1" : "0", inputBlocked, online));
	}
	
	#region information display
	
	public static void ShowInfo(string _key, string _value)
	{
		ShowInfo(_key, _value, Color.white);
	}
	
	public static void ShowInfo(string _key, string _value, Color _color)
	{
		// An existing key keeps its place and gets a new value and color; a new key is added.
		if(allInfo.ContainsKey(_key))
		{
			allInfo[_key].value = _value;
			allInfo[_key].SetColor(_color);
			
		}else
			allInfo.Add(_key, new DebugInfoParametre(_value, _color));				
	}
	
	public static void HideInfo(string _key)
	{
		if(allInfo.ContainsKey(_key))
		{
			allInfo.Remove(_key);
		}
	}
	
	private static Dictionary<string, DebugInfoParametre> allInfo = new Dictionary<string, DebugInfoParametre>();
	#endregion
	
	#region window controls
	
	public static bool useDebugInfo = true;
	
	public static void ShowWindow()
	{
		if(!useDebugInfo)
			return;
		if(_instance == null)
		{	
			_instance = ScreenController.Get.LoadUI("UIDebugInfo", true).GetComponent<UIDebugInfo>();
		}
	}
	
	public static void HideWindow()
	{
		if(_instance != null)
		{
			Destroy(_instance.gameObject);
			_instance = null;
		}
	}
	#endregion
}
