/*
 * Asset that pairs a Spriter project with its sprites and sounds, each entry keyed by a folder id
 * and a file id; whenever the asset is enabled with a project assigned, it passes the project to
 * SpriterParser.Init.
 */
using System;
using UnityEngine;
using SpriterDotNet;

namespace SpriterDotNetUnity
{
    public class SpriterData : ScriptableObject
    {
        public Spriter Spriter;
        public SdnFileEntry[] FileEntries;

        public void OnEnable()
        {
            if (Spriter != null)
            {
                SpriterParser.Init(Spriter);
            }
        }
    }

    [Serializable]
    public class SdnFileEntry
    {
        public int FolderId;
        public int FileId;

        public Sprite Sprite;
        public AudioClip Sound;
    }

    [Serializable]
    public class ChildData
    {
        public GameObject[] SpritePivots;
        public GameObject[] Sprites;
        public GameObject[] BoxPivots;
        public GameObject[] Boxes;
        public GameObject[] Points;
    }
}
