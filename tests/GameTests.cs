// A game in "Tank War": from its start to game over, saving and loading.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void NewGameStartsWaveOneWithOneEnemy()
    {
        Play.Start("menu");
        Play.Run("click ButtonRank1", "wait 0.5", "click ButtonStart");
        Assert.Equal("Tank War", Application.loadedLevelName);
        Assert.True(Play.Has("Map1(Clone)") || Play.Has("Map2(Clone)"));
        Assert.Contains("ad: banner hidden", Play.Said);
        Assert.Equal(1, Play.Control.circle);
        Assert.Equal(2, Play.Control.wave);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal("SCORE: 0", Play.Get<UILabel>("LabelScore").text);
    }

    [Fact]
    public void WheelDrivesAndTurnsTheTankAndAPressRecentresIt()
    {
        Play.Start("Tank War");
        Play.Run("wait 0.1");
        Vector3 rest = GameObject.Find("SteerWheelBackGround").transform.localPosition;
        Play.Run("drag SteerWheel 20 40", "wait 1");
        Transform tank = GameObject.Find("Tank(Clone)").transform;
        Assert.True(tank.position.z > 5);
        Assert.InRange(tank.eulerAngles.y, 5, 90);

        Play.Run("press SteerWheel", "wait 3");
        Assert.Equal(rest.y, GameObject.Find("SteerWheel").transform.localPosition.y);
        Assert.Equal(0, Play.Tank.speed);
        Assert.True(Play.Get<Rigidbody>("Tank(Clone)").velocity.magnitude < 0.1f);
    }

    [Fact]
    public void FireShootsAShellAfterTheCooldown()
    {
        Play.Start("Tank War");
        Play.Run("click ButtonFire", "wait 1.8");
        Assert.False(Play.Has("Bullet(Clone)"));
        Play.Run("wait 0.3");
        Assert.Equal(80, Play.Get<Rigidbody>("Bullet(Clone)").velocity.magnitude, 3);
        Assert.False(Play.Get<UIButton>("ButtonFire").isEnabled);
        Play.Run("wait 2.1");
        Assert.True(Play.Get<UIButton>("ButtonFire").isEnabled);
    }

    [Fact]
    public void EnemiesTurnToTheTankMoveAndFire()
    {
        StartSavedGame(circle: 4, remain: 2);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Enemy"), e => e.GetComponent<EnemyBoss>() != null);
        Play.Run("wait 1.4");
        Vector3 tank = GameObject.Find("Tank(Clone)").transform.position;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Vector3 toTank = (tank - enemy.transform.position).normalized;
            Vector3 forward = enemy.transform.forward;
            Assert.True(forward.x * toTank.x + forward.z * toTank.z > 0.99f, enemy.name + " does not face the tank");
        }
        // On a slope: the enemies' radar bearings keep the tank's pitch and roll.
        GameObject.Find("Tank(Clone)").transform.rotation = Quaternion.Euler(5, 0, 3);
        Play.Run("wait 0.02");
        Assert.Equal(new Vector3(5, 0, 3).ToString(), GameObject.Find("Tank(Clone)").transform.eulerAngles.ToString());
        Transform point = GameObject.Find("EnemyPoint(Clone)").transform;
        float distance = Vector3.Distance(tank, GameObject.FindGameObjectsWithTag("Enemy")[0].transform.position);
        Assert.InRange(new Vector3(point.localPosition.x, point.localPosition.y, 0).magnitude, distance * 0.625f - 1, distance * 0.625f + 1);

        for (int i = 0; i < 600 && !Play.Has("EnemyBullet(Clone)"); i++)
        {
            Play.Run("wait 0.02");
        }
        Assert.True(Play.Has("EnemyBullet(Clone)"));
        Assert.True(Vector3.Distance(tank, GameObject.FindGameObjectsWithTag("Enemy")[0].transform.position) < distance);
    }

    [Fact]
    public void ShellKillsAnEnemy()
    {
        Play.Start("Tank War");
        Play.Fire();
        Play.Run("collide Enemy(Clone) Bullet(Clone)");
        Assert.Equal(200, Play.Control.score);
        Assert.Equal("SCORE: 200", Play.Get<UILabel>("LabelScore").text);
        Assert.True(Play.Has("FX_Explosion(Clone)"));
        Assert.True(Play.Has("TankOver(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("killNum"));
        Assert.False(Play.Get<Renderer>("Tank01").enabled);
        Assert.False(Play.Get<Collider>("Bullet(Clone)").enabled);
        Play.Run("wait 2");
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Enemy"), e => e.GetComponent<Enemy>().life <= 0);
    }

    [Fact]
    public void ShellOnAHillExplodesForFiveSeconds()
    {
        Play.Start("Tank War");
        Play.Fire();
        Play.Run("collide Hill Bullet(Clone)");
        Assert.True(Play.Get<ParticleEmitter>("ExploFire").emit);
        Assert.True(Play.Get<ParticleEmitter>("ExploSparks").emit);
        Assert.True(Play.Get<ParticleSystem>("ExploBomb").isPlaying);
        Play.Run("wait 4.9");
        Assert.True(Play.Has("Explosion(Clone)"));
        Play.Run("wait 0.1");
        Assert.False(Play.Has("Explosion(Clone)"));
    }

    [Fact]
    public void WavesFollowEachOtherThroughTheCircles()
    {
        Play.Start("Tank War");
        var bosses = new bool[5];
        while (Play.Control.circle < 5)
        {
            // wave is already the next one: wave 1 means the last wave of the circle before.
            int circle = Play.Control.circle, wave = Play.Control.wave;
            bosses[wave == 1 ? circle - 1 : circle] |= GameObject.FindGameObjectsWithTag("Enemy").Any(e => e.GetComponent<EnemyBoss>() != null);
            ClearWave();
            Assert.Equal(wave == 8 ? 1 : wave + 1, Play.Control.wave);
            Assert.Equal(wave == 8 ? circle + 1 : circle, Play.Control.circle);
        }
        Assert.False(bosses[1]);
        Assert.True(bosses[2]);

        ClearWave();
        GameObject one = GameObject.FindGameObjectsWithTag("Enemy")[0];
        Object.Destroy(one);
        Play.Control.enemyNumNowInThisWave--;
        Play.Run("wait 0.02");
        Assert.Equal(6, Play.Control.enemyNumNowInThisWave);
    }

    [Fact]
    public void LevelUpPausesTimeUntilItsPanelIsClosed()
    {
        Play.Start("Tank War");
        Play.Control.score = 900;
        Play.Fire();
        Play.Run("collide Enemy(Clone) Bullet(Clone)");
        Assert.Equal("level 1", Play.Get<UILabel>("Level").text);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ad: interstitial shown", Play.Said);
        Transform shell = GameObject.Find("Bullet(Clone)").transform;
        string before = shell.position.ToString();
        Play.Run("wait 0.1");
        Assert.Equal(before, shell.position.ToString());

        Play.Run("click ButtonCancel", "wait 0.1");
        Assert.False(Play.Has("RatePanel(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(before, shell.position.ToString());
    }

    [Fact]
    public void EnemyShellsCostLifeShakeTheCameraAndSmokeAtTwo()
    {
        Play.Start("Tank War");
        WaitForEnemyShell();
        Play.Run("collide Tank(Clone) EnemyBullet(Clone)");
        Assert.Equal(21, Play.Tank.life);
        Assert.Equal(21f / 22, Play.Get<UISlider>("LifeBar").sliderValue, 4);
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.NotEqual(new Vector3(0, 3, -6).ToString(), camera.localPosition.ToString());
        Play.Run("wait 0.5");
        Assert.Equal(new Vector3(0, 3, -6).ToString(), camera.localPosition.ToString());
        Assert.False(Play.Get<CameraControl>("Main Camera").isDouDong);

        Play.Run("collide Tank(Clone) EnemyBullet(Clone)");
        Assert.Equal("windows_1", Play.Get<UISprite>("SpriteWindow").spriteName);
        Play.Tank.life = 3;
        Play.Run("collide Tank(Clone) EnemyBullet(Clone)");
        Assert.Equal(10000, Play.Get<ParticleSystem>("Smoke(Clone)").startSize);
    }

    [Fact]
    public void GameOverShowsTheScoreKeepsTheHighScoreAndReplays()
    {
        Play.Start("Tank War", () => PlayerPrefs.SetInt("HightestScore", 100));
        WaitForEnemyShell();
        Play.Tank.life = 1;
        Play.Control.score = 500;
        Play.Run("collide Tank(Clone) EnemyBullet(Clone)");
        Assert.True(MyDefine.stoped);
        Assert.Equal(500, PlayerPrefs.GetInt("HightestScore"));
        Assert.Contains("ad: interstitial shown", Play.Said);
        Play.Run("wait 0.02");
        Assert.Equal("500", Play.Get<UILabel>("LabelScores").text);

        Play.Run("click ButtonReplay");
        Assert.False(MyDefine.stoped);
        Assert.Equal(22, Play.Tank.life);
        Assert.False(Play.Has("GameOverPanel(Clone)"));
    }

    [Fact]
    public void PickupsAddLifeAndMissilesAndExpire()
    {
        Play.Start("Tank War");
        Enemy enemy = Play.Get<Enemy>("Enemy(Clone)");
        enemy.addLifeNum = 3;
        enemy.addMissalNum = 2;
        Play.Tank.life = 20;
        Play.Fire();
        Play.Run("collide Enemy(Clone) Bullet(Clone)", "trigger WeiXiu(Clone) Tank(Clone)", "trigger MissalBox(Clone) Tank(Clone)");
        Assert.Equal(22, Play.Tank.life);
        Assert.Equal(8, Play.Get<ButtonFireDismissial>("ButtonFireDismissial").dismissialNum);
        Assert.Equal("8", Play.Get<UILabel>("Label").text);
        Assert.False(Play.Has("WeiXiu(Clone)"));

        Play.Run("wait 3.1");
        Play.Get<Enemy>("Enemy(Clone)").addLifeNum = 1;
        Play.Fire();
        Play.Run("collide Enemy(Clone) Bullet(Clone)", "wait 11.9");
        Assert.True(Play.Has("WeiXiu(Clone)"));
        Play.Run("wait 0.2");
        Assert.False(Play.Has("WeiXiu(Clone)"));
    }

    [Fact]
    public void LockedMissilesShowTheNotice()
    {
        Play.Start("Tank War");
        Play.Run("click ButtonFireDismissial");
        Assert.True(Play.Has("DismissalPanel(Clone)"));
        Assert.True(MyDefine.stoped);
        Play.Run("click ButtonCancel");
        Assert.False(Play.Has("DismissalPanel(Clone)"));
        Assert.False(MyDefine.stoped);
    }

    [Fact]
    public void UnlockedMissilesLoadFireOneAtATimeHomeAndHitForTwo()
    {
        Play.Start("Tank War", () => PlayerPrefs.SetInt("HightestScore", 14000));
        Play.Run("wait 2");
        Assert.Equal("TankUI_81", Play.Get<UISprite>("Background").spriteName);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Missal").Length);
        Enemy enemy = Play.Get<Enemy>("Enemy(Clone)");
        enemy.SetEnemy(0, 0, 3);
        enemy.transform.position = new Vector3(20, 0.132f, 60);

        Play.Run("click ButtonFireDismissial");
        Missal fired = GameObject.FindGameObjectsWithTag("Missal").Select(m => m.GetComponent<Missal>()).Single(m => m.isFire);
        Assert.Equal(5, Play.Get<ButtonFireDismissial>("ButtonFireDismissial").dismissialNum);
        Assert.False(Play.Get<UIButton>("ButtonFireDismissial").isEnabled);
        float distance = Vector3.Distance(fired.transform.position, enemy.transform.position);
        Play.Run("click ButtonFireDismissial", "wait 1.5");
        Assert.Single(GameObject.FindGameObjectsWithTag("Missal"), m => m.GetComponent<Missal>().isFire);
        Vector3 toEnemy = (enemy.transform.position - fired.transform.position).normalized;
        Assert.True(Vector3.Distance(fired.transform.position, enemy.transform.position) < distance - 10);
        Assert.True(fired.transform.forward.x * toEnemy.x + fired.transform.forward.z * toEnemy.z > 0.95f);

        Play.Run("collide Enemy(Clone) Missal(Clone)");
        Assert.Equal(1, enemy.life);
        Assert.Equal(400, Play.Control.score);
        AudioSource sound = fired.GetComponent<AudioSource>();
        sound.isPlaying = false;
        Play.Run("wait 0.1");
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void ZoomNarrowsTheViewAndSlowsTheTank()
    {
        Play.Start("Tank War");
        Play.Run("click ButtonToNear");
        Assert.Equal(10, Camera.main.fieldOfView);
        Assert.Equal(0.1f, Play.Tank.speedMax, 4);
        Assert.Equal(0.1f, Play.Tank.rotate_speedMax, 4);
        Assert.Equal("TankWarNewUI_24", Play.Get<UISprite>("ZhunXin").spriteName);
        Play.Run("click ButtonToNear");
        Assert.Equal(80, Camera.main.fieldOfView);
        Assert.Equal(0.4f, Play.Tank.speedMax, 4);
        Assert.Equal("TankWarNewUI_22", Play.Get<UISprite>("ZhunXin").spriteName);
    }

    [Fact]
    public void PauseStopsTheGameUntilBackToGame()
    {
        Play.Start("Tank War");
        Play.Run("click ButtonStop");
        Assert.True(Play.Has("StopPanel(Clone)"));
        Assert.False(Play.Get<UIButton>("ButtonStop").isEnabled);
        Assert.Contains("ad: interstitial shown", Play.Said);
        Vector3 enemy = GameObject.Find("Enemy(Clone)").transform.position;
        Play.Run("wait 1");
        Assert.Equal(enemy.ToString(), GameObject.Find("Enemy(Clone)").transform.position.ToString());

        Play.Run("click ButtonBackToGame");
        Assert.False(MyDefine.stoped);
        Assert.True(Play.Get<UIButton>("ButtonStop").isEnabled);
        Play.Run("key Escape");
        Assert.True(Play.Has("StopPanel(Clone)"));
    }

    [Fact]
    public void BackToMenuKeepsABeatenHighScore()
    {
        Play.Start("Tank War", () => PlayerPrefs.SetInt("HightestScore", 100));
        Play.Control.score = 300;
        Play.Run("click ButtonStop", "click ButtonBack");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(300, PlayerPrefs.GetInt("HightestScore"));
        Assert.False(MyDefine.stoped);
    }

    [Fact]
    public void SaveStoresTheGameInASlot()
    {
        Play.Start("Tank War");
        Play.Fire();
        Play.Run("collide Enemy(Clone) Bullet(Clone)");
        Play.Tank.life = 15;
        Play.Run("click ButtonSave");
        Assert.False(Play.Get<UIButton>("ButtonSave").isEnabled);
        Play.Run("click ButtonSave2");
        Assert.Equal(new[] { 1, 15, 200, 1, 2, 2, 6 }, new[] { "isSaved2", "life2", "scoreNow2", "circle2", "wave2", "remainNum2", "missalNum2" }.Select(k => PlayerPrefs.GetInt(k, -1)));
        Assert.False(Play.Has("LoadSavePanel(Clone)"));
        Assert.False(MyDefine.stoped);
        Assert.True(Play.Get<UIButton>("ButtonSave").isEnabled);

        Play.Run("click ButtonSave");
        Assert.Equal(15f / 22, Play.Get<UISlider>("LifeBarSave2").sliderValue, 4);
        Assert.Equal("score\n200", Play.Get<Transform>("ButtonSave2").FindChild("Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void LoadResumesASavedGame()
    {
        Play.Start("menu", () => Save(circle: 2, wave: 3, remain: 2));
        Play.Run("wait 0.02");
        Assert.Equal("Tap To Load", Play.Get<UILabel>("LabelSaveLoad").text);
        Play.Run("click ButtonLoadGame");
        Assert.Equal("savegame_06", Play.Get<UISprite>("LabelSprite").spriteName);
        Assert.Equal("score\n1200", Play.Get<Transform>("ButtonSave2").FindChild("Label").GetComponent<UILabel>().text);
        Play.Run("click ButtonSave2");
        Assert.Equal("Tank War", Application.loadedLevelName);
        Assert.Equal(15, Play.Tank.life);
        Assert.Equal(1200, Play.Control.score);
        Assert.Equal(2, Play.Control.circle);
        Assert.Equal(4, Play.Control.wave);
        Assert.Equal(GameObject.FindGameObjectsWithTag("Enemy").Length, Play.Control.enemyNumNowInThisWave);
        Assert.InRange(Play.Control.enemyNumNowInThisWave, 2, 3);
        Assert.Equal(4, Play.Get<ButtonFireDismissial>("ButtonFireDismissial").dismissialNum);
        Assert.Equal("SCORE: 1200", Play.Get<UILabel>("LabelScore").text);
    }

    // Writes save slot 2 as a saved game would.
    internal static void Save(int circle, int wave, int remain)
    {
        foreach (var pair in new[] { ("isSaved2", 1), ("life2", 15), ("scoreNow2", 1200), ("circle2", circle), ("wave2", wave), ("remainNum2", remain), ("missalNum2", 4) })
        {
            PlayerPrefs.SetInt(pair.Item1, pair.Item2);
        }
    }

    // Starts "Tank War" from save slot 2 at the first wave of the circle, as the load button does.
    internal static void StartSavedGame(int circle, int remain)
    {
        Play.Start("Tank War", () =>
        {
            Save(circle, 1, remain);
            MyDefine.isLoadSavedGame = true;
            MyDefine.loadGameID = 2;
        });
    }

    // Clears the wave being fought, as if every enemy in it had been killed.
    internal static void ClearWave()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Object.Destroy(enemy);
        }
        Play.Control.enemyNumNowInThisWave = 0;
        Play.Run("wait 0.02");
    }

    internal static void WaitForEnemyShell()
    {
        for (int i = 0; i < 600 && !Play.Has("EnemyBullet(Clone)"); i++)
        {
            Play.Run("wait 0.02");
        }
        Assert.True(Play.Has("EnemyBullet(Clone)"));
    }
}
