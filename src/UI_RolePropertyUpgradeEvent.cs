/*
 * Game event with a fixed tag that carries the id of the upgraded role property.
 */
using UnityEngine;

public class UI_RolePropertyUpgradeEvent:GameEvent
{
    public const string Evt_Tag = "RolePropertyUpgradeEvent";
    public int propertyId = 0;

    public UI_RolePropertyUpgradeEvent(int _propertyId):base(Evt_Tag)
    {
        this.propertyId = _propertyId;
    }
}
