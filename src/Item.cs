/*
 * Plain data holder with a single public field, itemLevel.
 */
using UnityEngine;
using JsonFx.Json;
using Pathfinding.Serialization.JsonFx;


public class Item
{
    public int itemLevel;

}
