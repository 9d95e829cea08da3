/*
 * Opens the store rating page for the market chosen in the inspector, reached through a static
 * instance set in Awake.
 */
using UnityEngine;

public enum Markets { CafeBazzar, GooglePlay, Myket }

public class MarketManager : MonoBehaviour
{
    private static MarketManager mInstance;

    public Markets CurrentMarket;

    public static MarketManager Instance { get { return mInstance; } }

    // Use this for initialization
    void Awake() {
        mInstance = this;
    }

    public void OpenRateUs() {
        switch (CurrentMarket)
        {
            case Markets.CafeBazzar:
                // This market is reached through its app link scheme with a fixed package id.
                Application.OpenURL("bazaar://details?id=com.elrobex.gunsalot");
                break;
            case Markets.GooglePlay:
                // The web page address is built from the running app's identifier.
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                break;
            // The remaining market value opens nothing.
            default:
                break;
        }
    }
}
