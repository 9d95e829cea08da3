/*
 * Pools enemy indicators as children of this object. An inactive one is reused; otherwise a new
 * one is instantiated, scaled to one and kept. GiveMeAIndicator hands the chosen indicator an
 * enemy to track.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIEnemyIndicatorManager : MonoBehaviour
{
    List<GUIEnemyIndicator> mPointer = new List<GUIEnemyIndicator>();

    public GUIEnemyIndicator PointerPrefab;
    private GUIEnemyIndicator AccuredIndicator()
    {
        foreach (var pointer in mPointer)
        {
            if (!pointer.gameObject.activeSelf)
            {
                return pointer;
            }
        }
        var obj = Instantiate(PointerPrefab, transform);
        obj.transform.localScale = Vector3.one;
        mPointer.Add(obj);
        return obj;
    }

    public void GiveMeAIndicator(Enemy enemy)
    {
        AccuredIndicator().EnableIndicator(enemy);
    }
}
