/*
 * GameEvent tagged "PickUpPetEvent" that carries the id of the pet picked up.
 */
using UnityEngine;

public class PickUpPetEvent : GameEvent
{
    public const string Evt_Tag = "PickUpPetEvent";
    
    public int petId;
    public PickUpPetEvent(int petId)
        : base(Evt_Tag)
    {
        this.petId = petId;
    }
}
