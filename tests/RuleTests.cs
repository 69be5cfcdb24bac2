// The rules the game rests on: thresholds, limits and the branches where a fault could hide.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Theory]
    [InlineData(999, 0, null, false)]
    [InlineData(15000, 1, "TankUI_129", false)]
    [InlineData(120000, 5, "TankUI_131", true)]
    public void LevelUpFollowsTheScoreThresholds(int score, int stars, string tank, bool bigStar)
    {
        // ClearWave empties the current wave, and the enemy count is zeroed, so that CheckLevelUp
        // decides only on the score.
        Play.Start("Tank War");
        GameTests.ClearWave();
        Play.Control.score = score;
        Play.Control.enemyNumNowInThisWave = 0;
        Play.Control.CheckLevelUp();
        // Below 1000 no rating panel opens, so the test returns before looking for sprites that
        // would not exist.
        Assert.Equal(score >= 1000, Play.Has("RatePanel(Clone)"));
        if (score < 1000)
        {
            return;
        }
        // Of the five star sprites, 15000 lights one and 120000 lights all five. The tank sprite
        // is compared with an empty string when no tank is expected.
        Assert.Equal(stars, Enumerable.Range(1, 5).Count(i => Play.Get<UISprite>("Start" + i).enabled));
        Assert.Equal(tank ?? "", Play.Get<UISprite>("Tank").spriteName);
        Assert.Equal(bigStar, Play.Get<UISprite>("StartBig").enabled);
    }

    [Theory]
    [InlineData(3999, 0, 0, "")]
    [InlineData(60000, 5, 1, "")]
    [InlineData(500000, 15, 3, "TankUI_131")]
    public void RankCardFollowsTheHighScoreThresholds(int highScore, int stars, int bigStars, string thirdTank)
    {
        // The rank card has fifteen stars and three big stars: 3999 lights none, 60000 lights five
        // stars and one big star, and 500000 lights all of them with TankUI_131 as the third tank.
        Play.Start("menu", () => PlayerPrefs.SetInt("HightestScore", highScore));
        Play.Run("click ButtonRank2", "wait 0.5");
        Assert.Equal(stars, Enumerable.Range(1, 15).Count(i => Play.Get<UISprite>("Start" + i).enabled));
        Assert.Equal(bigStars, Enumerable.Range(1, 3).Count(i => Play.Get<UISprite>("StartBig" + i).enabled));
        Assert.Equal(stars > 0 ? "TankUI_127" : "", Play.Get<UISprite>("Tank1").spriteName);
        Assert.Equal(thirdTank, Play.Get<UISprite>("Tank3").spriteName);
    }

    [Fact]
    public void WheelStaysWithinSixtyFiveOfItsRest()
    {
        Play.Start("Tank War");
        // Each unit of drag moves the wheel 1.2, so dragging 54 lifts it 64.8 above its rest at
        // -150.
        Play.Run("wait 0.1", "drag SteerWheel 0 54");
        Transform wheel = GameObject.Find("SteerWheel").transform;
        Assert.Equal(-150 + 64.8f, wheel.localPosition.y, 3);
        // A further 1 would take the wheel to 66, past 65, so the whole move is refused and it
        // stays at 64.8 rather than stopping at 65; dragging back 1 then lowers it to 63.6.
        Play.Run("drag SteerWheel 0 1");
        Assert.Equal(-150 + 64.8f, wheel.localPosition.y, 3);
        Play.Run("drag SteerWheel 0 -1");
        Assert.Equal(-150 + 63.6f, wheel.localPosition.y, 3);
    }

    [Fact]
    public void EmptyLoadSlotsSayNoneAndIgnoreClicks()
    {
        Play.Start("menu");
        Play.Run("wait 0.02", "click ButtonLoadGame");
        // An empty slot is labelled None and its button is disabled, so clicking it leaves the
        // menu loaded.
        Assert.Equal("None", Play.Get<Transform>("ButtonSave1").FindChild("Label").GetComponent<UILabel>().text);
        Assert.False(Play.Get<UIButton>("ButtonSave3").isEnabled);
        Play.Run("click ButtonSave1");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void CancellingTheLoadPanelStillStartsAPlayableTank()
    {
        Play.Start("menu");
        // Opening and cancelling the load panel must not leave a half-loaded game: the tank starts
        // at life 22 in circle 1, and a forward drag for 1 s carries it past z 5.
        Play.Run("click ButtonLoadGame", "click ButtonCancel", "click ButtonRank1", "wait 0.5", "click ButtonStart", "wait 0.1");
        Assert.Equal(22, Play.Tank.life);
        Assert.Equal(1, Play.Control.circle);
        Play.Run("drag SteerWheel 0 40", "wait 1");
        Assert.True(GameObject.Find("Tank(Clone)").transform.position.z > 5);
    }

    [Fact]
    public void APickedUpMissileFiresWhenTheOtherSlotIsEmpty()
    {
        Play.Start("Tank War", () =>
        {
            // The game is loaded from slot 2, which holds one missile. The first missile is fired,
            // a second is picked up, and both must be flying at the end.
            GameTests.Save(circle: 1, wave: 1, remain: 1);
            PlayerPrefs.SetInt("missalNum2", 1);
            PlayerPrefs.SetInt("HightestScore", 14000);
            MyDefine.isLoadSavedGame = true;
            MyDefine.loadGameID = 2;
        });
        Play.Run("wait 2.1", "click ButtonFireDismissial", "wait 2.1");
        Play.Tank.addMissal(1);
        Play.Run("wait 1.1", "click ButtonFireDismissial");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Missal").Count(m => m.GetComponent<Missal>().isFire));
    }

    [Fact]
    public void BossSlowsWithEachHitAndFallsOnTheFifth()
    {
        GameTests.StartSavedGame(circle: 4, remain: 2);
        EnemyBoss boss = Play.Get<EnemyBoss>("EnemyBoss(Clone)");
        Play.Run("wait 3");
        Rigidbody shell = null;
        // Up to 600 steps of 0.02 s, 12 s in all, are polled for an enemy shell slower than 90,
        // which is the boss's shell; its speed must be 25 + 15 = 40.
        for (int i = 0; i < 600 && shell == null; i++)
        {
            Play.Run("wait 0.02");
            shell = GameObject.FindGameObjectsWithTag("EnemyBullet").Select(b => b.GetComponent<Rigidbody>()).FirstOrDefault(b => b.velocity.magnitude < 90);
        }
        Assert.Equal(25 + 15, shell.velocity.magnitude, 3);
        for (int hit = 1; hit <= 5; hit++)
        {
            float turn = System.Math.Abs(boss.enemyRotateSpeed);
            Play.Fire();
            Play.Run("collide EnemyBoss(Clone) Bullet(Clone)", "wait 1");
            Assert.Equal(5 - hit, boss.lifeValue);
            // Each hit takes one of the boss's five lives and adds 200 to a score of 1200, so the
            // first hit gives 1400. Before the fifth hit, each hit also cuts the turn speed by 25.
            Assert.Equal(1200 + 200 * hit, Play.Control.score);
            if (hit < 5)
            {
                Assert.Equal(turn - 25, System.Math.Abs(boss.enemyRotateSpeed), 3);
            }
        }
        // On the fifth hit the boss's body renderer is switched off.
        Assert.False(Play.Get<Renderer>("Tank_Boss").enabled);
    }

    [Fact]
    public void TwoLifeEnemyScoresThreeHundredThenOneHundredAndSlows()
    {
        Play.Start("Tank War");
        Enemy enemy = Play.Get<Enemy>("Enemy(Clone)");
        enemy.SetEnemy(30, 90, 2);
        Play.Fire();
        Play.Run("collide Enemy(Clone) Bullet(Clone)");
        // The first hit on a two-life enemy scores 300 and drops its speed to 20.1; the second
        // adds 100, making 400, and brings its life to 0.
        Assert.Equal(300, Play.Control.score);
        Assert.Equal(20.1f, enemy.enemySpeed, 3);
        // The extra 3.1 s comes before the second shot, on top of the 2.1 s cooldown wait inside
        // Play.Fire.
        Play.Run("wait 3.1");
        Play.Fire();
        Play.Run("collide Enemy(Clone) Bullet(Clone)");
        Assert.Equal(400, Play.Control.score);
        Assert.Equal(0, enemy.life);
    }

    [Fact]
    public void SavingInTheFirstWaveOfACircleStoresTheLastWaveOfTheOneBefore()
    {
        Play.Start("Tank War");
        Play.Control.circle = 3;
        Play.Control.wave = 1;
        Play.Run("click ButtonSave", "click ButtonSave1");
        // Saving in wave 1 of circle 3 stores circle 2 and wave 8, which is the last wave of the
        // circle before.
        Assert.Equal(2, PlayerPrefs.GetInt("circle1"));
        Assert.Equal(8, PlayerPrefs.GetInt("wave1"));
    }

    [Fact]
    public void HighScoreIsNotLoweredOnTheWayBack()
    {
        Play.Start("Tank War", () => PlayerPrefs.SetInt("HightestScore", 1000));
        Play.Control.score = 300;
        // Going back with a score of 300 must keep the stored 1000, because the saved value is
        // only ever raised.
        Play.Run("click ButtonStop", "click ButtonBack");
        Assert.Equal(1000, PlayerPrefs.GetInt("HightestScore"));
    }

    [Fact]
    public void HealingAboveTwoClearsTheSmoke()
    {
        Play.Start("Tank War");
        Play.Tank.life = 1;
        Play.Tank.addLife(1);
        Assert.Equal(2, Play.Tank.life);
        GameTests.WaitForEnemyShell();
        Play.Tank.life = 2;
        Play.Run("collide Tank(Clone) EnemyBullet(Clone)");
        // After the hit the smoke starts at size 20000. One heal halves it to 10000, and the next
        // heal removes it within one 0.02 s step.
        Assert.Equal(20000, Play.Get<ParticleSystem>("Smoke(Clone)").startSize);
        Play.Tank.addLife(1);
        Assert.Equal(10000, Play.Get<ParticleSystem>("Smoke(Clone)").startSize);
        Play.Tank.addLife(1);
        Play.Run("wait 0.02");
        Assert.False(Play.Has("Smoke(Clone)"));
    }
}
