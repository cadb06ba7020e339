using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>J43: small UI and scene components.</summary>
public class SmallComponentTests : EngineTest
{
    [Fact]
    public void CrossItemSpreadsItsPartsAndColoursItsCrosses()
    {
        CrossItem cross = Spawn<CrossItem>("CrossItem.crossPart = 2\nCrossItem.crosses = 1\nCrossItem.disPercent = 0.5");
        cross.targetPosiTion.Add(Vector3.up);
        cross.targetPosiTion.Add(Vector3.left);
        StandIn.RunFrames(1);
        Assert.Equal(new Vector3(0f, 5f, 0f), cross.crossPart[0].localPosition);
        Assert.Equal(new Vector3(-5f, 0f, 0f), cross.crossPart[1].localPosition);
        cross.SetColor(true);
        Assert.Equal(Color.red, cross.crosses[0].color);
        cross.SetColor(false);
        Assert.Equal(Color.green, cross.crosses[0].color);
    }

    [Fact]
    public void PetWavePositionBobsWithTime()
    {
        PetWavePosition pet = Spawn<PetWavePosition>("PetWavePosition.positionScale = 2");
        StandIn.RunFrames(10);
        Assert.Equal(Mathf.Sin(Time.time) * 2f, pet.transform.localPosition.y, 3);
    }

    [Fact]
    public void CameraTextureShowsItsRenderTexture()
    {
        CameraTexture view = Spawn<CameraTexture>("MeshRenderer");
        Assert.NotNull(view.t);
        Assert.Same(view.t, view.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void CgStartRoleStartsTheCameraAnimation()
    {
        CgStartRole role = Spawn<CgStartRole>();
        role.cameraAnimator.enabled = false;
        role.CameraStartMove();
        Assert.True(role.cameraAnimator.enabled);
    }

    [Fact]
    public void PushItemUIShowsThenHidesItsParticle()
    {
        GameObject item = StandIn.Build("item", "PushItemUI\nPushItemUI.waitTime = 1");
        GameObject particle = item.GetComponent<PushItemUI>().cardParticle;
        particle.SetActive(false);
        StandIn.RunSeconds(1.1f);
        Assert.True(particle.activeSelf);
        StandIn.RunSeconds(1f);
        Assert.False(particle.activeSelf);
    }

    [Fact]
    public void BacLoopScrollsDownAndWrapsTheLowestPieceAboveTheOther()
    {
        BacLoop loop = Spawn<BacLoop>("BacLoop.bac = 2\nBacLoop.BacMoveSpeed = 100");
        loop.bac[0].transform.localPosition = new Vector3(0f, -490f, 0f);
        StandIn.RunSeconds(0.2f);
        Assert.True(loop.bac[1].transform.localPosition.y < 0f);
        Assert.True(loop.bac[0].transform.localPosition.y > 400f, "" + loop.bac[0].transform.localPosition.y);
    }

    [Fact]
    public void LoadingSliderItemGrowsItsBarToTheValue()
    {
        LoadingSliderItem slider = Spawn<LoadingSliderItem>("LoadingSliderItem.speed = 10");
        slider.Init();
        slider.SetSliderValue(0.5f);
        StandIn.RunSeconds(2f);
        Assert.Equal(50f, slider.MaskHide.rect.width, 3);
        Assert.Equal(-20f, slider.MoveTras.localPosition.x, 3);
    }

    [Fact]
    public void DragModelRotateItemTurnsTheRoleThenLetsItSpinOn()
    {
        DemoSceneManager scene = Spawn<DemoSceneManager>();
        new GameObject("role").transform.SetParent(scene.playerPos.transform);
        DragModelRotateItem drag = Spawn<DragModelRotateItem>();
        drag.OnBeginDrag(new PointerEventData(null) { position = new Vector2(100f, 0f) });
        drag.OnDrag(new PointerEventData(null) { position = new Vector2(70f, 0f) });
        Assert.Equal(30f, scene.playerPos.transform.localEulerAngles.y, 3);
        drag.OnEndDrag(new PointerEventData(null) { position = new Vector2(70f, 0f) });
        StandIn.RunFrames(5);
        Assert.True(scene.playerPos.transform.localEulerAngles.y > 35f);
    }

    [Fact]
    public void ChItemPrefShowsTheCount()
    {
        ItemManager.instance.AddItem(2, 5);
        ChItemPref pref = Spawn<ChItemPref>();
        pref.Show(ItemManager.instance.GetItem(2), false);
        Assert.Equal("×5", pref.CountLbl.text);
        Assert.False(pref.CountLbl.gameObject.activeSelf);
    }

    [Fact]
    public void MonsterWorldItemTalksOverItsWorldPointThenGoes()
    {
        StandIn.Build("cam", "Camera\nGameObject.tag = MainCamera");
        MonsterWorldItem talk = Spawn<MonsterWorldItem>();
        talk.Init(new Vector3(0f, 0f, 10f), "吼", 1f, Vector3.one);
        Assert.Equal("吼", talk.talkText.text);
        Assert.Equal(Vector3.zero, talk.transform.localPosition);
        StandIn.RunSeconds(1.1f);
        Assert.True(talk == null);
    }

    [Fact]
    public void PictureRectTransformAdaptiveUsesThePadLayoutOnPadScreens()
    {
        int w = Screen.width, h = Screen.height;
        Screen.width = 768;
        Screen.height = 1024;
        try
        {
            PictureRectTransformAdaptive pic = Spawn<PictureRectTransformAdaptive>("PictureRectTransformAdaptive.m_IpadSize = (2,2,1)\nPictureRectTransformAdaptive.m_IpadPos = (0,40,0)");
            Assert.Equal(new Vector3(2f, 2f, 1f), pic.transform.localScale);
            Assert.Equal(new Vector3(0f, 40f, 0f), pic.transform.localPosition);
        }
        finally
        {
            Screen.width = w;
            Screen.height = h;
        }
    }

    [Fact]
    public void UIDriverControlShowsTheWeaponsEvolvedLook()
    {
        ItemManager.instance.AddItem(850, 1);
        ItemManager.instance.SetLevel(850, 6);
        WeaponDriver weapon = Spawn<WeaponDriver>("WeaponDriver.evoParts = 3");
        Spawn<UIDriverControl>().OnGunUpgradeHalf();
        Assert.False(weapon.evoParts[0].activeSelf);
        Assert.True(weapon.evoParts[1].activeSelf);
        Assert.True(weapon.upgradeEffect.activeSelf);
    }

    [Fact]
    public void UIArmorModelControllerPlaysSelectAndFlashesItsEffects()
    {
        UIArmorModelController armor = Spawn<UIArmorModelController>("Animator\nUIArmorModelController.weaponPars = 1");
        armor.PlaySelect(2, false);
        Animator animator = armor.GetComponent<Animator>();
        Assert.Equal(2, animator.GetInteger("UI_SelectId"));
        Assert.False(animator.GetBool("UI_SelectLeft"));
        Assert.NotNull(armor.GetComponent<PlayerModelAniListener>());
        armor.weaponPars[0].SetActive(false);
        armor.ShowPars();
        StandIn.RunSeconds(0.3f);
        Assert.True(armor.weaponPars[0].activeSelf);
        StandIn.RunSeconds(3f);
        Assert.False(armor.weaponPars[0].activeSelf);
    }

    [Fact]
    public void UILaserCtrStretchesHitsTheObstacleAndGoes()
    {
        UILaserCtr laser = Spawn<UILaserCtr>();
        GameObject obstacle = StandIn.Build("obstacle", "UIObstacleCtr");
        laser.targetObstacle = obstacle;
        laser.init(20f, new Vector3(1f, 2f, 3f));
        StandIn.RunSeconds(0.5f);
        Assert.Equal(1f, laser.transform.localScale.z, 1);
        StandIn.RunSeconds(0.6f);
        Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("HitEffect(Clone)").transform.position);
        StandIn.RunSeconds(1f);
        Assert.True(laser == null);
    }

    [Fact]
    public void UIBossAvatarItemMovesAlongItsPathOrIsDestroyed()
    {
        UIBossAvatarItem boss = Spawn<UIBossAvatarItem>();
        levelActionConfig move = new levelActionConfig { boosId = 7, acType = UIBossActionType.move, spriteName = "boss1" };
        boss.RefreshBossAni(move, new List<Vector2> { new Vector2(10f, 20f) });
        StandIn.RunSeconds(0.6f);
        Assert.Equal(new Vector3(10f, 20f, 0f), boss.transform.localPosition);
        Assert.Equal(1, PlayerUtils.GetInt("SetIsBossFirstScale7", 0));
        boss.RefreshBossAni(new levelActionConfig { acType = UIBossActionType.destroy }, null);
        StandIn.RunSeconds(2.1f);
        Assert.True(boss == null);
    }
}
