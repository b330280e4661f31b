/// <summary>
/// Holds a hero's level, combat stats, shot rate and move speed.
/// </summary>
public class HeroVo
{
 
    public const float MAX_SHOOT = 0.02f;
    public int level;
    public int attack;
    public int hp;
    public int hpMax;
    public float shootSpeed;//子弹当前的射速
    public float speed;  //英雄的移动速率
}
