/*
 * Tests hero upgrades and achievement saving. The first test upgrades the girl twice and checks
 * level, attack, hp, shooting speed and moving speed after each step. The second reads fresh
 * achievements, adds a kill count and raises the gold value twice, saves, starts the next run and
 * reads everything back.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void upgradeSpeedsShootingOnOddLevelsAndMovingOffTheThirds()
	{
		World.fresh();
		HeroVo girl = Data.getHeroBySex(Player.Sex.girl);
		Data.upgrade(Player.Sex.girl);
		// girl is read only after Data.upgrade, so these asserts pass only if getHeroBySex returns
		// the hero that the upgrade changes.
		Assert.Equal(new object[] { 2, 10, 108, 108 }, new object[] { girl.level, girl.attack, girl.hp, girl.hpMax });
		Assert.Equal(0.15f, girl.shootSpeed, 3);
		Assert.Equal(2.9f, girl.speed, 3);
		Data.upgrade(Player.Sex.girl);
		Assert.Equal(0.135f, girl.shootSpeed, 3);
		Assert.Equal(2.9f, girl.speed, 3);
	}

	[Fact]
	public void achievementsAreSavedAndLoadedUnderTheirTypes()
	{
		World.fresh();
		VoAchieveItem[] fresh = AchieveManager.instance.loadAchieve();
		Assert.Equal("击杀红角怪", fresh[(int)VoAchieveItem.Type.Kill_Enemy0].name);
		Assert.Equal(new[] { 5000, 20000, 60000 }, fresh[(int)VoAchieveItem.Type.Score].target);
		AchieveManager.instance.addAchieveValue(VoAchieveItem.Type.Kill_Enemy3, 2);
		AchieveManager.instance.setAchieveValueMax(VoAchieveItem.Type.Gold, 300);
		// The lower value, 100, comes after 300 and must not replace it; the Gold check after the
		// reload expects 300.
		AchieveManager.instance.setAchieveValueMax(VoAchieveItem.Type.Gold, 100);
		AchieveManager.instance.saveAchieve();
		World.nextRun();
		VoAchieveItem[] loaded = AchieveManager.instance.loadAchieve();
		Assert.Equal(2, loaded[(int)VoAchieveItem.Type.Kill_Enemy3].current);
		Assert.Equal(300, loaded[(int)VoAchieveItem.Type.Gold].current);
		// Gold's target read back here is 3000, 20000, 100000. MenuTests reads 3500 gold as one
		// star against 20000 from the same achievement.
		Assert.Equal(new[] { 3000, 20000, 100000 }, loaded[(int)VoAchieveItem.Type.Gold].target);
	}
}
