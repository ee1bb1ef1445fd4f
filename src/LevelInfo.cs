/*
 * Plain record of three integers, returned to CampRow by CampaignInfo.GetLevel.
 */
using UnityEngine;
using JsonFx.Json;



public class LevelInfo
{



    public int no;
    public int po;
    public int st;


}
