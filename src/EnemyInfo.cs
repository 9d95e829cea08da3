/// <summary>
/// Holds an enemy with its health, reward and initialization type.
/// </summary>
public class EnemyInfo {
    public Enemy Enemy;
    public Number Health;
    public Number Reward;
    public EnemyInitializeType typeOfInit;
}
