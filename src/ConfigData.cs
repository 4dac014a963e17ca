/*
 * Asset holding the game's id-keyed tables as serialized lists: resources, one dialogue list per
 * language, hints with a duration and path, effects, and robot records. The structs are marked
 * Serializable so Unity can store and edit these lists inside the asset.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigData : ScriptableObject
{

    /// <summary>
    /// Generic id-to-string record shared by resources, every dialogue language and effects.
    /// </summary>
    [System.Serializable]
    public struct DataPair
    {
        public int id;
        public string data;
    }

    [System.Serializable]
    public struct Hint
    {
        public int id;
        public float duration;
        public string path;
    }

    [System.Serializable]
    public struct Robot
    {
        public int id;
        public string name;
        public string company;
        public string type;
        public string usage;
    }

    public List<DataPair> resourceList = new List<DataPair>();
    public List<DataPair> chineseDialogueList = new List<DataPair>();
    public List<DataPair> frenchDialogueList = new List<DataPair>();
    public List<DataPair> spanishDialogueList = new List<DataPair>();
    public List<DataPair> portugueseDialogueList = new List<DataPair>();
    public List<DataPair> koreanDialogueList = new List<DataPair>();
    public List<DataPair> englishDialogueList = new List<DataPair>();
    public List<DataPair> germanDialogueList = new List<DataPair>();
    public List<DataPair> traditionalchineseDialogueList = new List<DataPair>();
    public List<DataPair> japaneseDialogueList = new List<DataPair>();
    public List<Hint> hintList = new List<Hint>();
    public List<DataPair> effectList = new List<DataPair>();
    public List<Robot> robotList = new List<Robot>();
}
