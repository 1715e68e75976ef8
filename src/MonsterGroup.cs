/*
 * Serializable holder for one monster, listed in HagsTower3_RoomManager's EnemyGroup.
 */
using UnityEngine;

[System.Serializable]
public class MonsterGroup
{
    public GameObject Monster;
}
