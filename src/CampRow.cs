/*
 * Sets the row title from the localized campaign name, then reads saved campaign progress and
 * unlocks the row only when the stored level "32" has a positive st.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class CampRow : MonoBehaviour
{
    public UISprite kilitSprite;
    public string campaignName;

    public UILabel lblTitle;
    public BoxCollider boxCollider;

    void Start()
    {

        string title = Localization.Localize(campaignName);

        lblTitle.text = title;

        Session session = Util.GetSession();
        if (session != null)
        {

            // Without a session, the saved progress is never read and the row keeps its scene
            // settings.
            string json = SaveUtil.getString(Constants.CAMP_ISLAND);

            CampaignInfo ci = (CampaignInfo)JsonReader.Deserialize(
                json, typeof(CampaignInfo));
            if (ci != null)
            {

                LevelInfo level = ci.GetLevel("32");

                if (level != null)
                {
                    // The collider and kilitSprite change only here; in every other case they keep
                    // their scene settings.
                    if (level.st > 0)
                    {
                        boxCollider.enabled = true;
                        kilitSprite.enabled = false;

                    }
                }
            }
        }
    }


}
