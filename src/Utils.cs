//通用工具
using UnityEngine;

public class Utils
{
    //读本地的图片文件 (如缓存的头像)
    public static Sprite LoadSprite(string path)
    {
        // When LoadImage decodes the file, the texture takes the image's own size in place of 2x2.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(System.IO.File.ReadAllBytes(path));
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
    }

    //数字转显示文本，超过一万用万、亿显示
    public static string SwithToString(int num)
    {
        if (num < 10000)
        {
            return "" + num;
        }
        else if (num < 100000000)
        {
            // For example, 123456 gives 12.35万 and 250000000 gives 2.50亿.
            return (num / 10000d).ToString("0.00") + "万";
        }
        return (num / 100000000d).ToString("0.00") + "亿";
    }
}
