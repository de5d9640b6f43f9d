using UnityEngine;

//消费

public enum CostType
{
    lihongBao=1,//红包雨
    heCheng,//合成
    qiPang,//气泡
    misson,//任务
    blockhongBao,//方块红包
    rewardZone_Min,//小宝箱
    rewardZone_Big,//大宝箱
    bigGoldZone,//大金币堆
    middleGoldZone,//中金币堆
    miniGoldZone,//小金币堆
    LevelUp,//等级提升赠送
    TurnTable_Gold,//转盘金币
    TurnTable_Coin,//转盘硬币
    OffLine,//离线奖励
    signin,//签到
}
