/*
 * Marks one map slot. CreateEnemy asks MapMgr for a block and parents it here, and StartIdle marks
 * the slot empty and asks MapMgr to rebuild it by ID.
 */
using UnityEngine;

public class EnemyBox : MonoBehaviour
{
    public bool isShow;
    public int ID;
    float idleTime = 10;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(int id)
    {
        ID = id;
    }

    public void CreateEnemy()
    {
        Transform tgraphic = MapMgr.ins.CreateEnemy();
        // A null result means no block was made, and isShow keeps its old value.
        if (tgraphic != null)
        {
            tgraphic.position = transform.position;
            tgraphic.SetParent(transform);
            tgraphic.localScale = Vector3.one;
            isShow = true;
        }
    }
    public void StartIdle()
    {
        isShow = false;
        MapMgr.ins.reBuildEnemy(ID);
    }
}
