/*
 * Holds serializable data for one map: its boss, background, foreground and per-stage info.
 */
using System;
using UnityEngine;

[Serializable]
public class Map
{
    public Enemy Boss;

    public BackGround BackGround;
    public GameObject ForGround;

    public StageInfo[] StagesData;
}
