/// <summary>
/// Widget that grants 20% damage boost per level; for example, level 3 shows "60%" and passes 60 to
/// GameManager.ChangeDamageBoost whenever its data changes.
/// </summary>
public class HandOfPower : Widget
{

    private float MultiplierPrecent(int level)
    {
        return 20 * level;
    }

    protected override string CurrentStat()
    {
        return MultiplierPrecent(Level) + "%";
    }

    protected override string NextStat()
    {
        return MultiplierPrecent(Level + 1) + "%";
    }

    protected override void OnDataChage()
    {
        GameManager.Instance.ChangeDamageBoost((MultiplierPrecent(Level)));
    }
}
