/*
 * Builds a 7-column by 4-row grid of EnemyBox cells at start and keeps up to
 * BraleTecBasicData.MaxEneny enemies on it, preferring cells with no occupied neighbour. MapBoxIDs
 * works as a partition: indices below Count - EnemyNum hold free cell ids and the tail holds
 * occupied ones, so buildNewEnemy and reBuildEnemy each move one id across the boundary with a
 * single swap. findEnemyBox recurses until the cap is reached, a pick hits a showing cell, or 256
 * tries pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapMgr : MonoBehaviour
{
    public static MapMgr ins;

    private Transform[] enemys;
    private List<GameObject> EnemyList = new List<GameObject>();
    /// <summary>
    /// Maps column index, then row index, to its EnemyBox; a cell's id is column × 4 + row.
    /// </summary>
    private Dictionary<int, Dictionary<int, EnemyBox>> EnemyMap = new Dictionary<int, Dictionary<int, EnemyBox>>();

    public List<int> MapBoxIDs = new List<int>();
    public EnemyBox[] EnemyBoxList;
    private float mapBoxSize = 128;
    private int maxLineNum = 4;
    private int maxRankNum = 7;
    private int FindBoxTime;
    public int EnemyNum = 0;
    private void Awake()
    {
        ins = this;
        enemys = LoadPrefab("Prefab/EnemyPrefab");
    }
    void Start()
    {
        buildMap();
    }
    void Update()
    {

    }
    //初始化地图的交互方块
    private void buildMap()
    {
        Dictionary<int, Dictionary<int, EnemyBox>> EnemyDic = new Dictionary<int, Dictionary<int, EnemyBox>>();
        for (int c = 0; c < maxRankNum; c++)//列
        {
            Dictionary<int, EnemyBox> Dic = new Dictionary<int, EnemyBox>();
            for (int r = 0; r < maxLineNum; r++)//行
            {
                GameObject obj = new GameObject();
                obj.AddComponent<RectTransform>();
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(mapBoxSize, mapBoxSize);
                obj.AddComponent<EnemyBox>();
                obj.name = "MapBox" + (c + 1) + "_" + (r + 1);
                obj.transform.SetParent(this.transform);
                // Columns step 128 right from x = -453 and rows step 128 down from y = 210, so
                // column 2, row 1 sits at (-197, 82).
                obj.transform.localPosition = new Vector3(-453 + mapBoxSize * c, 210 - mapBoxSize * r, 0);
                obj.transform.localScale = Vector3.one;
                Dic.Add(r, obj.GetComponent<EnemyBox>());
                // The id is the cell's position in MapBoxIDs, so ids run from 0 to 27 in
                // column-major order, matching the arithmetic in deconstruction_BoxID.
                obj.GetComponent<EnemyBox>().init(MapBoxIDs.Count);
                MapBoxIDs.Add(MapBoxIDs.Count);
            }
            EnemyDic.Add(c, Dic);
        }
        EnemyMap = EnemyDic;
        InitEnemy();
    }
    public Transform[] LoadPrefab(string path)
    {
        var prefabs = Resources.LoadAll(path);
        Transform[] enemys = new Transform[prefabs.Length];
        for (int i = 0; i < enemys.Length; i++)
        {
            enemys[i] = (prefabs[i] as GameObject).transform;
        }
        return enemys;
    }
    //创建敌人角色
    public Transform CreateEnemy()
    {
        int r = UnityEngine.Random.Range(0, enemys.Length);
        Transform newEnemy = Instantiate(enemys[r]);
        Enemy enemy = newEnemy.GetComponent<Enemy>();
        enemy.lbNumber.transform.rotation = Quaternion.Euler(0, 0, 0);//设置数字顺应
        enemy.Init();
        return newEnemy;
    }
    //初始化敌人；
    private void InitEnemy()
    {
        if (EnemyMap.Count == 0)
        {
            Debug.LogError("地图未初始化！！！");
            return;
        }
        if (EnemyMap[0].Count == 0)
        {
            Debug.LogError("地图未初始化！！！");
            return;
        }
        FindBoxTime = 0;
        findEnemyBox();
    }

    //重生敌人 原地重生  在随机重生敌人
    public void reBuildEnemy(int id)//id  当前死亡敌人的ID
    {
        FindBoxTime = 0;
        // With 28 cells and 3 enemies the boundary index is 25: the dead cell's id is swapped into
        // slot 25 and EnemyNum drops to 2, so slot 25 joins the free range 0 to 25.
        int t = MapBoxIDs.IndexOf(id);
        int newIndex = MapBoxIDs.Count - EnemyNum;//小于这个ID可以生成敌人
        int newid = MapBoxIDs[newIndex];
        MapBoxIDs[newIndex] = MapBoxIDs[t];
        MapBoxIDs[t] = newid;
        EnemyNum--;
        findEnemyBox();
    }
    //查找可以构建敌人的ID 优先查找比较独立的ID
    private void findEnemyBox()
    {
        if (EnemyNum >= BraleTecBasicData.MaxEneny)
        {
            return;
        }
        int newIndex = MapBoxIDs.Count - EnemyNum;//小于这个ID可以生成敌人
        FindBoxTime++;
        // Caps the retries of one search at 256 (twice the box size); the count is reset to 0
        // whenever an enemy is placed or removed.
        if (FindBoxTime > mapBoxSize * 2)
        {
            return;
        }
        int r = UnityEngine.Random.Range(0, newIndex);
        int id = MapBoxIDs[r];
        // A picked cell that already shows ends this search without placing anything.
        bool isbuild = deconstruction_BoxID(id);
        if (isbuild)
        {
            return;
        }
        int Count = CheckBox(id);
        // A cell is used only if none of its four neighbours shows and its id is not 27; otherwise
        // the search retries recursively.
        if (Count == 0 && id != MapBoxIDs.Count - 1)
        {
            buildNewEnemy(r);
        }
        else
        {
            findEnemyBox();
        }
    }
    //检查周围的Box
    private int CheckBox(int id)
    {
        int Count = 0;
        // Ids ±4 are the same row in the neighbouring columns, and ids ±1 are the rows above and
        // below in the same column, checked against id % 4 so a column's end never wraps into the
        // next. For example, id 7 checks 11, 3 and 6, but not 8.
        int IDDown = id + maxLineNum;
        if (IDDown < MapBoxIDs.Count)
        {
            bool isbuild = deconstruction_BoxID(IDDown);
            if (isbuild)
            {
                Count++;
            }
        }
        int IDUP = id - maxLineNum;
        if (IDUP >= 0)
        {
            bool isbuild = deconstruction_BoxID(IDUP);
            if (isbuild)
                Count++;
        }
        int LeftRight = id % maxLineNum;
        //左边
        if (LeftRight - 1 >= 0)
        {
            bool isbuild = deconstruction_BoxID(id - 1);
            if (isbuild)
                Count++;
        }
        if (LeftRight + 1 < maxLineNum)
        {
            bool isbuild = deconstruction_BoxID(id + 1);
            if (isbuild)
                Count++;
        }
        return Count;
    }

    private bool deconstruction_BoxID(int Id)
    {
        int rank = Id / maxLineNum;
        int line = Id % maxLineNum;
        return EnemyMap[rank][line].isShow;
    }
    //创建新的敌人
    private void buildNewEnemy(int AimBoxID)//
    {
        int id = MapBoxIDs[AimBoxID];
        int rank = id / maxLineNum;
        int line = id % maxLineNum;
        EnemyMap[rank][line].CreateEnemy();

        // Swaps the chosen id with the last free slot (index 27 when there are 28 cells and no
        // enemies), moving it into the occupied tail.
        int newIndex = MapBoxIDs.Count - EnemyNum - 1;
        int newid = MapBoxIDs[newIndex];
        MapBoxIDs[newIndex] = MapBoxIDs[AimBoxID];
        MapBoxIDs[AimBoxID] = newid;
        //小于这个ID可以生成；
        EnemyNum++;
        FindBoxTime = 0;
        findEnemyBox();
    }
}
