/*
 * Lists the enemies a stage may use. Stage.CreateEnemies picks from AvailableEnemy uniformly at
 * random.
 */
using UnityEngine;

[System.Serializable]
public class StageInfo
{
    public Enemy[] AvailableEnemy;
}
