/*
 * Spawns waves of enemy tanks in rings around this object's own position, tracks how many are
 * left, and opens a rating panel based on the score once a wave is cleared. Awake reads the
 * starting circle, wave and score, and for a loaded slot also the saved tank count. Update then
 * calls GenerateEnemy whenever the live count is zero or below, and advances wave and circle.
 * GenerateEnemy picks a count, a ring radius and bonus rolls for each tank, checks each spot with
 * PositiionIsOk and against spots already placed in poss, then instantiates and configures the
 * tanks. From circle 5 on, Update also tops the field up by one tank per frame while fewer than
 * six remain.
 */
using UnityEngine;

/// <summary>
/// Update and GenerateEnemy share rotation1, poss, the bonus values and the two rolls as scratch
/// state. Each spawn resets the bonus values before rolling, so nothing carries over from one tank
/// to the next.
/// </summary>
public class SceneControl : MonoBehaviour
{
    /// <summary>
    /// Prefab for a regular tank. Each instance gets its Enemy component configured by SetEnemy
    /// right after Instantiate, and every regular tank is placed at height 0.132.
    /// </summary>
    public GameObject enemy;
    /// <summary>
    /// Prefab for a boss tank, configured through EnemyBoss.SetEnemy. Unlike regular tanks, it is
    /// placed at this object's current height.
    /// </summary>
    public GameObject enemyBos;
    /// <summary>
    /// Prefab that CheckLevelUp instantiates under the object named Panel. It needs children named
    /// Tank, Level, Start1 to Start5 and StartBig.
    /// </summary>
    public GameObject ratePanel;
    public int NumOfWaveToAppear;
    /// <summary>
    /// Cap on the computed count for circles 1 to 4. A coin-flip boss is added after the cap, so a
    /// value of 8 allows at most 9 tanks in a wave.
    /// </summary>
    public int maxEnemyNumInOneWave;
    /// <summary>
    /// Base and floor for the spawn ring radius; GenerateEnemy derives disMin from these per wave.
    /// </summary>
    public int maxGeneralDis;
    public int minGeneralDis;
    /// <summary>
    /// Live enemy count for the current wave. GenerateEnemy sets it to the full wave size and the
    /// circle 5+ top-up raises it by one per spawn. Update starts the next wave once it is zero or
    /// below.
    /// </summary>
    public int enemyNumNowInThisWave;
    /// <summary>
    /// Number of the next wave to generate, from 1 to 8. Update passes it to GenerateEnemy and then
    /// increments it.
    /// </summary>
    public int wave;
    /// <summary>
    /// Round counter; each circle is eight waves. Values 1 to 4 select the staged spawn rules, and
    /// anything higher selects the fixed six-tank waves plus the per-frame top-up.
    /// </summary>
    public int circle;
    /// <summary>
    /// Starts at 1. Circles 3 and 4 raise it by one before each wave, which makes generalTankNum
    /// grow faster there.
    /// </summary>
    private int enemyNumStart;
    /// <summary>
    /// Running spawn orientation. It starts as this object's rotation, and every tank multiplies in
    /// another random yaw in 10-degree steps, so successive tanks face different ways.
    /// </summary>
    private Quaternion rotation1;
    /// <summary>
    /// Playable rectangle on x and z used by PositiionIsOk. Awake sets it to x from -280 to 260 and
    /// z from -300 to 300.
    /// </summary>
    private int xMin;
    private int zMin;
    private int xMax;
    private int zMax;
    /// <summary>
    /// Cached transform; its position is the centre of every spawn ring.
    /// </summary>
    private Transform mTransform;
    /// <summary>
    /// Shown in LabelScore at start and read by CheckLevelUp to pick the level.
    /// </summary>
    public int score;
    private GameObject tankObject;
    /// <summary>
    /// Spots already used in the wave being generated. It has 9 slots to hold the largest wave, 8
    /// capped tanks plus a boss. Each call compares only the first num entries, so stale entries
    /// from earlier waves are ignored.
    /// </summary>
    private Vector2[] poss;
    /// <summary>
    /// Bonus values passed to SetEnemy for each spawn, decided by 1 to 100 rolls. A roll test
    /// "below t" succeeds for t-1 of the 100 values; for example, below 26 is a 25 percent chance.
    /// </summary>
    private int missalAddNum;
    private int lifeAddNum;
    private int lifeAddRoll;
    private int missalAddRoll;
    /// <summary>
    /// Live count saved in the loaded slot. It stays -1 for a new game, and generalTankNum never
    /// returns it in that case.
    /// </summary>
    private int remainNum=-1;
    /// <summary>
    /// Lets generalTankNum hand out remainNum only for the first wave after a load.
    /// </summary>
    private bool isLoadTankNum=true;
    /// <summary>
    /// Looked up by name in Awake. Its isUnclocked flag gates every missile bonus roll.
    /// </summary>
    ButtonFireDismissial missalControl;
    void Awake()
    {
        mTransform = gameObject.transform;
        // Find must locate an active object named ButtonFireDismissial; if it returns null, the
        // GetComponent call throws and Awake stops here.
        missalControl = GameObject.Find("ButtonFireDismissial").GetComponent<ButtonFireDismissial>();
        enemyNumNowInThisWave = 0;
        xMin = -280;
        xMax = 260;
        zMin = -300;
        zMax = 300;
        maxEnemyNumInOneWave = 8;
        maxGeneralDis = 180;
        minGeneralDis = 20;
        enemyNumStart = 1;
        // Slots 1 to 3 each keep their own circle, wave, score and remainNum keys. Missing keys
        // fall back to circle 1, wave 1, score 0 and one tank.
        if (MyDefine.isLoadSavedGame)
        {
            if (MyDefine.loadGameID == 1)
            {
                circle = PlayerPrefs.GetInt("circle1", 1);
                wave = PlayerPrefs.GetInt("wave1", 1);
                score = PlayerPrefs.GetInt("scoreNow1", 0);
                remainNum = PlayerPrefs.GetInt("remainNum1", 1);
            }
            else if (MyDefine.loadGameID == 2)
            {
                circle = PlayerPrefs.GetInt("circle2", 1);
                wave = PlayerPrefs.GetInt("wave2", 1);
                score = PlayerPrefs.GetInt("scoreNow2", 0);
                remainNum = PlayerPrefs.GetInt("remainNum2", 1);
            }
            else if (MyDefine.loadGameID == 3)
            {
                circle = PlayerPrefs.GetInt("circle3", 1);
                wave = PlayerPrefs.GetInt("wave3", 1);
                score = PlayerPrefs.GetInt("scoreNow3", 0);
                remainNum = PlayerPrefs.GetInt("remainNum3", 1);
            }
        }
        else
        {
            // A new game starts at circle 1, wave 1 with no score, and remainNum keeps its -1.
            circle = 1;
            wave = 1;
            score = 0;
        }
        print(circle + "circle");
        // Needs an object named LabelScore with a UILabel. The label is filled once here with the
        // starting or loaded score.
        GameObject.Find("LabelScore").GetComponent<UILabel>().text = "SCORE: " + score;
        rotation1 = mTransform.rotation;
         NumOfWaveToAppear=2;

        poss = new Vector2[9];
        missalAddNum = 0;
        lifeAddNum = 0;
        // Reset here so the first GenerateEnemy call after a load uses the saved count.
        isLoadTankNum = true;
    }
    // Update is called once per frame
    void Update()
    {
        // While MyDefine.stoped is set, no waves spawn and the height is not corrected.
        if (MyDefine.stoped) return;
        // Any height above 0.3 or below 0 is snapped to 0.132, the same height regular tanks use.
        // Bosses spawn at this object's height, so this also bounds where they appear.
        if (mTransform.position.y > 0.3f || mTransform.position.y < 0f)
        {
            mTransform.position = new Vector3(mTransform.position.x, 0.132f, mTransform.position.z);
        }
        //计算每一波敌人个数，和每一波个数
        if (enemyNumNowInThisWave <= 0)
        {
            // The post-increment passes the current wave and then moves on. After wave 8 is
            // generated, wave reads 9, so it wraps to 1 and circle goes up; for example, circle 1
            // wave 8 is followed by circle 2 wave 1. GenerateEnemy sets the count before
            // returning, so the next frame does not spawn again.
            GenerateEnemy(wave++, circle);
            if (wave == 9)
            {
                wave = 1;
                circle++;
            }
        }
        
        // From circle 5 the field is kept filled with one tank per frame while fewer than six are
        // alive. In the frame a full wave was just generated the count is already six, so nothing
        // is added.
        if(circle>4)
        {
            if (enemyNumNowInThisWave < 6)
            {
                
                // Random.Range with int bounds excludes the upper value, so the offset is -8 to 8
                // and the radius is 37 to 53.
                int dis = 45 + Random.Range(-8, 9);
                float angel;
                float thisX = mTransform.position.x;
                float thisZ = mTransform.position.z;
                float thisY = mTransform.position.y;
                bool isTooNear = false;
                // Retries with a new angle until a spot is inside the arena, outside the blocked
                // rectangles, and at least 11 units from every live object tagged Enemy. Unlike
                // GenerateEnemy, the radius is drawn only once, before the loop.
                while (true)
                {
                    // An integer from 0 to 71 times 5 degrees gives one of 72 directions, 0 to 355
                    // degrees, converted to radians for Cos and Sin.
                    angel = 5 * Mathf.Deg2Rad * Random.Range(0, 72);
                    float newX = thisX + Mathf.Cos(angel) * dis;
                    float newZ = thisZ + Mathf.Sin(angel) * dis;
                    if (!PositiionIsOk(newX, newZ)) continue;
                    isTooNear = false;
                    // Spacing is checked against all tagged enemies in the scene, because tanks
                    // spawned one at a time are not recorded in poss.
                    GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
                    Vector2 pos3;
                    for (int j = 0; j < enemys.Length; j++)
                    {
                        pos3 = new Vector2(enemys[j].transform.position.x, enemys[j].transform.position.z);
                        if (Vector2.Distance(new Vector2(newX, newZ), pos3) < 11)
                        {
                            isTooNear = true;
                            break;
                        }
                    }
                    if (isTooNear) continue;
                    rotation1 = rotation1 * Quaternion.Euler(0, Random.Range(0, 36) * 10, 0);
                    missalAddNum = 0;
                    lifeAddNum = 0;
                    // Rolls of 1 to 29 succeed. That is a 29 percent chance each for one extra
                    // life and, when missiles are unlocked, two missiles.
                    lifeAddRoll = Random.Range(1, 101);
                    missalAddRoll = Random.Range(1, 101);
                    if (lifeAddRoll < 30)
                    {
                        lifeAddNum = 1;
                    }
                    if (missalControl.isUnclocked&&missalAddRoll < 30)
                    {
                        missalAddNum = 2;
                    }
                    // Even odds between a boss and a regular tank. The regular tank gets fixed
                    // arguments with zero bonuses, so the rolls above only reach bosses.
                    if(Random.Range(0,2)==1)
                    {
                        // The boss is placed at this object's height and starts with one life on
                        // top of its roll.
                        tankObject = (GameObject)Instantiate(enemyBos, new Vector3(newX, thisY, newZ), rotation1);
                        tankObject.GetComponent<EnemyBoss>().SetEnemy(35, 105, 6, missalAddNum, 1 + lifeAddNum, 20);
                        enemyNumNowInThisWave++;
                    }
                    else
                    {
                        tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                        tankObject.GetComponent<Enemy>().SetEnemy(30, 90, 2, 0, 0, 20);
                        enemyNumNowInThisWave++;
                    }
                    // Leaves the loop after exactly one spawn in this frame.
                    break;
                }
            }
        }
    }
    //如果玩家第一次玩，则这个值是enemyStrart,如果是接着玩，这个值是剩余的坦克数。
    private int generalTankNum(int wave1, int circle1)
    {
        // Only the first wave after loading a save uses remainNum; the flag then drops so later
        // waves use the formula. The formula gives enemyNumStart - 1 + wave; with enemyNumStart 1,
        // wave 5 gives 5 tanks.
        if (isLoadTankNum && MyDefine.isLoadSavedGame)
        {
            isLoadTankNum = false;
            return remainNum;
        }
        return enemyNumStart - 1 + wave1;
    }
    public void CheckLevelUp()
    {
        // Acts only between waves. Update refills the count as soon as it is zero or below, so a
        // call gets past this guard only before the next unpaused Update.
        if (enemyNumNowInThisWave > 0) return;
        // Thresholds are tested from the highest down, and the first match gives the level. Only
        // the matching showN key is set to 1 in PlayerPrefs; for example, a score of 37000 gives
        // level 10 and sets show10.
        int level = 0;
        if(score>=120000)
        {
            level=15;
            PlayerPrefs.SetInt("show15", 1);
        }
        else if(score>=80000)
        {
            level=14;
            PlayerPrefs.SetInt("show14", 1);
        }
        else if(score>=65000)
        {
            level=13;
            PlayerPrefs.SetInt("show13", 1);
        }
        else if(score>=55000)
        {
            level=12;
            PlayerPrefs.SetInt("show12", 1);
        }
        else if(score>=45000)
        {
            level=11;
            PlayerPrefs.SetInt("show11", 1);
        }
        else if(score>=37000)
        {
            level=10;
            PlayerPrefs.SetInt("show10", 1);
        }
        else if(score>=31000)
        {
            level = 9;
            PlayerPrefs.SetInt("show9", 1);
        }
        else if (score >= 25000)
        {
            level = 8;
            PlayerPrefs.SetInt("show8", 1);
        }
        else if (score >= 20000)
        {
            level = 7;
            PlayerPrefs.SetInt("show7", 1);
        }
        else if (score >= 15000)
        {
            level = 6;
            PlayerPrefs.SetInt("show6", 1);
        }
        else if (score >= 11000)
        {
            level = 5;
            PlayerPrefs.SetInt("show5", 1);
        }
        else if (score >= 8000)
        {
            level = 4;
            PlayerPrefs.SetInt("show4", 1);
        }
        else if (score >= 5000)
        {
            level = 3;
            PlayerPrefs.SetInt("show3", 1);
        }
        else if (score >= 3000)
        {
            level = 2;
            PlayerPrefs.SetInt("show2", 1);
        }
        else if (score >= 1000)
        {
            level = 1;
            PlayerPrefs.SetInt("show1", 1);
        }
        print(level+"level");
        // Scores below 1000 give level 0, and no panel is shown.
        if (level == 0) return;

        // Freezes game time while the panel is open, then calls ShowInterstitial on the component
        // of the object tagged Ad. That object must exist, or the lookup throws before the panel
        // is created.
        Time.timeScale = 0;
        GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        // The panel is parented under the object named Panel and given a fixed local position and
        // unit scale.
        GameObject rate = Instantiate(ratePanel);
        rate.transform.parent = GameObject.Find("Panel").transform;
        rate.transform.localPosition = new Vector3(0, 0, 288.6725f);
        rate.transform.localScale = new Vector3(1, 1, 1);
        // Levels 11 to 15 and 6 to 10 each set their own Tank sprite; levels 1 to 5 keep the
        // prefab's sprite.
        if (level > 10)
        {
            rate.transform.FindChild("Tank").GetComponent<UISprite>().spriteName = "TankUI_131";
        }
         else if (level > 5)
        {
            rate.transform.FindChild("Tank").GetComponent<UISprite>().spriteName = "TankUI_129";
        }
        rate.transform.FindChild("Level").GetComponent<UILabel>().text = "level " + level;
          // Reduces the level to the range 1 to 5 by repeated subtraction, so the stars restart in
          // each band of five. For example, 13 becomes 8, then 3, lighting Start1 to Start3.
          for (; level > 5; level -= 5) { }
        for (int i = 1; i <= level; i++)
        {
            rate.transform.FindChild("Start" + i).GetComponent<UISprite>().enabled = true;
        }
        // Levels 5, 10 and 15 all reduce to 5 and also light StartBig.
        if (level == 5)
        {
            rate.transform.FindChild("StartBig").GetComponent<UISprite>().enabled = true;
        }
    }
    //生成坦克有布局，通过选择特定距离的生成点，保证坦克不会全部挤在一起
    private void GenerateEnemy(int wave1, int circle1)
    {
        //原初生成
        if (circle1 == 1)
        {
            // Circle 1: the count from generalTankNum, capped at maxEnemyNumInOneWave. A new game
            // gets one tank in wave 1, rising to eight in wave 8, all regular.
            int tankNum = generalTankNum(wave1, circle1);
            if (tankNum > maxEnemyNumInOneWave) { tankNum = maxEnemyNumInOneWave; }
            enemyNumNowInThisWave = tankNum;
            int disMin;
            // The ring tightens as waves rise. Waves 1 to 3 give 180, 160 and 140; from wave 4 it
            // is 140 minus 10 per wave past 3, so wave 4 gives 130 and wave 8 gives 90. With these
            // settings, the floor of 20 is never reached for waves 1 to 8.
            if (wave1 < 4)
            {
                disMin = maxGeneralDis - ((wave1 - 1) * 20);
            }
            else
            {
                disMin = maxGeneralDis - 40 - ((wave1 - 3) * 10);
            }
            if (disMin < minGeneralDis) disMin = minGeneralDis;
            float angel;
            float thisX = mTransform.position.x;
            float thisZ = mTransform.position.z;
            Vector2 pos2;
            bool isTooNear = false;
            int num = 0;
            // tankNum only counts down when a spot is accepted; a rejected spot retries with a
            // fresh radius and angle.
            while (tankNum > 0)
            {
                int dis = disMin + Random.Range(-8, 9);
                angel = 5 * Mathf.Deg2Rad * Random.Range(0, 72);
                float newX = thisX + Mathf.Cos(angel) * dis;
                float newZ = thisZ + Mathf.Sin(angel) * dis;
                if (!PositiionIsOk(newX, newZ)) continue;
                isTooNear = false;
                pos2 = new Vector2(newX, newZ);
                // Each new spot must be at least 11 units from spots already placed in this call.
                // Tanks from earlier waves are not checked here.
                for (int j = 0; j < num; j++)
                {
                    if (Vector2.Distance(pos2, poss[j]) < 11) isTooNear = true;
                }
                if (isTooNear) continue;
                // The spot is recorded before instantiating, so later tanks of this wave keep
                // their distance from it.
                poss[num++] = pos2;
                rotation1 = rotation1 * Quaternion.Euler(0, Random.Range(0, 36) * 10, 0);
                missalAddNum = 0;
                lifeAddNum = 0;
                lifeAddRoll = Random.Range(1, 101);
                missalAddRoll = Random.Range(1, 101);
                // Waves 1 to 3 have no case, so their tanks get no bonuses. Waves 4 to 8 roll a 25
                // percent extra life and, with missiles unlocked, a 20 percent missile bonus;
                // waves 7 and 8 grant 2 of each instead of 1.
                switch (wave1)
                {
                    case 4:
                        if (lifeAddRoll < 26)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 5:
                        if (lifeAddRoll < 26)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum =1 ;
                        }
                        break;
                    case 6:
                        if (lifeAddRoll < 26)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 7:
                        if (lifeAddRoll < 26)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 8:
                        if (lifeAddRoll < 26)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 2;
                        }
                        break;
                }
                // Regular tanks in circle 1 use the five-argument SetEnemy with the lowest fixed
                // values of all circles.
                tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                tankObject.GetComponent<Enemy>().SetEnemy(20, 60, 1, missalAddNum, lifeAddNum);
                tankNum--;
            }
        }
        //升级型
        else if (circle1 == 2)
        {
            // Circle 2 starts like circle 1, then a coin flip may add one tank and mark that wave
            // as having a boss.
            int tankNum = generalTankNum(wave1, circle1);
            if (tankNum > maxEnemyNumInOneWave) { tankNum = maxEnemyNumInOneWave; }
            bool isBoss = false;
            if (Random.Range(0, 2) == 1)
            {
                tankNum++;
                isBoss = true;
            }
            // The count is stored before the loop, so tankNum == enemyNumNowInThisWave picks out
            // the first tank placed.
            enemyNumNowInThisWave = tankNum;
            int disMin;
            if (wave1 < 4)
            {
                disMin = maxGeneralDis - ((wave1 - 1) * 20);
            }
            else
            {
                disMin = maxGeneralDis - 40 - ((wave1 - 3) * 10);
            }
            if (disMin < minGeneralDis) disMin = minGeneralDis;
            float angel;
            float thisX = mTransform.position.x;
            float thisZ = mTransform.position.z;
            float thisY = mTransform.position.y;
            Vector2 pos2;
            bool isTooNear = false;
            int num = 0;
            while (tankNum > 0)
            {
                int dis = disMin + Random.Range(-8, 9);
                angel = 5 * Mathf.Deg2Rad * Random.Range(0, 72);
                float newX = thisX + Mathf.Cos(angel) * dis;
                float newZ = thisZ + Mathf.Sin(angel) * dis;
                if (!PositiionIsOk(newX, newZ)) continue;
                isTooNear = false;
                pos2 = new Vector2(newX, newZ);
                for (int j = 0; j < num; j++)
                {
                    if (Vector2.Distance(pos2, poss[j]) < 11) isTooNear = true;
                }
                if (isTooNear) continue;
                poss[num++] = pos2;
                rotation1 = rotation1 * Quaternion.Euler(0, Random.Range(0, 36) * 10, 0);
                missalAddNum = 0;
                lifeAddNum = 0;
                lifeAddRoll = Random.Range(1, 101);
                missalAddRoll = Random.Range(1, 101);
                // Every wave in this circle rolls. The extra life chance is 33 percent; the
                // missile chance is 20 percent in waves 1 to 3 and 25 percent in waves 4 to 8.
                // Waves 4, 7 and 8 give 2 of each, the others give 1.
                switch (wave1)
                {
                    case 1:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 2:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 3:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 4:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 5:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 6:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 7:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 8:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                }
                // Only the first tank can be the boss, and it starts with one extra life on top of
                // its roll.
                if (tankNum == enemyNumNowInThisWave)
                {
                    if(isBoss)
                    {
                        tankObject = (GameObject)Instantiate(enemyBos, new Vector3(newX, thisY, newZ), rotation1);
                        tankObject.GetComponent<EnemyBoss>().SetEnemy(25, 90, 4, missalAddNum, 1 + lifeAddNum);
                    }
                    else
                    {
                        tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                        tankObject.GetComponent<Enemy>().SetEnemy(22, 80, 2, missalAddNum, lifeAddNum);
                    }
                }
                else
                {
                    tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                    tankObject.GetComponent<Enemy>().SetEnemy(22, 80, 2, missalAddNum, lifeAddNum);
                }
                tankNum--;
            }
        }
        //随机型
        else if (circle1 == 3)
        {
            // Raised before generalTankNum, so starting from enemyNumStart 1 the counts climb
            // twice as fast as in circle 1. Waves 1 to 4 give 2, 4, 6 and 8 tanks, and then the
            // cap holds.
            enemyNumStart++;
            int tankNum = generalTankNum(wave1, circle1);
            if (tankNum > maxEnemyNumInOneWave) { tankNum = maxEnemyNumInOneWave; }
            bool isBoss = false;
            if (Random.Range(0, 2) == 1)
            {
                tankNum++;
                isBoss = true;
            }
            enemyNumNowInThisWave = tankNum;
            int disMin;
            if (wave1 < 4)
            {
                disMin = maxGeneralDis - ((wave1 - 1) * 20);
            }
            else
            {
                disMin = maxGeneralDis - 40 - ((wave1 - 3) * 10);
            }
            if (disMin < minGeneralDis) disMin = minGeneralDis;
            float angel;
            float thisX = mTransform.position.x;
            float thisZ = mTransform.position.z;
            float thisY = mTransform.position.y;
            Vector2 pos2;
            bool isTooNear = false;
            int num = 0;
            while (tankNum > 0)
            {
                int dis = disMin + Random.Range(-8, 9);
                angel = 5 * Mathf.Deg2Rad * Random.Range(0, 72);
                float newX = thisX + Mathf.Cos(angel) * dis;
                float newZ = thisZ + Mathf.Sin(angel) * dis;
                if (!PositiionIsOk(newX, newZ)) continue;
                isTooNear = false;
                pos2 = new Vector2(newX, newZ);
                for (int j = 0; j < num; j++)
                {
                    if (Vector2.Distance(pos2, poss[j]) < 11) isTooNear = true;
                }
                if (isTooNear) continue;
                poss[num++] = pos2;
                rotation1 = rotation1 * Quaternion.Euler(0, Random.Range(0, 36) * 10, 0);
                missalAddNum = 0;
                lifeAddNum = 0;
                lifeAddRoll = Random.Range(1, 101);
                missalAddRoll = Random.Range(1, 101);
                // The life bonus is 39 percent in most waves and 33 percent in waves 3, 6 and 8.
                // The missile bonus is 20 percent in waves 1 to 3 and 25 percent after. Amounts
                // vary by wave, up to 3 lives in wave 3 and 3 missiles in wave 5.
                switch (wave1)
                {
                    case 1:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 2:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 3:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 3;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 4:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 5:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 3;
                        }
                        break;
                    case 6:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 7:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 8:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                }
                // The first tank is a boss when the coin flip was won, and the last tank placed is
                // always a boss. For example, wave 1 with the flip won holds 3 tanks: boss,
                // regular, boss. A single-tank wave matches the first branch and gets a regular
                // tank.
                if (tankNum == enemyNumNowInThisWave)
                {
                    if(isBoss)
                    {
                        tankObject = (GameObject)Instantiate(enemyBos, new Vector3(newX, thisY, newZ), rotation1);
                        tankObject.GetComponent<EnemyBoss>().SetEnemy(30, 100, 5, missalAddNum, 2 + lifeAddNum);
                    }
                    else
                    {
                        tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                        tankObject.GetComponent<Enemy>().SetEnemy(25, 90, 2, missalAddNum, lifeAddNum);
                    }
                }
                else if (tankNum == 1)
                {
                    // Bosses in this circle start with two extra lives on top of the rolled bonus.
                    tankObject = (GameObject)Instantiate(enemyBos, new Vector3(newX, thisY, newZ), rotation1);
                    tankObject.GetComponent<EnemyBoss>().SetEnemy(30, 100, 5, missalAddNum, 2 + lifeAddNum);
                }
                else
                {
                    tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                    tankObject.GetComponent<Enemy>().SetEnemy(25, 90, 2, missalAddNum, lifeAddNum);
                }
                tankNum--;
            }
        }
        //BOSS兵
        else if (circle1 == 4)
        {
            // After a full circle 3 has raised enemyNumStart, the formula exceeds the cap from the
            // first wave here. Each wave then has 8 tanks, or 9 with the coin-flip boss.
            enemyNumStart++;
            int tankNum = generalTankNum(wave1, circle1);
            if (tankNum > maxEnemyNumInOneWave) { tankNum = maxEnemyNumInOneWave; }
            bool isBoss = false;
            if (Random.Range(0, 2) == 1)
            {
                tankNum++;
                isBoss = true;
            }
            enemyNumNowInThisWave = tankNum;
            int disMin;
            if (wave1 < 4)
            {
                disMin = maxGeneralDis - ((wave1 - 1) * 20);
            }
            else
            {
                disMin = maxGeneralDis - 40 - ((wave1 - 3) * 10);
            }
            if (disMin < minGeneralDis) disMin = minGeneralDis;
            float angel;
            float thisX = mTransform.position.x;
            float thisZ = mTransform.position.z;
            float thisY = mTransform.position.y;
            Vector2 pos2;
            bool isTooNear = false;
            int num = 0;
            while (tankNum > 0)
            {
                int dis = disMin + Random.Range(-8, 9);
                angel = 5 * Mathf.Deg2Rad * Random.Range(0, 72);
                float newX = thisX + Mathf.Cos(angel) * dis;
                float newZ = thisZ + Mathf.Sin(angel) * dis;
                if (!PositiionIsOk(newX, newZ)) continue;
                isTooNear = false;
                pos2 = new Vector2(newX, newZ);
                for (int j = 0; j < num; j++)
                {
                    if (Vector2.Distance(pos2, poss[j]) < 11) isTooNear = true;
                }
                if (isTooNear) continue;
                poss[num++] = pos2;
                rotation1 = rotation1 * Quaternion.Euler(0, Random.Range(0, 36) * 10, 0);
                missalAddNum = 0;
                lifeAddNum = 0;
                lifeAddRoll = Random.Range(1, 101);
                missalAddRoll = Random.Range(1, 101);
                // The bonus table and boss placement match circle 3. The spawns differ only in the
                // sixth argument, 15, passed to every SetEnemy call.
                switch (wave1)
                {
                    case 1:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 2:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 3:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 3;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 21)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 4:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 5:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 3;
                        }
                        break;
                    case 6:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 1;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 1;
                        }
                        break;
                    case 7:
                        if (lifeAddRoll < 40)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                    case 8:
                        if (lifeAddRoll < 34)
                        {
                            lifeAddNum = 2;
                        }
                        if (missalControl.isUnclocked && missalAddRoll < 26)
                        {
                            missalAddNum = 2;
                        }
                        break;
                }
                if (tankNum == enemyNumNowInThisWave)
                {
                    if(isBoss)
                    {
                        tankObject = (GameObject)Instantiate(enemyBos, new Vector3(newX, thisY, newZ), rotation1);
                        tankObject.GetComponent<EnemyBoss>().SetEnemy(30, 100, 5, missalAddNum, 2 + lifeAddNum,15);
                    }
                    else
                    {
                        tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                        tankObject.GetComponent<Enemy>().SetEnemy(25, 90, 2, missalAddNum, lifeAddNum,15);
                    }
                }
                else if (tankNum == 1)
                {
                    tankObject = (GameObject)Instantiate(enemyBos, new Vector3(newX, thisY, newZ), rotation1);
                    tankObject.GetComponent<EnemyBoss>().SetEnemy(30, 100, 5, missalAddNum, 2 + lifeAddNum,15);
                }
                else
                {
                    tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                    tankObject.GetComponent<Enemy>().SetEnemy(25, 90, 2, missalAddNum, lifeAddNum,15);
                }
                tankNum--;
            }
        }
        else
        {
            // Circle 5 and above: always six tanks on a tight ring of 45 plus or minus 8 units,
            // whatever the wave number.
            int tankNum = 6;
            enemyNumNowInThisWave = tankNum;
            int disMin = 45;
            float angel;
            float thisX = mTransform.position.x;
            float thisZ = mTransform.position.z;
            float thisY = mTransform.position.y;
            Vector2 pos2;
            bool isTooNear = false;
            int num = 0;
            while (tankNum > 0)
            {
                int dis = disMin + Random.Range(-8, 9);
                angel = 5 * Mathf.Deg2Rad * Random.Range(0, 72);
                float newX = thisX + Mathf.Cos(angel) * dis;
                float newZ = thisZ + Mathf.Sin(angel) * dis;
                if (!PositiionIsOk(newX, newZ)) continue;
                isTooNear = false;
                pos2 = new Vector2(newX, newZ);
                for (int j = 0; j < num; j++)
                {
                    if (Vector2.Distance(pos2, poss[j]) < 11) isTooNear = true;
                }
                if (isTooNear) continue;
                poss[num++] = pos2;
                rotation1 = rotation1 * Quaternion.Euler(0, Random.Range(0, 36) * 10, 0);
                missalAddNum = 0;
                lifeAddNum = 0;
                lifeAddRoll = Random.Range(1, 101);
                missalAddRoll = Random.Range(1, 101);
                // One table serves every wave: a 39 percent chance of 2 extra lives, and a 29
                // percent chance of 2 missiles when unlocked.
                if (lifeAddRoll < 40)
                {
                    lifeAddNum = 2;
                }
                if (missalControl.isUnclocked && missalAddRoll < 30)
                {
                    missalAddNum = 2;
                }
                // tankNum counts down from 6, so the first three tanks placed are bosses and the
                // last three are regular.
                if (tankNum > 3)
                {
                    tankObject = (GameObject)Instantiate(enemyBos, new Vector3(newX, thisY, newZ), rotation1);
                    tankObject.GetComponent<EnemyBoss>().SetEnemy(30, 110, 5, missalAddNum, 2 + lifeAddNum,20);
                }
                else
                {
                    tankObject = (GameObject)Instantiate(enemy, new Vector3(newX, 0.132f, newZ), rotation1);
                    tankObject.GetComponent<Enemy>().SetEnemy(25, 90, 2, missalAddNum, lifeAddNum,20);
                }
                tankNum--;
            }
        }
    }
    /// <summary>
    /// Accepts a spawn spot only if it lies within the arena bounds, edges included, and outside
    /// every blocked rectangle. It returns false at the first test that fails.
    /// </summary>
    private bool PositiionIsOk(float x1, float z1)
    {
        if (x1 < xMin || x1 > xMax || z1 < zMin || z1 > zMax) return false;
        // Each clause is an open rectangle in x and z. A point strictly inside any of them is
        // rejected, while a point exactly on a rectangle edge passes.
        if ((-224.21f < x1 && x1 < -186.94f && z1 > -194.64f && z1 < -160f)/*最左下角障碍物*/
            || (-52.79f < x1 && x1 < -17.07f && z1 > -211.15f && z1 < -167.94f)
            || (97.08f < x1 && x1 < 166.74f && z1 > -237.47f && z1 < -179.9f)/*右下方*/
            || (-154.44f < x1 && x1 < -81.38f && z1 > -62.66f && z1 < -5.3f)
            || (169.93f < x1 && x1 < 202.17f && z1 > -104.55f && z1 < -83.2f)
            || (-202.99f < x1 && x1 < -173.82f && z1 > 130.94f && z1 < 163.8f)
            || (153.32f < x1 && x1 < 216.71f && z1 > 62.26f && z1 < 121.21f)
            || (94.3f < x1 && x1 < 132.72f && z1 > 28.07f && z1 < 60.65f)
            || (214.01f > x1 && x1 > 176.19f && z1 > 222.29f && z1 < 263.84f)/*右上角*/
            || (-224.21f < x1 && x1 < -186.94f && z1 > -194.64f && z1 < -160f)/*最左下角*/
            || (-46.26f < x1 && x1 < -10.46f && z1 > 189.57f && z1 < 229.22f)
            || (-217.4f < x1 && x1 < -146.5f && z1 > 219.32f && z1 < 270.5f)
            ) return false;
        return true;
    }
}
