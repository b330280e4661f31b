using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void upgradeRaisesTheHeroAndTheNextCost()
	{
		World.fresh();
		Assert.Equal(600, Data.getUpgradeCost());
		Data.upgrade(Player.Sex.boy);
		HeroVo boy = Data.getHeroBySex(Player.Sex.boy);
		Assert.Equal(new object[] { 2, 13, 160, 160 }, new object[] { boy.level, boy.attack, boy.hp, boy.hpMax });
		Assert.Equal(2.4f, boy.speed, 3);
		Assert.Equal(0.2f, boy.shootSpeed, 3);
		Assert.Equal(700, Data.getUpgradeCost());
		Data.upgrade(Player.Sex.girl);
		Assert.Equal(0.15f, Data.getHeroBySex(Player.Sex.girl).shootSpeed, 3);
		Data.upgrade(Player.Sex.girl);
		Assert.Equal(0.135f, Data.getHeroBySex(Player.Sex.girl).shootSpeed, 3);
	}

	[Fact]
	public void sceneTotalsCountBothSidedWavesTwice()
	{
		World.fresh();
		Data.init();
		Assert.Equal(new[] { 16, 75, 31 }, Data.totalEnemy);
	}

	[Fact]
	public void goldAndHeroesAreReadBackOnTheNextRun()
	{
		World.fresh();
		Data.upgrade(Player.Sex.girl);
		Data.gold = 1234;
		Data.saveData();
		Data.gold = 0;
		World.nextRun();
		Data.init();
		Assert.Equal(1234, Data.gold);
		Assert.Equal(2, Data.getHeroBySex(Player.Sex.girl).level);
		Assert.Equal(10, Data.getHeroBySex(Player.Sex.girl).attack);
		Assert.Equal(1, Data.getHeroBySex(Player.Sex.boy).level);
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
		AchieveManager.instance.setAchieveValueMax(VoAchieveItem.Type.Gold, 100);
		AchieveManager.instance.saveAchieve();
		World.nextRun();
		VoAchieveItem[] loaded = AchieveManager.instance.loadAchieve();
		Assert.Equal(2, loaded[(int)VoAchieveItem.Type.Kill_Enemy3].current);
		Assert.Equal(300, loaded[(int)VoAchieveItem.Type.Gold].current);
		Assert.Equal(new[] { 3000, 20000, 100000 }, loaded[(int)VoAchieveItem.Type.Gold].target);
	}
}
