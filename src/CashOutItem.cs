/*
 * Component with private fields for one cash-out entry: IDs, thresholds, amount and an unlock
 * flag; Start, Update and SwitchData have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

//提现配置表
public class CashOutItem : MonoBehaviour
{

    //===== 表中读取数据 =====
    //条目ID
    private int id;
    //商品ID
    private int goods_ID;
    //解锁VIP等级
    private int maxVideo;
    //解锁等级
    private int maxLevel;
    //提现金额 
    private float cashNum;

    //是否解锁
    private bool isPass;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    //数据切换 
    public void SwitchData() { }

}
