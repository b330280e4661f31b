/*
 * Builds every prefab the levels spawn as bare GameObjects, giving each its components, trigger
 * colliders and Animator clips with timed events. Shared pieces are made first and handed to the
 * heroes, enemies and wizard that use them: the hit effect, HP bar, coin and shots. Everything is
 * then registered with Engine.prefab. The public fields stay null until build runs, and later
 * calls return at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The levels' prefabs, made once and kept outside the scenes; their Animator clips send the
/// events a controller asset would.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// Set only by build; boy being non-null marks the whole set as built.
	/// </summary>
	public static GameObject boy, girl, wizard, friend, bloodPag, friendPag;
	public static GameObject[] enemies;

	/// <summary>
	/// Tags default to "Untagged"; the other tags used here are "gold", "enemyBullet", "DEnemy",
	/// "BloodPag" and "FriendPag".
	/// </summary>
	static GameObject make(string name, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

	static Animator animator(GameObject go)
	{
		return go.AddComponent<Animator>();
	}

	public static void build()
	{
		// Guards against building and registering a second copy of every prefab.
		if (boy != null)
			return;
		GameObject hit = make("HitEffect");
		GameObject hpBar = make("HpBar");
		Scenes.with<Image>("fg", hpBar.transform);
		GameObject coin = make("Coin", "gold");
		Scenes.collider(coin, 0.4f, 0.4f, true);

		GameObject shot = make("Shot");
		shot.AddComponent<Fire>();
		shot.AddComponent<MoveScript>().speedVector = new Vector3(8, 0, 0);
		Scenes.collider(shot, 0.4f, 0.2f, true);
		GameObject ice = make("Ice");
		ice.AddComponent<Skill5Script>();
		// The ice clip sends unFrozen at 1 s of its 1.2 s length.
		animator(ice).addClip(null, 0, 1.2f, false, 1f, "unFrozen");
		GameObject heal = make("HealEffect");
		// Both heroes share one shot, ice and heal prefab; only name and sex differ.
		boy = hero("LiLei", Player.Sex.boy, shot, ice, heal);
		girl = hero("HanMeiMei", Player.Sex.girl, shot, ice, heal);

		GameObject enemyShot = make("EnemyShot", "enemyBullet");
		enemyShot.AddComponent<MoveScript>();
		Scenes.collider(enemyShot, 0.3f, 0.3f, true);
		enemies = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Index 3 alone gets the "DEnemy" tag and index 2 alone the Enemy2 component, so the
			// array order fixes each enemy's kind.
			GameObject go = make("Enemy" + i, i == 3 ? "DEnemy" : "Untagged");
			Enemy e = i == 2 ? go.AddComponent<Enemy2>() : go.AddComponent<Enemy>();
			if (i == 2)
			{
				((Enemy2)e).bullet = enemyShot;
				// The gun sits on the side the unflipped sprite faces (scale x 1 faces left).
				((Enemy2)e).bulletOffset.x = -0.6f;
			}
			// The index is cast to Enemy.Type, so enemies[i] always has type i.
			e.type = (Enemy.Type)i;
			e.coolEye = 30;
			// The ranged enemy attacks from 5 units; the others must come within 1.2.
			e.atkRange = i == 2 ? 5 : 1.2f;
			e.hit = hit;
			e.blood = hpBar;
			e.goldIcon = coin;
			go.AddComponent<SpriteRenderer>();
			Scenes.collider(go, 1, 2, true);
			Animator a = animator(go);
			a.SetInteger("hp", 1);
			// The ranged enemy's attack is its shot, fired in onHitEnd; the others hit at 0.2 s.
			if (i == 2)
				a.addClip("atk", 1, 0.5f, false, 0.4f, "onHitEnd");
			else
				a.addClip("atk", 1, 0.5f, false, 0.2f, "onHitPlayer", 0.4f, "onHitEnd");
			a.addClip("walk", 1, 0.5f, true, 0.45f, "endWalk");
			a.addClip("hp", 0, 1f, false, 0.5f, "onDeath");
			enemies[i] = go;
		}

		bloodPag = make("BloodPag", "BloodPag");
		Scenes.collider(bloodPag, 0.6f, 0.6f, true);
		friendPag = make("FriendPag", "FriendPag");
		Scenes.collider(friendPag, 0.6f, 0.6f, true);

		GameObject wizardShot = make("WizardShot");
		wizardShot.AddComponent<Bullet3Sc>();
		Scenes.collider(wizardShot, 0.4f, 0.4f, true);
		wizard = make("Wizard");
		FlyEnemySc fly = wizard.AddComponent<FlyEnemySc>();
		fly.bullet = wizardShot;
		fly.bloodPag = bloodPag;
		fly.friendPag = friendPag;
		fly.hit = hit;
		fly.blood = hpBar;
		Scenes.collider(wizard, 2, 10);
		animator(wizard).addClip("atk", 1, 0.7f, false, 0.3f, "fire", 0.6f, "fireEnd");

		friend = make("Friend");
		friend.AddComponent<FriendSc>();
		Animator fa = animator(friend);
		fa.addClip("atk", 1, 0.5f, true, 0.25f, "hit");
		fa.addClip("death", 1, 1f, false, 0.5f, "death");

		// Intermediate pieces are registered too, so scenes can spawn hit effects, coins and shots
		// directly.
		foreach (GameObject go in new[] { hit, hpBar, coin, shot, ice, heal, boy, girl, enemyShot, bloodPag, friendPag, wizardShot, wizard, friend })
			Engine.prefab(go);
		foreach (GameObject go in enemies)
			Engine.prefab(go);
	}

	static GameObject hero(string name, Player.Sex sex, GameObject shot, GameObject ice, GameObject heal)
	{
		GameObject go = make(name);
		Player p = go.AddComponent<Player>();
		p.sex = sex;
		p.bullet = shot;
		p.m_frozen = ice;
		p.backHp = heal;
		Scenes.collider(go, 0.8f, 1.5f);
		Animator a = animator(go);
		a.SetInteger("hp", 1);
		a.addClip("hp", 0, 1f, false, 0.8f, "onGameOver");
		a.addClip("jump", 1, 1.25f, false, 0.6f, "jumpTop", 1.2f, "jumpEnd");
		a.addClip("unatk", 1, 0.3f, false, 0.25f, "onUnatkEnd");
		return go;
	}
}
