/// <summary>
/// Holds one wave's settings: the spawn side code, the count per side, hp, damage, attack gap,
/// speed and the cap on live enemies. GameMananger reads them.
/// </summary>
public class EnemyPlace
{
    public int place;
    public float atkGap;
    public float speed;
    public int max_count;
    public EnemyPlace(int place, int count, int hp, int damage, float atkGap, float speed, int max_count)
    {
        this.place = place;
        this.count = count;
        this.hp = hp;
        this.damage = damage;
        this.atkGap = atkGap;
        this.speed = speed;
        this.max_count = max_count;
    }
 
    public int count = 1;
    public int hp = 100;
    public int damage = 10;
}
