/*
 * Maps stage numbers to maps at ten stages per map, cycling through the map list once it runs out,
 * and builds the stage from that map's entry.
 */
using UnityEngine;

public class MapsData : MonoBehaviour
{
    private static MapsData mInstance;

    public Map[] Maps;

    public static MapsData Instance { get { return mInstance; } }

    private void Awake() {
        mInstance = this;
    }

    Map GiveMyStageMap(int StageNumber) {
        // Stages 1 to 10 share map 0 and stages 11 to 20 map 1; the modulo wraps past the last
        // map.
        var eraNameber = (StageNumber-1) / 10;
        return Maps[eraNameber % Maps.Length];
    }

	public Stage DataOfStage(int stageNumber) {
        var map = GiveMyStageMap(stageNumber);
        // Multiples of ten take the last entry: stage 20 gives index 9, and stage 25 gives 25 % 10
        // - 1 = 4.
        int stageIndex = stageNumber % 10 == 0? 9 : stageNumber % 10 - 1;
        return new Stage().GetStage(stageNumber, map.StagesData[stageIndex], map);
    }
}
