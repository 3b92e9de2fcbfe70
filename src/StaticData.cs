/*
 * Builds one shared StaticData holding a dictionary per CSV table, keyed by row id. The
 * LoadStaticData passed to Start must already have run its init, because getData reads the texts
 * it cached. Only the first Start call has any effect, and later calls ignore their argument.
 */
using UnityEngine;
using System.Collections.Generic;

 //静态数据读取

public class StaticData
{
	private LoadStaticData readCsv;

	//单例
	static public StaticData Ins;

	//可以在读取csv在后面加上auto文件获取结构类型
	public Dictionary<int,WeaponlistDataAuto> WeaponlistDate;
	public Dictionary<int,SonglistDataAuto> SonglistData;
	public Dictionary<int,MusicshootlevelDataAuto> MusicshootlevelData;
	public Dictionary<int,PasstoexpgoldDataAuto> PasstoexpgoldData;

	static public void  Start(LoadStaticData read)  //monoscript类必须用函数间接传进csv数据类
	{
		if (Ins == null) {
			Ins = new StaticData ();
			// Ins is assigned before init runs, so if init throws, Ins stays set with partly
			// filled tables and later Start calls do not retry.
			Ins.readCsv = read;
			Ins.init (); 
		}
	}

	/// <summary>
	/// Tables load in the order shown, so a failure leaves the later dictionaries null.
	/// </summary>
	public void init ()  	//调用LoadStaticData读取数据存入字典
    {
		SonglistData = new Dictionary<int, SonglistDataAuto> ();
		readCsv.getData<SonglistDataAuto> (SonglistData,"Songlist");

		WeaponlistDate = new Dictionary<int, WeaponlistDataAuto> ();
		readCsv.getData<WeaponlistDataAuto> (WeaponlistDate,"Weaponlist");
		
		MusicshootlevelData = new Dictionary<int, MusicshootlevelDataAuto> ();
		readCsv.getData<MusicshootlevelDataAuto> (MusicshootlevelData,"Musicshootlevel");
		
		PasstoexpgoldData = new Dictionary<int, PasstoexpgoldDataAuto> ();
		readCsv.getData<PasstoexpgoldDataAuto> (PasstoexpgoldData,"Passtoexpgold");
		
    }
		
}
