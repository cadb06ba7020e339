/*
 * Implements OpenEggInf for egg opening: it plays the single or ten draw sounds, opens the store
 * panel and builds a display model. GetShowModel fetches a model according to its source and sets
 * the per-source scale, rotation and offset. It then parents the model into the container while
 * keeping that scale.
 */
using UnityEngine;

public class OpenEggInfImpl : OpenEggInf 
{

    #region implemention OpenEggInf
    public void PlayOneShot()
    {
        MusicManager.instance.PlayDanChou();
    }

    public void PlaySuper()
    {
        MusicManager.instance.PlayTenChou();
    }

    public GameObject GetShowModel(OpenEggFrom from,int itemId,Transform container)
    {
        GameObject retModel = null;
        Vector3 position = Vector3.zero;
        switch (from)
        {
            //装备
            case OpenEggFrom.Equip:
                // Item 851 is displayed with the equip model of id 856 (851 + 5); all other ids
                // use their own model.
                if (itemId == 851)
                {
                    retModel = EquipManagerV2.instance.GetEquipModel(itemId + 5);
                }
                else
                {
                    retModel = EquipManagerV2.instance.GetEquipModel(itemId);
                }
                retModel.transform.localScale = Vector3.one * 0.5f;
                retModel.transform.localEulerAngles = Vector3.zero;
                break;
            //铠甲
            case OpenEggFrom.Armor:
                // The armor model is chosen by the item's level plus one, so a level 2 item shows
                // level model 3.
                retModel = UIArmorManager.instance.GetLevelModel(ItemManager.instance.GetItem(itemId).Level + 1, 0);
                retModel.transform.localScale = Vector3.one * 35f;
                // Applied after parenting as a local offset; equip models stay at the container
                // origin.
                position = new Vector3(200f,-200f);
                retModel.transform.localEulerAngles = new Vector3(20f,-155f,0f);
                break;
        }
        // Setting transform.parent keeps the world transform and so changes localScale; saving it
        // here and restoring it after parenting keeps 0.5 or 35 relative to the container.
        Vector3 scale = retModel.transform.localScale;
        retModel.transform.parent = container;
        retModel.transform.localPosition = position;
        retModel.transform.localScale = scale;
        return retModel;
    }

    public void ShowShop()
    {
        UIManager.instance.ShowPanel("StorePanel", 2200);
    }

    #endregion
	
}
