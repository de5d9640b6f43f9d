/*
 * Each GUI pass reads BraleTecDataMgr.isLocal into a local and draws nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class OnGuiLog : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
    private void OnGUI()
    {
        bool t = BraleTecDataMgr.isLocal;
    }


}
