using UnityEngine;


public enum GameUIType
{
	levelUp =1,//-等级升级
	cashWindow,//-合成获得现金
	turnTable,//-转盘
	levelCashOut,//-等级提现
	Dividents,//-红包来袭
	RewardBox,//-奖励盲盒
	AddLife,//-添加体力
	Misson, //任务
	GetCost, //获得成本
	CashOut,
	walletData, //钱包数据
	walletExplain,
	Setting,
	Illustrated,
	OffLine,//离线
	commonReward, //公共奖励
	signin,
	LogOff,
	CashOutSuccess,
    commonTips
}
