/*
 * Shows a speech bubble above a world point and destroys it after destroyTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterWorldItem : MonoBehaviour
{

    public Image talkBac;
    public Text talkText;
    public void Init(Vector3 worldPosition, string content,float destroyTime,Vector3 scale,int talkType = 0)
    {
        Vector3 uiPoint = Camera.main.WorldToScreenPoint(worldPosition);
        ImageUtil.SetSprite(talkBac,talkType == 0?"baozakuang":"duihuakuang");
        // The screen point is mapped into an 854 by 480 frame centred on the origin: the screen
        // centre gives (0,0) and the top-right corner gives (427,240).
        transform.localPosition = new Vector3((uiPoint.x / Screen.width - 0.5f) * 854, (uiPoint.y / Screen.height - 0.5f) * 480, 0);
        transform.localScale = scale;
        talkText.text = content;

        Invoke("DestroySelf", destroyTime);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
