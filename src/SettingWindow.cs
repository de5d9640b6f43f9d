/*
 * Settings panel that shows the player's avatar, name and highest level, with sound and music
 * toggles. OnInit binds both SlideBtn toggles to SoundMgr and starts loading the avatar. GetImage
 * serves the avatar from a disk cache named by the MD5 of its URL, and otherwise downloads it in a
 * coroutine that writes the PNG into that cache. When BraleTecDataMgr.isLocal is true, an input
 * field lets EndEdit set the highest level directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingWindow : BaseUI
{

    public Image Usehead;
    public Text lbName;
    public Text lbLevel;
    public SlideBtn SoundBtn;
    public SlideBtn MusicBtn;
    public InputField ChooseInput;

    public int showLevel;
    /// <summary>
    /// A failed parse still sets showLevel to 0 through the out parameter, but it returns before
    /// any game data changes. Valid input is clamped to 1..MaxLevel: with MaxLevel 30, 45 becomes
    /// 30 and -3 becomes 1. The result is then written to HighestLevel and passed to SynthesisMgr.
    /// </summary>
    public void EndEdit(string value)
    {
        if (!int.TryParse(value, out showLevel))
            return;
        if (showLevel >= BraleTecBasicData.MaxLevel)
            showLevel = BraleTecBasicData.MaxLevel;
        else if (showLevel < 1)
            showLevel = 1;
        BraleTecBasicData.HighestLevel = showLevel;

        SynthesisMgr.ins.UpdateSynthesisMap_allLevel_Item(showLevel);

    }

    protected override void OnShow(object[] param)
    {
        lbLevel.text = "" + BraleTecBasicData.HighestLevel;
        ChooseInput.onEndEdit.AddListener(EndEdit);
        ChooseInput.gameObject.SetActive(BraleTecDataMgr.isLocal);
        lbLevel.text = "" + BraleTecBasicData.HighestLevel;

    }



    protected override void OnHide()
    {
    }


    protected override void OnInit()
    {
        MusicBtn.Init(SwitchMusic, SoundMgr.ins.isOpenMusic);
        SoundBtn.Init(SwitchSound, SoundMgr.ins.IsOpenSound);

        GetImage(Usehead, BraleTecUseInfo.myData.headImgUrl);
        lbName.text = BraleTecUseInfo.myData.nickName;
    }


    protected override void OnAwake()
    {
    }

    protected override void OnDestroy()
    {
    }


    // 开启或关闭音乐
    private void SwitchMusic(bool isOn)
    {
        SoundMgr.ins.isOpenMusic = isOn;

        Debug.Log("@___SwitchMusic__" + isOn);
    }

    //开启或者关闭音效
    private void SwitchSound(bool isOn)
    {
        Debug.Log("@___SwitchSound__" + isOn);
        SoundMgr.ins.IsOpenSound = isOn;

    }



    public void GetImage(Image ImageSprite, string url)
    {
        string HeadPngName = NetMgr.GetMD5(url);
        // Cache path is persistentDataPath/DownloadPng/<MD5 of url>.png, the same name
        // SaveTextureToFile writes, so a second call for the same URL skips the network.
        string HeadPngPath = Application.persistentDataPath + "/DownloadPng/" + HeadPngName + ".png";
        if (System.IO.File.Exists(HeadPngPath))
        {
            //已有头像
            ImageSprite.sprite = Utils.LoadSprite(HeadPngPath);
            return;
        }
        StartCoroutine(DownloadImage(ImageSprite, url));
    }

    IEnumerator DownloadImage(Image ImgHeadurl,string url)//头像url
    {
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get(url);
        // Passing true keeps the texture readable, which EncodeToPNG needs when the texture is
        // saved below.
        UnityEngine.Networking.DownloadHandlerTexture downloadTexture = new UnityEngine.Networking.DownloadHandlerTexture(true);

        www.downloadHandler = downloadTexture;
        yield return www.SendWebRequest();
        Texture2D texture = null;
        // On a network or HTTP error the image keeps its current sprite and nothing is cached.
        if (!www.isNetworkError && !www.isHttpError)
        {
            texture = downloadTexture.texture;

            Sprite sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            ImgHeadurl.sprite = sp;

            string FileName = NetMgr.GetMD5(url) + ".png";

            SaveTextureToFile(texture, FileName);
        }
        www.Dispose();
    }

    private void SaveTextureToFile(Texture2D texture, string fileName)
    {
        byte[] bytes = texture.EncodeToPNG();
        string Path = Application.persistentDataPath + "/DownloadPng/";
        if (!System.IO.Directory.Exists(Path))
        {
            System.IO.Directory.CreateDirectory(Path);//创建路径file
        }

        // FileMode.Create overwrites any earlier file with the same name.
        System.IO.FileStream files = System.IO.File.Open(Path + fileName, System.IO.FileMode.Create);
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(files);
        writer.Write(bytes);
        files.Close();
    }




}
