// The game's three scenes and their prefabs, laid out in code as the Unity editor holds them: each
// object that a script finds by name, tag or child name, with the components and prefab fields the
// scripts take from it. Art is not part of the source: sprites are names, nothing is drawn.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// MakePrefabs fills these fields and the level builders below read them, so each level hands
    /// its scripts the same prefab objects rather than new copies.
    /// </summary>
    static GameObject exitPanel, mainPanel, mapPanel, cardPanel, loadSavePanel, stopPanel, dismissalPanel;
    static GameObject notice, missal, tank, map1, map2;

    public static void Register()
    {
        // MakePrefabs builds its objects with the same GameObject constructor as scene objects.
        // That constructor keeps an object out of the live scene only while Player.makingPrefabs
        // is set.
        Player.Prefabs(MakePrefabs);
        // The keys must match the level names the scripts pass to Application.LoadLevel exactly,
        // space included, as in "Tank War".
        Player.levels["WelcomeScene"] = Welcome;
        Player.levels["menu"] = Menu;
        Player.levels["Tank War"] = TankWar;
    }

    // An object with its name, parent, tag and components.
    static GameObject O(string name, GameObject parent, string tag, params Type[] types)
    {
        var go = new GameObject(name);
        // A null tag keeps the GameObject default, "Untagged".
        go.tag = tag ?? go.tag;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        foreach (Type type in types)
        {
            // AddComponent<T> needs T at compile time, so a runtime Type goes through reflection.
            // Components are added in the order given. Enemy relies on this, since its script is
            // listed first. A type that breaks AddComponent's constraints (not a Component, or no
            // parameterless constructor) throws here.
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        }
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        // This is local to the parent. The wheel at (-300, -150, -1) under Panel is placed
        // relative to Panel.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Sprite(string name, GameObject parent, bool on)
    {
        // The flag sets the starting state: the Start and StartBig sprites begin hidden, the three
        // Tank sprites shown.
        O(name, parent, null, typeof(UISprite)).GetComponent<UISprite>().enabled = on;
    }

    static GameObject Button(string name, GameObject parent, params Type[] scripts)
    {
        GameObject go = O(name, parent, null, scripts);
        // The sound helper is added after the scripts. ButtonSave1.Start sets its volume without a
        // null check, so a slot button made without it would throw in Start.
        go.AddComponent<UIButtonSound>();
        return go;
    }

    static GameObject Gun(GameObject tank)
    {
        // The gun point sits 1 up and 3 forward of its tank. The player's Tank takes it as
        // fire_positon; enemies carry their own copy as a child.
        GameObject gun = At(O("FX_Gun_Point", tank, null), 0, 1, 3);
        O("Gun_Fire", gun, null, typeof(ParticleSystem));
        O("Gun_Smoke", gun, null, typeof(ParticleSystem));
        return gun;
    }

    static GameObject Map(string name, GameObject explosion, float hillX)
    {
        GameObject map = O(name, null, null);
        // Both maps point their Hill's Terrain at the one Explosion prefab. Because that prefab is
        // a separate root, cloning a map leaves the reference on the prefab: Repoint only
        // redirects references into the cloned hierarchy. With hillX at 0.5 and -0.5, the two
        // hills differ only by one unit along x.
        At(O("Hill", map, "Terror", typeof(Terrain), typeof(Collider)), hillX, 0, 0).GetComponent<Terrain>().explosion = explosion.transform;
        return map;
    }

    static GameObject Enemy(string name, string body, Type script, dynamic parts)
    {
        // The script is the only MonoBehaviour here: AudioSource and Animation are Behaviours, and
        // Collider is a plain Component. That makes it index 0 below.
        GameObject enemy = O(name, null, "Enemy", script, typeof(AudioSource), typeof(Animation), typeof(Collider));
        Gun(enemy);
        O("Tank_root", enemy, null, typeof(AudioSource));
        O("FX_Smoke", enemy, null, typeof(ParticleSystem));
        O(body, enemy, null, typeof(Renderer));
        // dynamic lets one body set the same-named fields on both Enemy and EnemyBoss. The names
        // are bound at run time, so renaming a field in either script throws here, not at compile
        // time.
        dynamic s = enemy.GetComponents<MonoBehaviour>()[0];
        s.bullet = parts.bullet;
        s.tankOver = parts.tankOver;
        s.fx_explosion = parts.fx;
        s.enemyPoint = parts.point;
        s.weiXiuDiaoLuo = parts.weiXiu;
        s.missalDiaoLuo = parts.missalBox;
        return enemy;
    }

    static void MakePrefabs()
    {
        // One EnemyPoint prefab is shared by Missal, the player's bullet, both drop prefabs and
        // both enemies.
        GameObject point = O("EnemyPoint", null, null, typeof(UISprite));

        exitPanel = O("ExitPanel", null, "ExitPanel");
        Button("ButtonYes", exitPanel, typeof(ButtonYes));
        Button("ButtonNo", exitPanel, typeof(ButtonNo));

        loadSavePanel = O("LoadSavePanel", null, null);
        // Each of the three slots gets the ButtonSave1 script, which takes its slot number 1 to 3
        // from the object name. Renaming a slot leaves its id at 0.
        for (int i = 1; i <= 3; i++)
        {
            GameObject slot = Button("ButtonSave" + i, loadSavePanel, typeof(ButtonSave1), typeof(UIButton));
            O("LifeBarSave" + i, slot, null, typeof(UISlider));
            O("Label", slot, null, typeof(UILabel));
        }
        O("LabelSprite", loadSavePanel, null, typeof(UISprite));
        Button("ButtonCancel", loadSavePanel, typeof(ButtonCancel));

        mainPanel = O("MainPanel", null, null);
        // Button returns the object, so the component is fetched to set its field. The same
        // pattern wires ButtonStop, ButtonDismissal and ButtonFireDismissial in the levels.
        Button("ButtonLoadGame", mainPanel, typeof(ButtonSave), typeof(UIButton)).GetComponent<ButtonSave>().loadSavePanel = loadSavePanel;
        O("LabelSaveLoad", mainPanel, null, typeof(UILabel), typeof(LabelSaveLoad));
        O("Background", O("ButtonSound", mainPanel, null, typeof(ButtonSoundOn)), null, typeof(UISprite));

        mapPanel = O("MapPanel", null, null);
        Button("ButtonMap1", mapPanel, typeof(MapPanelButtons));
        Sprite("Select", mapPanel, false);
        O("LabelMap", mapPanel, null, typeof(UILabel), typeof(LabelMap));
        Button("ButtonStart", mapPanel, typeof(ButtonReplay));

        cardPanel = O("CardPanel", null, null, typeof(CardPanel));
        // 15 small star sprites, then 3 big ones, then 3 tank sprites, all named with a 1-based
        // index.
        for (int i = 1; i <= 15; i++)
        {
            Sprite("Start" + i, cardPanel, false);
        }
        for (int i = 1; i <= 3; i++)
        {
            Sprite("StartBig" + i, cardPanel, false);
        }
        for (int i = 1; i <= 3; i++)
        {
            Sprite("Tank" + i, cardPanel, true);
        }

        stopPanel = O("StopPanel", null, "StopPanel");
        Button("ButtonBackToGame", stopPanel, typeof(ButtonBackToGame));
        Button("ButtonBack", stopPanel, typeof(ButtonBack));

        dismissalPanel = O("DismissalPanel", null, null);
        // Several panels own a "ButtonCancel", and Bullet contains a child also named "Bullet".
        // GameObject.Find searches live objects only and returns the first match, so a name lookup
        // is unambiguous only while one such object is live.
        Button("ButtonCancel", dismissalPanel, typeof(ButtonCancel));

        notice = O("LabelNotice", null, null, typeof(UILabel));

        // Only this prefab is tagged "Missal". The launcher button gets it in TankWar through the
        // missal field.
        missal = O("Missal", null, "Missal", typeof(Missal), typeof(Rigidbody), typeof(AudioSource), typeof(Renderer), typeof(Collider));
        missal.GetComponent<Missal>().enemyPoint = point;
        O("FX_BulletSmoke", missal, null, typeof(ParticleSystem));

        GameObject explosion = O("Explosion", null, null);
        // The four emitters and the ExploBomb particle system are children of the one Explosion
        // root, so cloning it copies all five.
        foreach (string emitter in new[] { "ExploDebris1", "ExploFire", "ExploSmoke", "ExploSparks" })
        {
            O(emitter, explosion, null, typeof(ParticleEmitter));
        }
        O("ExploBomb", explosion, null, typeof(ParticleSystem));
        map1 = Map("Map1", explosion, 0.5f);
        map2 = Map("Map2", explosion, -0.5f);

        GameObject bullet = O("Bullet", null, "Bullet", typeof(MyBulllet), typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
        bullet.GetComponent<MyBulllet>().enemyPoint = point;
        // The child reuses the name "Bullet", and its own children carry the renderers for the
        // shell and its light.
        GameObject shell = O("Bullet", bullet, null, typeof(AudioSource));
        O("bullet", shell, null, typeof(Renderer));
        O("bullet_light", shell, null, typeof(Renderer));

        GameObject gameOver = O("GameOverPanel", null, null);
        O("LabelScores", gameOver, null, typeof(UILabel), typeof(LabelScores));
        Button("ButtonReplay", gameOver, typeof(ButtonReplay));
        Button("ButtonBack", gameOver, typeof(ButtonBack));

        GameObject ratePanel = O("RatePanel", null, null);
        O("Tank", ratePanel, null, typeof(UISprite));
        O("Level", ratePanel, null, typeof(UILabel));
        for (int i = 1; i <= 5; i++)
        {
            Sprite("Start" + i, ratePanel, false);
        }
        Sprite("StartBig", ratePanel, false);
        Button("ButtonCancel", ratePanel, typeof(ButtonCancel));

        // This bundles the parts both enemy prefabs share. Enemy reads its members by name through
        // dynamic, so the member names must stay as Enemy uses them.
        var parts = new
        {
            bullet = O("EnemyBullet", null, "EnemyBullet", typeof(Rigidbody), typeof(Collider)).GetComponent<Rigidbody>(),
            tankOver = O("TankOver", null, null, typeof(Animation), typeof(TankOverTest)),
            fx = O("FX_Explosion", null, null, typeof(ParticleSystem)),
            point,
            weiXiu = O("WeiXiu", null, null, typeof(WeiXiuDiaoLuo), typeof(Collider)),
            missalBox = O("MissalBox", null, null, typeof(MissalDiaoLuo), typeof(Collider)),
        };
        // The drops are separate roots too, so their enemyPoint survives cloning unchanged, as
        // with Missal and the bullet.
        parts.weiXiu.GetComponent<WeiXiuDiaoLuo>().enemyPoint = point;
        parts.missalBox.GetComponent<MissalDiaoLuo>().enemyPoint = point;

        // Tagged "MyTank": ButtonSave1 finds the player through FindGameObjectWithTag("MyTank").
        tank = O("Tank", null, "MyTank", typeof(Tank), typeof(SceneControl), typeof(Rigidbody), typeof(AudioSource), typeof(Animation), typeof(Collider));
        // In the stub Rigidbody.Step the velocity is scaled by max(0, 1 − drag·dt). With a step of
        // 0.02 s that is 1 − 5 × 0.02 = 0.9 per step.
        tank.GetComponent<Rigidbody>().drag = 5;
        Tank player = tank.GetComponent<Tank>();
        player.life = 22;
        player.fire_positon = Gun(tank).transform;
        player.bullet = bullet.GetComponent<Rigidbody>();
        player.gameOverPanel = gameOver;
        player.smoke = O("Smoke", null, null, typeof(ParticleSystem));
        O("Tank_root", tank, null, typeof(AudioSource));
        // Tagged "MainCamera" so that Camera.main finds it. CameraControl takes this local
        // position (0, 3, -6), above and behind the tank, as the rest point it shakes about.
        At(O("Main Camera", tank, "MainCamera", typeof(Camera), typeof(CameraControl)), 0, 3, -6).GetComponent<Camera>().fieldOfView = 80;
        // Launch points 1.5 units either side of the tank and 1 up.
        At(O("MissalPosLeft", tank, null), -1.5f, 1, 0);
        At(O("MissalPosRight", tank, null), 1.5f, 1, 0);
        SceneControl sc = tank.GetComponent<SceneControl>();
        // ButtonSave1 saves wave − 1 and turns wave 0 into wave 8 of the previous circle. For
        // example, circle 2 with wave 1 is saved as circle 1, wave 8.
        sc.circle = 1;
        sc.wave = 1;
        // The two enemy prefabs differ only in object name, body child and script type. They share
        // every part in parts.
        sc.enemy = Enemy("Enemy", "Tank01", typeof(Enemy), parts);
        sc.enemyBos = Enemy("EnemyBoss", "Tank_Boss", typeof(EnemyBoss), parts);
        sc.ratePanel = ratePanel;
    }

    static GameObject Common(Type screen)
    {
        // Every level gets an Ad object tagged "Ad", an object named after its screen script, and
        // a root Panel for the level's widgets.
        O("Ad", null, "Ad", typeof(GoogleMobileAdsDemoScript));
        O(screen.Name, null, null, screen);
        return O("Panel", null, null);
    }

    static void Welcome()
    {
        GameObject panel = Common(typeof(MyScreen1));
        Button("ButtonPlay", panel, typeof(ButtonPlay));
        // This button has the same ButtonStop script as TankWar's ButtonStop, but here its panel
        // is exitPanel rather than stopPanel.
        Button("ButtonExit", panel, typeof(ButtonStop), typeof(UIButton)).GetComponent<ButtonStop>().gameStopPanel = exitPanel;
        O("HightestScore", panel, null, typeof(UILabel), typeof(HightestScoreLabel));
    }

    static void Menu()
    {
        GameObject panel = Common(typeof(MyScreen2));
        // The panels go in the order main, map, card.
        O("DealButtons", null, null, typeof(DealButtons)).GetComponent<DealButtons>().panels = new[] { mainPanel, mapPanel, cardPanel };
        foreach (string name in new[] { "ButtonBack", "ButtonCard", "ButtonMap", "ButtonRanks", "ButtonSetting" })
        {
            // These buttons get no script of their own, only the sound helper from Button.
            Button(name, panel);
        }
        Button("ButtonPlay", panel, typeof(ButtonPlay));
        Button("ButtonRate", panel, typeof(Rate));
        Button("ButtonRank1", panel, typeof(ButtonTankList));
        Button("ButtonRank2", panel, typeof(ButtonTankList));
    }

    static void TankWar()
    {
        GameObject panel = Common(typeof(MyScreen3));
        O("Points", panel, null);
        O("ZhunXin", panel, null, typeof(UISprite));
        O("LabelScore", panel, null, typeof(UILabel));
        O("SpriteWindow", panel, null, typeof(UISprite));
        O("LifeBar", panel, null, typeof(UISlider));
        At(O("SteerWheelBackGround", panel, null), -300, -150, 0);
        At(O("SteerWheel", panel, null, typeof(SteerWheel)), -300, -150, -1);
        Button("ButtonFire", panel, typeof(FireButtom), typeof(UIButton));
        // The missile button is created with Background and Label children.
        GameObject missiles = Button("ButtonFireDismissial", panel, typeof(ButtonFireDismissial), typeof(UIButton));
        O("Background", missiles, null, typeof(UISprite));
        O("Label", missiles, null, typeof(UILabel));
        ButtonFireDismissial launcher = missiles.GetComponent<ButtonFireDismissial>();
        launcher.dismissalPanel = dismissalPanel;
        // The launcher is wired to the dismissal panel, the shared LabelNotice prefab and the
        // Missal prefab.
        launcher.label = notice;
        launcher.missal = missal;
        Button("ButtonStop", panel, typeof(ButtonStop), typeof(UIButton)).GetComponent<ButtonStop>().gameStopPanel = stopPanel;
        Button("ButtonToNear", panel, typeof(ButtonToNear));
        Button("ButtonDismissal", panel, typeof(ButtonDismissal)).GetComponent<ButtonDismissal>().dismissalPanel = dismissalPanel;
        Button("ButtonSave", panel, typeof(ButtonSave), typeof(UIButton)).GetComponent<ButtonSave>().loadSavePanel = loadSavePanel;
        GameStart start = O("GameStart", null, null, typeof(GameStart)).GetComponent<GameStart>();
        start.theTank = tank;
        // Map1 is at index 0 of the array and Map2 at index 1.
        start.scene = new[] { map1, map2 };
    }
}
