/*
 * Shows one sign-in day cell: UpdateData reads the entry for day from BraleTecSigninData and sets
 * the labels, lock overlay, outline colours and today highlight from it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Signin Item 签到子项
/// </summary>

public class signinItem : MonoBehaviour
{
    /// <summary>
    /// This is the key passed to BraleTecSigninData.GetDataForID, so it must be set before
    /// UpdateData runs.
    /// </summary>
    public int day;
    public Text lbDay;//当前天数
    public Text lbReward;//当前天奖励
    public GameObject chooseBG;//当前日期选中状态
    public GameObject lockBG;

    public void UpdateData()
    {
        SigninData tempData = BraleTecSigninData.GetDataForID(day);

        lbDay.text = tempData.name;
        lbReward.text = tempData.rewardNum + "";

        // Any non-zero pass counts as locked. A locked cell shows the overlay, never shows the
        // highlight, and gets a different outline colour from unlocked cells.
        bool isLock = (tempData.pass != 0);
        lockBG.SetActive(isLock);

        lbDay.color = Color.white;
        lbReward.color = Color.white;

        if (isLock)
        {
            chooseBG.SetActive(false);
            Color m_Color = new Color(141 / 255f, 85 / 255f, 44 / 255f);
            lbDay.GetComponent<Outline>().effectColor = m_Color;
            lbReward.GetComponent<Outline>().effectColor = m_Color;
        }
        else
        {
            Color m_Color = new Color(  91 / 255f, 91 / 255f, 91 / 255f);
            lbDay.GetComponent<Outline>().effectColor = m_Color;
            lbReward.GetComponent<Outline>().effectColor = m_Color; 
            // Only an unlocked cell whose day equals SigninToday is highlighted.
            if (day == BraleTecSigninData.SigninToday)
            {
                chooseBG.SetActive(true);
            }
            else
            {
                chooseBG.SetActive(false);
            }
        }
    }

}
