/*
 * Holds inspector references for one shop row's table, labels, icons, buttons and price, with no
 * behaviour.
 */
using UnityEngine;

public class ShopRow : MonoBehaviour
{

    public UITable table;
    public Transform attributes;

    public UILabel titleLabel;
    public UISprite iconSprite;
    public ButtonAction btnRowAction;
    public ButtonAction btnBuyAction;
    public UILabel lblPrice;
    public UISprite iconBuyUpgrade;




}
