/*
 * Shows the video-count requirement row. Start hides the second and third labels and all three
 * images, so each list needs at least three entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class wallet_ItemHr : MonoBehaviour
{
    public List<Text> lbMissonList;
    public List<Image> ImgMissonList;

    // Start is called before the first frame update
    void Start()
    {
        lbMissonList[1].gameObject.SetActive(false);
        lbMissonList[2].gameObject.SetActive(false);

        ImgMissonList[0].gameObject.SetActive(false);
        ImgMissonList[1].gameObject.SetActive(false);
        ImgMissonList[2].gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {

    }

    public void UpdataData_Video(int needVideo)
    {
        lbMissonList[0].text = "-需视频币<color=#EB564F>(" + BraleTecCashDictiorData.nowVideoCount + "/" + needVideo + ")</color>";
        // The first image appears once the watched count reaches the requirement: shown at 5 of 5,
        // hidden at 3 of 5.
        ImgMissonList[0].gameObject.SetActive(BraleTecCashDictiorData.nowVideoCount >= needVideo);

    }
}
