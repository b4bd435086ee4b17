/*
 * Shows a cross-promotion ad button for the configured slot. When enabled it hides the button,
 * asks GMGSDK for promotion entries for adPos, keeps the first entry and hands its icon URL to
 * TextureTool. The button reappears only once TextureComplete receives a texture, which also fills
 * in the title and sends a display log with the entry id. Clicks pass the slot number to the
 * entry's click handler.
 */
using UnityEngine ;
using System.Collections.Generic ;
using ZPStudio ;
using UnityEngine.UI ;

/// <summary>
/// 联投交叉推广广告按钮
/// </summary>
public class LTAdButton : MonoBehaviour ,IDownTexture
{
    [Header("原生广告位置")]
    public LTAdPos adPos ;
    /// <summary>
    /// 按钮
    /// </summary>
    private GameObject btnObj ;
    /// <summary>
    /// icon
    /// </summary>
    private UITexture img ;
    private GameShowData data ;
    private Text txt ;

    void Awake ()
    {
        WDebug.WLog("LAD Awake") ;
        // Without a child the component disables its GameObject and leaves every field unset. The
        // expected layout is child 0 holding a Button and a UITexture, with an optional Text as
        // that child's first child.
        if ( transform.childCount == 0 )
        {
            gameObject.SetActive(false) ;
            return ;
        }
        btnObj = transform.GetChild(0).gameObject ;
        Button btn = btnObj.GetComponent<Button>() ;
        btn.onClick.AddListener(OnClick) ;
        img = btnObj.GetComponent<UITexture>() ;
        if ( btnObj.transform.childCount > 0 )
        {
            txt = btnObj.transform.GetChild(0).GetComponent<Text>() ;
        }
        btnObj.SetActive(false) ;
    }
    void OnClick ()
    {
        WDebug.WLog("LTAD OnClick") ;
        // data is always set before the button is shown, since only TextureComplete shows it, so a
        // click implies an entry exists.
        if ( data.clickEvt != null )
        {
            data.clickEvt(( int ) adPos) ;
        }
    }
    void OnEnable ()
    {
        WDebug.WLog("LTAD OnEnable") ;
        btnObj.SetActive(false) ;
        GMGSDK.GetGamePromotionData(
            true ,
            ( int ) adPos ,
            ( List<GameShowData> datas ) =>
            {
                if ( datas != null && datas.Count > 0 )
                {
                    WDebug.WLog("LTAD GetDataCallback" , datas.Count) ;
                    WDebug.WLog("LTAD GetDataCallback" , datas[0].icon) ;
                    data = datas[0] ;
                    StartDownImg() ;
                }
            }
        ) ;
    }
    void StartDownImg ()
    {
        WDebug.WLog("StartDownImg") ;
        // An entry without an icon leaves the button hidden.
        if ( string.IsNullOrEmpty(data.icon) )
        {
            return ;
        }
        TextureTool.DownTexture(data.icon , this) ;
    }

    #region 下载Icon接口

    public bool IsActive ()
    {
        return this.isActiveAndEnabled ;
    }

    public void TextureComplete ( string url , Texture2D texture )
    {
        if ( texture == null )
        {
            return ;
        }
        img.mainTexture = texture ;
        if ( txt != null )
        {
            txt.text = string.IsNullOrEmpty(data.title) ? string.Empty : data.title ;
        }
        btnObj.SetActive(true) ;
        GMGSDK.SendGamePromotionLog((int)adPos,data.id);
    }
    #endregion
}
