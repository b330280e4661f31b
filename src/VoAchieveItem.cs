/*
 * Plain data holder for one achievement: its name, stars, current progress and target values, plus
 * the Type keys that identify achievements.
 */
using System;

public class VoAchieveItem
{
	public const int STAR_MAX = 3;

	public enum Type : int
	{
		Kill_Enemy0=0,
		Kill_Enemy1,
		Kill_Enemy2,
		Kill_Enemy3,
		Kill_Enemy4,
		Kill_EnemyAll,
		Kill_FlyEnemy,
		Score,
		Gold,

		Level_Girl,
		Level_Boy,

		Level_Pass,

		Max,
	};

	public string name;
	public int star;
	public int current;
	public int[] target; 
}
