/*
 * Perk pause window faded through a CanvasGroup, together with an energy display. Start hides the
 * window, reads the base energy as the maximum and subscribes to energy events. It then draws the
 * display once as if energy were full. OpenWindow fades in with a growing step and accepts input
 * only when fully shown. CloseWindow stops any fade and hides the window at once. A low-energy
 * event plays a one-second warning that is not restarted while it is already running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIPauseWindow : MonoBehaviour
{
    public CanvasGroup CanvasGroup;
    public Image EnergySlider;
    public Text EnergyCount;
    public GameObject NoEnergyObject;
    public GameObject NotEnoughEnergy;
    public GameObject RefilEnergy;
    public Text RefilGem;
    public GameObject CountObject;

    Coroutine mOpenCoroutine;
    int MaxEnergy;
    bool mInitialized;
    Animator mRefilAnimator;

    bool mShowingNoEnergy;
    void Start()
    {
        CloseWindow();
        mRefilAnimator = RefilEnergy.GetComponent<Animator>();
        MaxEnergy = EnergyManager.Instance.BaseEnergy;
        EnergyManager.OnEnergyChanged += OnEnergyChanged;
        EnergyManager.OnEnergyLow += OnEnergyLow;
        OnEnergyChanged(0, MaxEnergy);
        mInitialized = true;


    }

    private void OnEnergyLow()
    {
        if (!mShowingNoEnergy)
        {
            StartCoroutine(ShowingNoEnergy());
        }
    }

    IEnumerator ShowingNoEnergy()
    {
        mShowingNoEnergy = true;
        mRefilAnimator.SetBool("Beat",true);
        NotEnoughEnergy.SetActive(true);
       yield return new WaitForSecondsRealtime(1);
        NotEnoughEnergy.SetActive(false);
        mRefilAnimator.SetBool("Beat", false);
        mShowingNoEnergy = false;
    }

    void OnEnergyChanged(int LastEnrgy, int CurrentEnergy)
    {
        // Energy maps onto a fill of 0.3 to 0.418. For example, 5 of 10 gives 0.3 + 0.059 = 0.359.
        EnergySlider.fillAmount = (0.3f + 0.118f * ((float)CurrentEnergy / MaxEnergy));
        EnergyCount.text = CurrentEnergy.ToString();
        // The refill button shows whenever energy is below or above the maximum, that is, not
        // exactly full.
        RefilEnergy.SetActive(CurrentEnergy != MaxEnergy);
        RefilGem.text = EnergyManager.Instance.RefillCost().Gems.ToString();
        CountObject.SetActive(CurrentEnergy > 0);
        NoEnergyObject.SetActive(CurrentEnergy <= 0);
        
    }
    public void Refill_OnClick()
    {
        EnergyManager.Instance.ReFill();
    }
    public void OpenWindow()
    {
        mOpenCoroutine = StartCoroutine(OpeningWindow());
    }

    IEnumerator OpeningWindow()
    {
        // The step grows by 0.1 each tick, so from 0 alpha goes 0.1, 0.3, 0.6 and then about 1.0,
        // over ticks of 0.05 s.
        float alphaAdd = 0.1f;
        while (CanvasGroup.alpha < 1)
        {
                CanvasGroup.alpha += alphaAdd;

            yield return new WaitForSecondsRealtime(0.05f);
            alphaAdd += 0.1f;
        }
        // Raycasts stay blocked until the fade reaches full alpha.
        CanvasGroup.blocksRaycasts = true;

    }

    public void CloseWindow()
    {
        StopOpeninng();
        CanvasGroup.alpha = 0;
        CanvasGroup.blocksRaycasts = false;
    }

    void StopOpeninng()
    {
        if (mOpenCoroutine != null)
        {
            StopCoroutine(mOpenCoroutine);
        }
    }

    void OnDestroy()
    {
        if (mInitialized)
        {
            EnergyManager.OnEnergyChanged -= OnEnergyChanged;
            EnergyManager.OnEnergyLow -= OnEnergyLow;
        }
    }
}
