/*
 * Serializable groups of UI widget and GameObject references, so a panel can expose related
 * controls together in the Inspector. They cover weapon combination stats, weapon and role
 * selection icons, currency display, role level and life sprites, purchase buttons with cost
 * labels, and a tool's details with its buy button and owned marker.
 */
using System;
using UnityEngine;

[Serializable]
public class CombineControl
{
    public GameObject obj;
    public UILabel Name;//武器名字
    public UILabel CostCount;//物理消耗
    public UILabel CapacityCount;//子弹容量
}

[Serializable]
public class SelectWeaponIcon
{
    public UISprite Icon;
    public UISprite bg;
}

[Serializable]
public class SelectRoleIcon
{
    /// <summary>
    /// The role icon is a UITexture, whereas SelectWeaponIcon uses a UISprite.
    /// </summary>
    public UITexture Icon;
    public UISprite bg;
}

[Serializable]
public class CombineModule
{
    public GameObject Shows;
    public GameObject BtnObj;
    public GameObject Desc;
    public GameObject[] Focus;
}

[Serializable]
public class GoodsShow
{
    public UILabel Diamond;
    public UILabel Coin;
    public UISprite Physyics;
}

[Serializable]
public class RoleProperty
{
    public UISprite[] levels;
    public UISprite[] lives;
}

[Serializable]
public class PayPoint
{
    public UIButton BuyRole;
    public UILabel buyCost;
    public UIButton LevelFull;
    public UIButton LevelAdd;
    public UILabel AddCost;
}

[Serializable]
public class ToolsProperty
{
    public UISprite toolIcon;
    public UILabel toolname;
    public UILabel toolDes;
    public UILabel toolsPrice;
    public UILabel toolsCount;
    public GameObject buyBtn;
    public GameObject Havelable;
}
