/*
 * Drives the top bar: it shows gold every frame, takes the head image from a PNG cache keyed by
 * the URL's MD5 or downloads and caches it, and manages the cash-out red point and hand guide.
 * ShowHand listens for ShowHand_TopCashOut, which BraleTecBasicData raises whenever the score is
 * set. On enable and on resume it reloads offline data and opens the offline window after half a
 * second. On pause and on quit it saves offline data and uploads player info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
public class TopBoxMgr : MonoBehaviour
{
    public Image ImgHead;
    public Text lbPlayGold;
    public GameObject Tixian_RedPoint;
    public GameObject Tixian_Hand;
    public GameObject LocalTips;
    // Start is called before the first frame update
    void Awake()
    {
        // Turns off multi-touch for the whole application, not just for this object.
        Input.multiTouchEnabled = false;
    }
    void Start()
    {
        // This subscription is paired with the removal in OnDestroy.
        GameEventConter.Instance.AddEvent(GMEventType.ShowHand_TopCashOut, ShowHand);
        Vector3 v = this.GetComponent<RectTransform>().anchoredPosition;
        this.GetComponent<RectTransform>().anchoredPosition = v;
        SetUserInfo();
        Tixian_RedPoint.SetActive(braleTecOtherData.IsShowTixianPoint);
        ShowHand();
        LocalTips.SetActive(BraleTecDataMgr.isLocal);
    }
    void OnDestroy()
    {
        GameEventConter.Instance.RemoveEvent(GMEventType.ShowHand_TopCashOut, ShowHand);
    }
    private void ShowHand(object[] args = null)
    {
        // While the guide counter is 0, the hand follows the score threshold: if getMiniMoney(0)
        // gives 5, the hand shows once the score passes 500. After that, the hand is hidden once
        // and the listener is removed.
        if (braleTecOtherData.IsShowTixianGuide == 0)
        {
            bool isShow = BraleTecBasicData.NowScore > BraleTecCashDictiorData.getMiniMoney(0) * 100;
            Tixian_Hand.SetActive(isShow);
        }
        else
        {
            if (Tixian_Hand.activeSelf)
            {
                Tixian_Hand.SetActive(false);
                GameEventConter.Instance.RemoveEvent(GMEventType.ShowHand_TopCashOut, ShowHand);
            }
        }
    }
    void OnEnable()
    {
        BraleTecOfflineData.loading_UserData();
        // Invoke finds the method by its name, so renaming gotoOffLineWindow breaks this call
        // without a compile error.
        Invoke("gotoOffLineWindow", 0.5f);
    }
    public void SetUserInfo()
    {

        if (BraleTecUseInfo.myData.headImgUrl != "")
        {
            GetImage(ImgHead, BraleTecUseInfo.myData.headImgUrl);
        }

    }
    void Update()
    {
        lbPlayGold.text = "" + (Utils.SwithToString(BraleTecBasicData.PlayerGold));
    }
    private void gotoOffLineWindow()
    {
        if (!BraleTecDataMgr.isDemo)
        {
            if (BraleTecOfflineData.isShowWindow())
            {
                // The offline window appears only outside demo mode, when BraleTecOfflineData
                // allows it and the guide step is past 2.
                if (BraleTecBasicData.PlayerGuide > 2)
                {
                    UIMgr.ins.ShowUI(GameUIType.OffLine);
                }
            }
        }

    }
    public void ClearAllPlayer()
    {
        // Removes every PlayerPrefs key, including both BraleTec records, but the static in-memory
        // data stays until it is loaded again.
        PlayerPrefs.DeleteAll();
        Debug.Log("<!------清除用户数据------->");
    }
    //打开提现窗口
    public void OpenCastOutWindow()
    {
        AsMgr.ins.statisticalYMEvents("tixian_click", "1");
        UIMgr.ins.ShowUI(GameUIType.CashOut);
        NewplayerMaskMgr._Ins.closeMask();
        if (braleTecOtherData.IsShowTixianPoint)
        {
            braleTecOtherData.IsShowTixianPoint = false;
            Tixian_RedPoint.SetActive(false);
        }
        if (braleTecOtherData.IsShowTixianGuide == 0)
        {
            bool isShow = BraleTecBasicData.NowScore > BraleTecCashDictiorData.getMiniMoney(0) * 100;
            if (isShow)
            {
                // Advancing the counter makes the ShowHand call below hide the hand and drop its
                // listener.
                braleTecOtherData.IsShowTixianGuide++;
                ShowHand();
            }

        }
        AsMgr.ins.statisticalYMEvents("mian_click", "提现");
    }
    public void OpenDividentsWindow()
    {
        UIMgr.ins.ShowUI(GameUIType.Dividents);
    }
    public void OpenSettingsWindow()
    {
        UIMgr.ins.ShowUI(GameUIType.Setting);
        AsMgr.ins.statisticalYMEvents("mian_click", "设置");
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // True means the app is going to the background; false means it has resumed.
        if (pauseStatus)
        {
            BraleTecOfflineData.writeData();
            NetMgr.uploadInfo();
        }
        else
        {
            BraleTecOfflineData.loading_UserData();
            Invoke("gotoOffLineWindow", 0.5f);
        }
    }
    //IOS数据保存离开区域
    private void OnApplicationQuit()
    {
        BraleTecOfflineData.writeData();
        NetMgr.uploadInfo();
    }
    public void GetImage(Image ImageSprite, string url)
    {
        string name = NetMgr.GetMD5(url);
        // The cache path is persistentDataPath/DownloadPng/<MD5 of url>.png, the same name
        // SaveTextureToFile writes.
        string filePath = Application.persistentDataPath + "/DownloadPng/" + name + ".png";
        if (System.IO.File.Exists(filePath))
        {
            //读缓存的头像文件
            ImageSprite.sprite = Utils.LoadSprite(filePath);
        }
        else
        {
            StartCoroutine(DownloadImage(ImageSprite, url));
        }
    }
    IEnumerator DownloadImage(Image ImgHeadurl, string url)
    {
        UnityWebRequest www = UnityWebRequest.Get(url);
        // The true argument keeps the texture readable, which EncodeToPNG in SaveTextureToFile
        // needs.
        DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
        www.downloadHandler = downloadTexture;
        yield return www.SendWebRequest();
        Texture2D texture = null;
        if (!www.isNetworkError && !www.isHttpError)
        {
            texture = downloadTexture.texture;
            // The sprite covers the whole texture and has its pivot at the bottom-left corner.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            ImgHeadurl.sprite = sprite;
            string textureName = NetMgr.GetMD5(url) + ".png";
            //写入文件
            SaveTextureToFile(texture, textureName);
        }
        // The request is disposed on both success and error; on error the image keeps its current
        // sprite.
        www.Dispose();

    }
    void SaveTextureToFile(Texture2D texture, string fileName)
    {
        byte[] bytes = texture.EncodeToPNG();
        string filePath = Application.persistentDataPath + "/DownloadPng/";
        if (!System.IO.Directory.Exists(filePath))
        {
            System.IO.Directory.CreateDirectory(filePath);
        }
        // FileMode.Create overwrites any existing file with the same name.
        System.IO.FileStream _FileStream = System.IO.File.Open(filePath + fileName, System.IO.FileMode.Create);
        System.IO.BinaryWriter _BinaryWriter = new System.IO.BinaryWriter(_FileStream);
        _BinaryWriter.Write(bytes);
        _FileStream.Close();
    }
}
