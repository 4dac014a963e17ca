/*
 * Loads static game data once from a ConfigData asset in Resources, on the first call to Get, and
 * answers lookups by ID. These cover resource strings, dialogue text per language, hints, effect
 * paths and robot settings. Each dialogue list is copied into its own dictionary in a fixed order.
 * GetContentByID and GetRobotByID choose by SceneController's current language index, treating -1
 * as 0. If the asset is not found, every dictionary stays empty.
 */
using System.Collections.Generic;
using UnityEngine;

//游戏控制器
//这里负责的主要功能是：游戏静态数据控制

[System.Serializable]
public class ConfigData : ScriptableObject
{
	/// <summary>
	/// Each list holds id/data pairs that GameController.Init copies into dictionaries; a repeated
	/// id within one list makes Dictionary.Add throw and ends initialisation partway.
	/// </summary>
	public List<_Data> resourceList = new List<_Data>(); 
	public List<_Data> chineseDialogueList = new List<_Data>();
	public List<_Data> frenchDialogueList = new List<_Data>();
	public List<_Data> spanishDialogueList = new List<_Data>();
	public List<_Data> portugueseDialogueList = new List<_Data>();
	public List<_Data> koreanDialogueList = new List<_Data>();
	public List<_Data> englishDialogueList = new List<_Data>();
	public List<_Data> germanDialogueList = new List<_Data>();
	public List<_Data> traditionalchineseDialogueList = new List<_Data>();
	public List<_Data> japaneseDialogueList = new List<_Data>();
	public List<HintData> hintList = new List<HintData>();
    public List<_Data> effectList = new List<_Data>();
    /// <summary>
    /// Entries are keyed by robot ID times 100 plus a language index, as GetRobotByID computes.
    /// </summary>
    public List<Robot> robotList = new List<Robot>();

	[System.Serializable]
	public class _Data
	{
		public int id;
		public string data;
	}

    [System.Serializable]
    public class Robot
    {
        public int id;
        public string name;
        public int eyeColorType;
        public int eyeColorNumber;
        public bool eyeFlip;
        public Vector2 eyeFollowPercent;
        public bool fixNegative;
        public bool takeOff;
        public string bodyColor;
        public string company;
        public string type;
        public string usage;
    }
}


public class GameController
{
    static GameController m_Instance;
	Dictionary<int, string> m_ResourceDic = new Dictionary<int, string>();
	/// <summary>
	/// Loaded with Resources.Load, so the asset must sit in a Resources folder under this name.
	/// </summary>
	string configPath = "Config";
	/// <summary>
	/// Index order follows Init: 0 Chinese, 1 French, 2 Spanish, 3 Portuguese, 4 Korean, 5 English,
	/// 6 German, 7 traditional Chinese, 8 Japanese, matching the language index.
	/// </summary>
	List<Dictionary<int, string>> m_DialogueList = new List<Dictionary<int, string>>();
	Dictionary<int, HintData> m_HintDic = new Dictionary<int, HintData>();
    Dictionary<int, string> m_EffectDic = new Dictionary<int, string>(); //用于读取特效ID与路径对应名
    //新增ID类型：400系列 且存储结构可以共用
    Dictionary<int, ConfigData.Robot> m_RobotDic = new Dictionary<int, ConfigData.Robot>();

	//配置文件通过编辑器加载
    public static GameController Get()
    {
        // Created and filled on first use; every later call returns the same instance.
        if (m_Instance == null)
        {
            m_Instance = new GameController();
            m_Instance.Init();
        }
        return m_Instance;
    }

    void Init()
    {
		ConfigData temp = Resources.Load(configPath) as ConfigData;
		if (temp != null)
        {
		    //初始化资源字典
			for(int i = 0, max = temp.resourceList.Count; i < max; ++i)
			{
				m_ResourceDic.Add(temp.resourceList[i].id, temp.resourceList[i].data);
			}
			
			//初始化对话字典
			Dictionary<int, string> tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.chineseDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.chineseDialogueList[i].id, temp.chineseDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

            tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.frenchDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.frenchDialogueList[i].id, temp.frenchDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

            tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.spanishDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.spanishDialogueList[i].id, temp.spanishDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

            tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.portugueseDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.portugueseDialogueList[i].id, temp.portugueseDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

            tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.koreanDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.koreanDialogueList[i].id, temp.koreanDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

			tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.englishDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.englishDialogueList[i].id, temp.englishDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

			tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.germanDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.germanDialogueList[i].id, temp.germanDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

			tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.traditionalchineseDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.traditionalchineseDialogueList[i].id, temp.traditionalchineseDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);

			tempDic = new Dictionary<int, string>();
			for(int i = 0, max = temp.japaneseDialogueList.Count; i < max; ++i)
			{
				tempDic.Add(temp.japaneseDialogueList[i].id, temp.japaneseDialogueList[i].data);
			}
			m_DialogueList.Add(tempDic);


            //读取指示文件
            for (int i = 0, max = temp.hintList.Count; i < max; ++i)
            {
                // Each hint is copied into a new HintData with complete set to false, so marking a
                // hint complete changes only this runtime copy, not the asset.
                HintData tempData = new HintData();
                tempData.id = temp.hintList[i].id;
                tempData.duration = temp.hintList[i].duration;
                tempData.path = temp.hintList[i].path;
                tempData.complete = false; //默认为未完成
                m_HintDic.Add(tempData.id, tempData);
            }

            //读取特效ID与名字的对应关系
            for (int i = 0, max = temp.effectList.Count; i < max; ++i )
            {
                m_EffectDic.Add(temp.effectList[i].id, temp.effectList[i].data);
            }

            //加载机器人的配置 400系列的ID（机器人配置）
            for (int i = 0, max = temp.robotList.Count; i < max; ++i)
            {
                m_RobotDic.Add(temp.robotList[i].id, temp.robotList[i]);
            }
        }
    }

    /// <summary>
    /// 从文件字典中获取资源
    /// </summary>
    /// <param name="resourceID">资源ID</param>
    /// <returns>资源</returns>
	public string GetObjectFromResourceDic(int resourceID)
	{
		if(m_ResourceDic.ContainsKey(resourceID))
		{
			return m_ResourceDic[resourceID];
		}
		return null;
	}

	/// <summary>
	/// 获取相应语言相对应ID的对话内容
	/// </summary>
	/// <returns>The content by I.</returns>
	/// <param name="contentID">Content I.</param>
	public string GetContentByID(int contentID)
	{
		int index = SceneController.Get().language;
		// A language of -1 falls back to list 0.
		if(index == -1)
		{
			index = 0;
		}

		if(m_DialogueList[index].ContainsKey(contentID))
		{
			return m_DialogueList[index][contentID];
		}

		return null;
	}

    /// <summary>
    /// 获取相对应的提示
    /// </summary>
    /// <param name="hintID">提示ID</param>
    /// <returns></returns>
	public HintData GetHintByID(int hintID)
    {
		if (m_HintDic.ContainsKey(hintID))
        {
			return m_HintDic[hintID];
        }
        return null;
    }


    /// <summary>
    /// 根据特效ID查找特效的资源
    /// </summary>
    /// <param name="effectID"></param>
    /// <returns></returns>
    public string GetEffectByID(int effectID)
    {
        if (m_EffectDic.ContainsKey(effectID))
        {
            return m_EffectDic[effectID];
        }
        return null;
    }

    /// <summary>
    /// 获取机器人NPC的配置根据机器人NPC的ID
    /// 每个ID后两位为index 不同的index代指不同的语言种类
    /// </summary>
    /// <param name="robotID"></param>
    /// <returns></returns>
    public ConfigData.Robot GetRobotByID(int robotID)
    {
        // Example: robot 4 with language 5 looks up key 405, and with language -1 looks up key
        // 400.
        robotID = robotID * 100 + (SceneController.Get().language == -1 ? 0 : SceneController.Get().language);
        if (m_RobotDic.ContainsKey(robotID))
        {
            return m_RobotDic[robotID];
        }
        return null;
    }
}
