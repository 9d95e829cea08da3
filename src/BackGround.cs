/*
 * On enable, turns on exponential-squared fog using this background's color and density, and
 * reports its terrain type to GameEffectManager.
 */
using UnityEngine;

public  class BackGround : MonoBehaviour {

    public TerrainType Terrain;
    public Color FogColor;
    public float FogDencity;

    void OnEnable() {
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.ExponentialSquared;
        RenderSettings.fogColor = FogColor;
        RenderSettings.fogDensity = FogDencity;
        GameEffectManager.SetTerrainType(Terrain);
    }
}
