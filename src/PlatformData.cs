//各个平台的参数
public class PlatformData
{
    public int os; //平台  1 IOS  2 安卓
    public string game = "tlgq";
    public string channel = "tt"; //tt   ks  vivo  mi  oppo  sogou
}

public class UserInfo
{
    public string openid = "";    //openid 
    public string inviteCode = "";  //邀请码 
    public string headImgUrl = "";   //头像URL
    public string nickName = "游客";   //昵称
}
