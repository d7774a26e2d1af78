/*
 * Holds one ad entry: its action type and argument, image URLs, an optional time window, texts,
 * and cached textures shared with the buttons and the promotion popup. The type is set only
 * through the write-only action property, which maps an action string to TYPE.
 */
using System;
using UnityEngine;

#region 광고 데이터 Class

public class AdPanelButtonData
{
    public enum TYPE
    {
        NONE,
        LOAD_LEVEL,
        OPEN_URL,
        FACEBOOK_LOGIN,
        PROMOTION_SHOP,
        SOUND_DOWNLOAD,
    }

    public AdPanelButtonData()
    {
        // The defaults give no action and no time limit; endTime of DateTime.MaxValue is what
        // AdPanel shows as unlimited.
        mAdType = TYPE.NONE;

        argument = string.Empty;
        textureUrl = string.Empty;

        bTimeEvent = false;

        startTime = DateTime.MinValue;
        endTime = DateTime.MaxValue;

        title = string.Empty;
        description = string.Empty;

        texture = null;
        promotion_texture = null;
    }

    public string action
    {
        set
        {
            // Unrecognised strings map to NONE, for which OnClickAdPanelButton has no case.
            switch (value)
            {
                case "LoadLevel":
                    mAdType = TYPE.LOAD_LEVEL;
                    break;
                case "OpenURL":
                    mAdType = TYPE.OPEN_URL;
                    break;
                case "FacebookLogin":
                    mAdType = TYPE.FACEBOOK_LOGIN;
                    break;
                case "PromotionPopup":
                    mAdType = TYPE.PROMOTION_SHOP;
                    break;
                case "SoundDownload":
                    mAdType = TYPE.SOUND_DOWNLOAD;
                    break;
                default:
                    mAdType = TYPE.NONE;
                    break;
            }
        }
    }

    public TYPE adType
    {
        get
        {
            return mAdType;
        }
    }

    private TYPE mAdType = TYPE.NONE;

    /// <summary>
    /// Its meaning depends on the type: a destination key for LOAD_LEVEL, a URL for OPEN_URL, and
    /// the promotion image URL for PROMOTION_SHOP.
    /// </summary>
    public string argument;
    public string textureUrl;

    public bool bTimeEvent;

    public DateTime endTime;
    public DateTime startTime;

    public string title;
    public string description;

    public Texture texture;
    public Texture promotion_texture;
}
#endregion
