//通用工具

public class Utils
{
    //数字转显示文本，超过一万用万、亿显示
    public static string SwithToString(int num)
    {
        if (num < 10000)
        {
            return "" + num;
        }
        else if (num < 100000000)
        {
            return (num / 10000d).ToString("0.00") + "万";
        }
        return (num / 100000000d).ToString("0.00") + "亿";
    }
}
