using UnityEngine;
using UnityEngine.UI;

public class TopAdScroll : MonoBehaviour
{
    private ScrollRect rect;

    // Start is called before the first frame update
    void Start()
    {
        rect = GetComponent<ScrollRect>();
    }

    // Update is called once per frame
    void Update()
    {
        ScrollValue();
    }

    private void ScrollValue()
    {
        if (rect.horizontalNormalizedPosition > 1)
        {
            rect.horizontalNormalizedPosition = 0;
        }
        rect.horizontalNormalizedPosition += 0.05f * Time.deltaTime;
    }
}
