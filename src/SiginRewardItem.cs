/*
 * Holds the name label and icon sprite for one sign-in reward entry.
 */
using UnityEngine;

public class SiginRewardItem : MonoBehaviour
{
    public UILabel ItemName;

    public UISprite Icon;
}
