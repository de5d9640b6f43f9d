using UnityEngine;
  
public enum GMEventType
{
	//玩家的创建删除添加
	AddBall,
	WaitBall,
	ShootBall,
	StuffBall,
	DelBall,

	SwitchCastOutItemData,//切换提现方式

	HideAllBall,
	ShowAllBall,

	SynthesisAni,//合成移动动画

	UpdateBottomBox,

	ShowHand_TopCashOut,

	UnLock_Hecheng//解锁合成
}
public enum ShootState
{
	idle,
	stuff,
	shoot
}  

 

public enum BallState
{
	idle,
	Ready,//球已经准备好 顶部待收小球
	Battle,//主线进行中
	Bore//停留在舞台上
}
