/*
 * Runs in-app purchases. BuyInApp checks connectivity and store readiness, records the pack and
 * shows the loading screen. In the editor or on Myket it credits the pack at once; otherwise it
 * starts an SDKBox purchase. The SDKBox callbacks only record the outcome in mCurrentState, and
 * CheckRequest acts on it later, after the app regains focus. Every state change is broadcast
 * through OnIapRequested, and each credited pack through OnInAppPurcheseBuy.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    public delegate void IapBuyCallBack(IAP iap);
    public delegate void IapPurchesedCallBack(PurchaseStates stat);

    public static event IapBuyCallBack OnInAppPurcheseBuy;
    public static event IapPurchesedCallBack OnIapRequested;

    public Sdkbox.IAP IAPSdkBox;

    private static IAPManager mInstance;

    private IAP mLastIAP;
    /// <summary>
    /// Set only when an SDKBox purchase starts, so regaining focus schedules CheckRequest only
    /// then; CheckRequest clears it once it has handled the outcome.
    /// </summary>
    private bool mIAPRequested;

    private PurchaseStates mCurrentState;
    /// <summary>
    /// Store readiness comes from On_Init, or is set directly in Start for platforms other than
    /// Android and for the Myket market.
    /// </summary>
    private bool mIsInint;
    public static IAPManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    public void BuyInApp(IAP iap)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogBox.Show( DialogType.Dialog, "No Internet Access", "اینترنت در دسترس نیست", null );
            return;
        }

        if (!mIsInint)
        {
            DialogBox.Show( DialogType.Dialog, "Market UnAvailable", "مارکت در دسترس نیست", null );
            return;
        }

        // CheckRequest credits mLastIAP on success, so it must be stored before the purchase
        // starts.
        mLastIAP = iap;
        ChangeState( PurchaseStates.Request );
        Loading.Instance.Show();

        if( Application.isEditor )
        {
            Claim( iap );
            return;
        }

        if (MarketManager.Instance.CurrentMarket == Markets.Myket)
            Claim(iap);
        else
        {
            IAPSdkBox.purchase(iap.Name);
            mIAPRequested = true;
        }
    }

    private void ChangeState(PurchaseStates state)
    {
        mCurrentState = state;

        if( OnIapRequested != null )
            OnIapRequested( state );
    }

    public void On_Succes(Sdkbox.Product product)
    {
        ChangeState( PurchaseStates.Succeses );
    }

    private void Claim( IAP iAP )
    {
        Loading.Instance.DoNotShow();
        iAP.Claim();

        if( OnInAppPurcheseBuy != null )
            OnInAppPurcheseBuy( iAP );
    }

    public void On_Failture(Sdkbox.Product product, string error)
    {
        ChangeState( PurchaseStates.Failed );
    }

    public void On_Canceled(Sdkbox.Product product)
    {
        ChangeState( PurchaseStates.Cancelled );
    }

    public void On_Init(bool isInit)
    {
        mIsInint = isInit;
        if( !isInit )
        {
            Debug.LogError( "Init = " + isInit );
        }
    }

    void OnApplicationFocus( bool focus )
    {
        // The first check runs 5 seconds after focus returns, and CheckRequest repeats at the same
        // interval while the state is still Request.
        if( focus && mIAPRequested )
            Invoke( "CheckRequest", 5 );
    }

    void CheckRequest()
    {
        if( mCurrentState == PurchaseStates.Request )
        {
            Invoke( "CheckRequest", 5 );
            return;
        }

        Loading.Instance.DoNotShow();

        // Any final state hides the loading screen, but only Succeses credits mLastIAP; the state
        // then returns to None, and that change is broadcast too.
        switch( mCurrentState )
        {
            case PurchaseStates.Cancelled:
                Alert.Show( "Purcheses Canceled", "خرید کنسل شد", AlertType.Dialog );
                break;
            case PurchaseStates.Failed:
                Alert.Show( "Purcheses Failed", "خرید موفق نبود", AlertType.Dialog );
                break;
            case PurchaseStates.Succeses:
                Claim( mLastIAP );
                break;
            case PurchaseStates.Request:
            default:
                break;
        }

        ChangeState( PurchaseStates.None );

        mIAPRequested = false;
    }

    private void Start()
    {
       // On Android only Myket is marked ready here; other Android markets stay unavailable until
       // SDKBox calls On_Init with true.
       if( Application.platform == RuntimePlatform.Android )
       {
            if (MarketManager.Instance.CurrentMarket == Markets.Myket)
                mIsInint = true;
        }
        else
            mIsInint = true;
    }
}
