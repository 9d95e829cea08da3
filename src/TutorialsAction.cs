/*
 * Maps a tutorial phase and step index to the action that step's highlight runs. Welcome step 1
 * starts a game. UpgradMG steps 1 to 4 open the Guns panel, upgrade the MG, return to Home and
 * start a game. Any other pair returns null, which makes Tutorial show its skip overlay instead.
 */
using UnityEngine;

public class TutorialsAction : MonoBehaviour
{
    public static System.Action ReturnMyAction(TutrialPhase phase, int stap)
    {
        if (phase == TutrialPhase.Welcome && stap == 1)
        {
            return () => 
            {
                MainMenuManger.Instance.StartGame();
            };
        }
        else if (phase == TutrialPhase.UpgradMG && stap == 1)
        {
            return () =>
            {
                MUIManager.Instance.ChangePanel(Panels.Guns);
            };
        }
        else if (phase == TutrialPhase.UpgradMG && stap == 2)
        {
            return () =>
            {
                GunManager.Instance.GetGunWithType(GunType.MG).Upgrade(Vector3.zero);
            };
        }
        else if (phase == TutrialPhase.UpgradMG && stap == 3)
        {
            return () =>
            {
                MUIManager.Instance.ChangePanel(Panels.Home);
            };
        }
        else if (phase == TutrialPhase.UpgradMG && stap == 4)
        {
            return () =>
            {
                MainMenuManger.Instance.StartGame();
            };
        }

        return null;
    }
}
