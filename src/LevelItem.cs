/*
 * Drives one node on the level-select map: it draws the node's open state, type icon or boss model
 * and last-level highlight, lays out two line segments to the next node, animates those lines
 * filling in when a level opens, and starts the level when clicked. RefreshLevel caches the level
 * message in mes, and StartGame later reads the level type from it, so RefreshLevel must run
 * before StartGame. PlayNextLevelTween adds overlay lines that shineDot grows before it fires the
 * callback. A later RefreshLevel destroys those overlays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelItem : MonoBehaviour
{
    public Image levelStatus;
    public Image typeIcon;
    public Transform BossModelPos;
    public GameObject BossLevelIcon;
    public Text levelIdLabel;
    public Image line;
    public Image line2;
    public Image[] stars;
    public GameObject closeObj;
    public int levelId;
    public Text levelNumSelect;
    public Text levelNumUnselect;

    private GameObject newLevelEffect;

    public Transform middlePos;
    public GameObject newLevelEffectPrefab;
    private GameObject openNewLevelEffect;
    public GameObject openNewEffectPrefab;
    private GameObject BossEffect;
    public GameObject BossEffectPrefab;
    private bool isShowBossEffect = false;
    public float normalcale = 0.8f;//创建出的线段比实际的多50，因此需要将随即创建的线段缩放至原长度*0.8
    /// <summary>
    /// Width in pixels shared by the laid-out lines (ResetOneLine) and the growing overlay lines
    /// (AddOpenLine).
    /// </summary>
    private int lineWidth = 22;
    public void RefreshLevel()
    {
        // Cached for StartGame, which reads mes.Full_Message.levelType; until this runs, mes is
        // null.
        mes = ModelLevelManager.instance.getModelLevelSimpleMessage(levelId);
        levelIdLabel.text = levelId.ToString();
        RefreshStars();
        // The closed overlay is shown whenever the level is not open.
        closeObj.SetActive(!mes.isOpen);

        //最后一关

        if (levelId == ModelLevelManager.instance.lastLevelIndex())
        {
            // Branch for the node whose id equals lastLevelIndex(): it gets the alternate base
            // sprite, the selected number text, the glow effect and the rotating background.
            ImageUtil.SetSprite(levelStatus, "xuanguan_dizuo2");
            ImageUtil.SetSprite(line, "xuanguan_huijiantou");
            ImageUtil.SetSprite(line2, "xuanguan_huijiantou");
            SetLevelNums(true);
            ShowNewLevelEffect();
            ShowLastLvelTextAni();
        }
        else
        {

            // Nodes below lastLevelIndex() get the same arrow sprite AddOpenLine puts on the
            // overlay; the rest keep the sprite also used by the lastLevelIndex() node.
            if (levelId < ModelLevelManager.instance.lastLevelIndex())
            {
                ImageUtil.SetSprite(line, "xuanguan_huajiantou");
                ImageUtil.SetSprite(line2, "xuanguan_huajiantou");
            }
            else
            {
                ImageUtil.SetSprite(line, "xuanguan_huijiantou");
                ImageUtil.SetSprite(line2, "xuanguan_huijiantou");

            }
            // A node that was the last one before may still hold its glow object, so it is hidden
            // rather than destroyed and can be reused by ShowNewLevelEffect.
            if (newLevelEffect != null)
            {
                newLevelEffect.SetActive(false);
            }
            ImageUtil.SetSprite(levelStatus, "xuanguan_dizuo");
            SetLevelNums(false);
            HideLastLevelAni();
        }
        // The first segment is hidden on every chapter boundary, e.g. with LevelsPerChapter 10 the
        // nodes 10, 20, 30 hide it while line2 stays. If RefreshLevel runs after RefreshLine, this
        // overrides the active state ResetOneLine set.
        line.gameObject.SetActive(((levelId) % ModelLevelManager.LevelsPerChapter == 0) ? false : true);


        if (spFinger != null)
        {
            spFinger.SetActive(false);
        }

        // Overlays from an earlier PlayNextLevelTween are removed so a refresh never leaves a
        // half-grown or duplicate line on top.
        if (openLine1 != null)
        {
            Destroy(openLine1.gameObject);
        }
        if (openLine2 != null)
        {
            Destroy(openLine2.gameObject);
        }


        //关卡类型
        switch (mes.Full_Message.levelType)
        {
            // Both of these level types share one icon.
            case (int)LevelType.GetPickup:
            case (int)LevelType.KillSpecialEnemy:
                ImageUtil.SetSprite(typeIcon, "xuanguan_paokutubiao");
                break;
            case (int)LevelType.HoldTime:
                ImageUtil.SetSprite(typeIcon, "xuanguan_feixingtubiao");
                break;
            case (int)LevelType.KillEnemy:
                ImageUtil.SetSprite(typeIcon, "xuanguan_shejitubiao");
                break;
            // Boss levels replace the icon with a model: children of BossModelPos are cleared
            // first so repeated refreshes do not stack models. The prefab is loaded from
            // Resources/ModelLevel/ plus iconSpriteName, and a missing prefab only logs.
            case (int)LevelType.KillBoss:
                typeIcon.gameObject.SetActive(false);
                BossModelPos.DeleteAllChild();
                UnityEngine.Object bossPrefab = Resources.Load("ModelLevel/" + mes.Full_Message.iconSpriteName);
                if (bossPrefab != null)
                {
                    GameObject bossModel = Instantiate(bossPrefab) as GameObject;
                    bossModel.transform.SetParentAndInit(BossModelPos);
                }
                else
                {
                    Debug.Log("Resources/ModelLevel/" + mes.Full_Message.iconSpriteName + "未找到！！！");
                }
                BossLevelIcon.SetActive(true);
                break;
        }
    }


    private void SetLevelNums(bool isLast)
    {
        levelNumSelect.gameObject.SetActive(isLast);
        levelNumUnselect.gameObject.SetActive(!isLast);
    }


    private void RefreshStars()
    {
        // Hides the whole star container, the parent of the first star, so stars must hold at
        // least one element.
        stars[0].transform.parent.gameObject.SetActive(false);
    }


    public void ShowLastLvelTextAni()
    {
        // The rotating background is created once and reused. Sibling index 0 makes it draw behind
        // the other children of levelStatus.
        if (rotBac == null)
        {
            rotBac = levelStatus.transform.AddChild(rotateBacPrefab);
            rotBac.transform.SetSiblingIndex(0);
        }
    }


    private void HideLastLevelAni()
    {
        // Unity's Destroy takes effect at the end of the frame, after which rotBac compares equal
        // to null, so a later ShowLastLvelTextAni creates a fresh one.
        if (rotBac != null)
        {
            GameObject.Destroy(rotBac);
        }
    }


    public void PlayNextLevelTween(CallBack_Void callBack, LevelItem lastLevel = null)
    {

        HowinLog.Log("Play new Level ani");
        this.lastLevel = lastLevel;
        this.callBack = callBack;
        // Both overlays start at zero height on top of the real lines, and shineDot grows them in
        // order.
        openLine1 = AddOpenLine(line);
        openLine2 = AddOpenLine(line2);

        StartCoroutine(shineDot());
    }


    private IEnumerator shineDot()
    {
        // Each overlay grows by 200 units per second until it reaches its real line's height,
        // first line and then line2. A 100-unit line therefore takes about half a second. callBack
        // is then called without a null check, and the open effect is requested for the next level
        // id.
        while (openLine1.rectTransform.sizeDelta.y < line.rectTransform.sizeDelta.y)
        {
            openLine1.rectTransform.sizeDelta += new Vector2(0, 200) * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        while (openLine2.rectTransform.sizeDelta.y < line2.rectTransform.sizeDelta.y)
        {
            openLine2.rectTransform.sizeDelta += new Vector2(0, 200) * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        callBack();
        GameLevelsPanel.instance.ShowOpenNewLevelEffect(levelId + 1);
        yield return null;
    }


    private Image AddOpenLine(Image image)
    {
        // The overlay is added as a child of this node from the given line's object, so the same
        // world position and rotation are copied to line it up. Its height is set to zero so
        // shineDot can grow it.
        Image pic = transform.AddChild(image.gameObject).GetComponent<Image>();
        ImageUtil.SetSprite(pic, "xuanguan_huajiantou");
        pic.transform.position = image.transform.position;
        pic.transform.rotation = image.transform.rotation;
        pic.rectTransform.sizeDelta = new Vector2(lineWidth, 0);
        return pic;
    }


    private void ShowNewLevelEffect()
    {
        // The glow object is made from the prefab only once and is reactivated afterwards. Nothing
        // happens while isShowBossEffect is set.
        if (!isShowBossEffect)
        {
            if (newLevelEffect != null)
            {
                newLevelEffect.SetActive(true);
            }
            else
            {
                newLevelEffect = transform.AddChild(newLevelEffectPrefab);
            }
        }
    }


    public void ShowOpenNewEffect()
    {
    }


    private void ResetOneLine(Image line, Vector2 start, Vector2 end)
    {
        // The sprite has a fixed extra length, so the height is the point distance divided by
        // normalcale: a distance of 80 with 0.8 gives 100, then truncated to an int.
        float distance = Vector2.Distance(start, end) / normalcale;//由于线段长度比理想的线段长50，故将线段长度调整为理想线段长
        line.rectTransform.sizeDelta = new Vector2(lineWidth, (int)distance);
        float ydistance = end.y - start.y;
        float xdistance = end.x - start.x;
        float angle = Mathf.Atan((end.y - start.y) / (end.x - start.x));
        line.transform.localEulerAngles = new Vector3(0, 0, GetAngle(start, end));
        // The node whose id equals getLevelLength() has no next node, so its line is hidden.
        if (levelId == ModelLevelManager.instance.getLevelLength())
        {
            line.gameObject.SetActive(false);
        }
        else
        {
            line.gameObject.SetActive(true);
        }
    }


    public void RefreshLine()
    {
    }


    public void RefreshLine(LevelItem next)
    {
        // The bend point is this node's local position plus middlePos's local offset. This node
        // and next must share a parent for their local positions to be comparable.
        Vector2 middle = transform.localPosition + middlePos.localPosition;
        Vector2 start = new Vector2(transform.localPosition.x, transform.localPosition.y);
        Vector2 end = new Vector2(next.transform.localPosition.x, next.transform.localPosition.y);
        // The first segment runs from this node to the bend point, the second from the bend point
        // to next.
        ResetOneLine(line, start, middle);
        ResetOneLine(line2, middle, end);
    }


    /// <summary>
    /// Returns the Z rotation that turns a line image, whose length runs along its local up axis,
    /// to point from start to end. atan of the slope gives -90..90 degrees. Rightward lines add 270
    /// and leftward lines add 90. Example: start (0,0), end (10,10) gives atan(1)=45, then 315,
    /// which turns up toward up-right. End (-10,10) gives -45+90=45, pointing up-left.
    /// </summary>
    public float GetAngle(Vector2 start, Vector2 end)
    {
        float angle = Mathf.Atan((end.y - start.y) / (end.x - start.x));
        angle = angle / Mathf.PI * 180;
        float lineAngle = 0;

        if ((end.y >= start.y) && (end.x > start.x))
        {
            lineAngle = 270 + angle;
        }
        else if ((end.y > start.y) && (end.x < start.x))
        {
            lineAngle = angle + 90;
        }
        else if ((end.y < start.y) && (end.x > start.x))
        {
            lineAngle = 270 + angle;
        }
        else if ((end.y < start.y) && (end.x < start.x))
        {
            lineAngle = angle + 90;
        }
        else if ((end.y == start.y) && (end.x < start.x))
        {
            lineAngle = 0;
        }
        else
        {
            lineAngle = 90;
        }
        return lineAngle;
    }

    public void StartGame()
    {
        MusicManager.instance.PlayBtnClick();
        // The level id is set before enterGame so the manager checks this level's entry
        // conditions.
        ModelLevelManager.instance.CurLevelID = levelId;
        AldeniaManager.instance.logSender.SendPageLog(false,"关卡列表界面","打开关卡"+levelId,"");
        EnterGameResult result = ModelLevelManager.instance.enterGame();
        if (result == EnterGameResult.Access)
        {
            LTUIInterface.instance.CurLevelType = (LevelType)mes.Full_Message.levelType;
            LTUIInterface.instance.CurChallengeId = -1;
            // The stored UINowModelLevel is what LoadGameSceneUI.Show logs when entering the game.
            GameDataManager.setVal(G_DataType.UINowModelLevel, levelId);
            UIManager.instance.ShowPanel("DemoStartPanel", 150);
        }
        else 
        {
            // Each refused result shows its own tip. Any result not listed here does nothing.
            if (result == EnterGameResult.PreLevelIsNotPass)
            {
                UIManager.instance.showAlertTip(LanguageManager.GetString("上一关尚未通过，无法进入游戏！"));
                return;
            }
            if (result == EnterGameResult.StarBarrier)
            {
                UIManager.instance.showAlertTip("已获得星星数不足，无法开启本关卡！");
                return;
            }
            if (result == EnterGameResult.PhysicsIsNotEnough)
            {
                UIManager.instance.showAlertTip("体力不足，无法进入关卡！");
                return;
            }
        }
    }

    private ModelLevelSimpleMessage mes;
    private Image openLine1;
    private Image openLine2;
    private LevelItem lastLevel;
    private CallBack_Void callBack;
    public GameObject fingerPrefab;
    private GameObject spFinger;
    public GameObject lastLevelAniPrefab;
    public GameObject rotateBacPrefab;
    private GameObject rotBac;
    private GameObject lastLevelTextAni;
}
